/*
 * Exercises the GeODin object layer against a fresh copy of the empty GeODin Access template.
 * Projects, locations, samples and measurements are stored and read back with their ids checked.
 * The helper's reading of object types, inventory types, column units and sizes from the
 * template's system rows is checked too. The constructor copies the template and points the
 * process-wide Data source at the copy. xUnit builds a new instance per test, so every test starts
 * from the template's own rows, and Dispose deletes the copy afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Drametix.GeODin;
using Drametix.GeODin.Object;
using Xunit;

namespace Tests.Drametix
{
    /// <summary>
    /// Each test works on its own copy of the GeODin template. Drametix.GeODin.Data is process-wide, so these
    /// tests share the collection of the GeODin export tests, which set it through the importers.
    /// </summary>
    [Collection("FileImporter events")]
    public class GeODinTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps copies from parallel or earlier runs from colliding in the temp
        /// folder.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), "geodin_" + Guid.NewGuid().ToString("N") + ".mdb");

        public GeODinTests()
        {
            System.IO.File.Copy(global::Drametix.Common.File.ResolveRelativePath("GeODin_empty.mdb"), file);
            // Data is pointed at the copy only after it exists; every object class below reads and
            // writes through it.
            Data.CreateDataSource("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + file);
        }

        [Fact]
        public void ProjectLocationsAndSamplesAreStoredWithDistinctIds()
        {
            // PRJ_ID starts null, so Store has to assign one, and the dictionary from Load is then
            // indexed by that id.
            var project = new Project { PRJ_ID = null, PRJ_NAME = "AGS project", PRJ_DATE = new DateTime(2024, 3, 1) };
            Assert.True(project.Store());
            Project loaded = Project.Load()[project.PRJ_ID];
            Assert.Equal("AGS project", loaded.PRJ_NAME);
            Assert.Equal(new DateTime(2024, 3, 1), loaded.PRJ_DATE);

            var first = new GeodinLOCObject { PRJ_ID = project.PRJ_ID, LOCTYPE = "AGS_BS5930", SHORTNAME = "BH1", XCOORD = 100.5, YCOORD = 200.25, ZCOORDB = 12.3 };
            var second = new GeodinLOCObject { PRJ_ID = project.PRJ_ID, LOCTYPE = "AGS_BS5930", SHORTNAME = "BH2", XCOORD = 101 };
            Assert.True(first.Store());
            Assert.True(second.Store());
            // Two locations of one project get different LOCID and INVID values from Store.
            Assert.NotEqual(first.LOCID, second.LOCID);
            Assert.NotEqual(first.INVID, second.INVID);
            GeodinLOCObject read = GeodinLOCObject.Load(project.PRJ_ID, second.LOCID.Value);
            Assert.Equal("BH2", read.SHORTNAME);
            Assert.Equal(101, read.XCOORD);
            Assert.Equal(2, GeodinLOCObject.Load("AGS_BS5930").Count);

            // Samples go to locations first, second, first with index i as their depth. So
            // samples[2] runs from 2 to 2.5 and shares its location with samples[0].
            var samples = new[] { first, second, first }.Select((loc, i) => new GeodinPRBObject { PRJ_ID = project.PRJ_ID, LOCID = loc.LOCID, INVZBEG = i, INVZEND = i + 0.5, INVNAME = "S" + i }).ToList();
            Assert.All(samples, s => Assert.True(s.Store("BSG")));
            // The two samples of the first location still get different RECIDs, and loading by
            // that location finds exactly those two.
            Assert.NotEqual(samples[0].RECID, samples[2].RECID);
            Assert.Equal(2, GeodinPRBObject.Load(project.PRJ_ID, first.LOCID.Value).Count);
            // samples[2] is found by its INVID alone, and INVZEND 2.5 shows it is the third
            // sample.
            Assert.Equal(2.5, GeodinPRBObject.LoadByInvID(samples[2].INVID).INVZEND);
        }

        [Fact]
        public void ProjectFromTheConstructorIsInsertedUnderItsIdThenUpdated()
        {
            // This constructor sets PRJ_ID itself, so the first Store inserts under that id and
            // the second updates the same row. Single proves that only one row carries the id.
            var project = new Project((int)GeODinHelper.UnitStandard.US, "P") { PRJ_NAME = "New" };
            string id = project.PRJ_ID;
            Assert.True(project.Store());
            project.PRJ_NAME = "Renamed";
            Assert.True(project.Store());
            Assert.Equal("Renamed", Project.Load().Values.Single(p => p.PRJ_ID == id).PRJ_NAME);
        }

        [Fact]
        public void ReserveSMPIDGivesConsecutiveNumbers()
        {
            // The first reservation finds the register empty.
            Assert.True(GeODinHelper.ReserveSMPID(0, "X", "BSG", "MES", out GeodinMESObject firstReservation));
            // A measurement for the same INVID is stored directly between the two reservations.
            // The second reservation therefore gives 3, not 2.
            Assert.True(new GeodinMESObject { INVID = "X", SMPNAME = "second", INV_TYPE = "BSG", DAT_TYPE = "MES" }.Store());
            Assert.True(GeODinHelper.ReserveSMPID(0, "X", "BSG", "MES", out GeodinMESObject secondReservation));
            Assert.Equal(1, firstReservation.SMPID);
            Assert.Equal(3, secondReservation.SMPID);
        }

        [Fact]
        public void MeasurementWithoutDateIsLoaded()
        {
            // SMPDATE is left out of the insert, so loading this row must give a null date instead
            // of failing.
            Data.DataSource.ExecuteNonQuery(Data.DataSource.CreateCommand("INSERT INTO GEODIN_MES_MESREG (SMPID, INVID, SMPNAME, INV_TYPE, DAT_TYPE) VALUES (1, 'X', 'undated', 'BSG', 'MES')"));
            Assert.Null(GeodinMESObject.LoadBySMPNAME("undated").SMPDATE);
        }

        [Fact]
        public void SystemRowsGiveObjectTypesInvTypesAndUnits()
        {
            // The template has AGS_EN14688 installed but not AGS_DIN4022, and AGS_ASTM maps to
            // inventory type ASG.
            Assert.True(GeODinHelper.IsObjectTypeInstalled("AGS_EN14688"));
            Assert.False(GeODinHelper.IsObjectTypeInstalled("AGS_DIN4022"));
            Assert.Equal("ASG", GeODinHelper.LoadInvType("AGS_ASTM"));

            // The unit depends on the unit standard: GEOL_TOP is m with two decimals under Metric,
            // while depths are ft under US.
            UnitFormat metric = GeODinHelper.GetTableColumnsUnits("GEODIN_LOC_BSG", GeODinHelper.UnitStandard.Metric)["GEOL_TOP"];
            Assert.Equal("m", metric.Unit);
            Assert.Equal(2, metric.Decimals);
            Assert.Equal("ft", GeODinHelper.GetTableColumnsUnits("GEODIN_LOC_BSG", GeODinHelper.UnitStandard.US)["GEOL_BASE"].Unit);
            Assert.Equal("ft", GeODinHelper.GetTableColumnUnit("GEODIN_LOC_LOCREG", "XCOORD", GeODinHelper.UnitStandard.US).Unit);

            // GetTableColumns also reports the field size, here 10 for GEOL_LEG in the EN14688
            // layer table.
            TableColumnInfo column = TableColumnInfo.GetTableColumns("GEODIN_LOC_ENG", GeODinHelper.UnitStandard.Metric).Single(c => c.Name == "GEOL_LEG");
            Assert.Equal(10, column.Size);
        }

        [Fact]
        public void FixedUnitsTakePrecedenceOverStructureRows()
        {
            // This structure row asks for three decimals and another unit for XCOORD. The metric
            // result still stays m with two decimals.
            Data.DataSource.ExecuteNonQuery(Data.DataSource.CreateCommand("INSERT INTO GEODIN_SYS_LOCSTRS (TAB_DESC, FIELD_NAME, FIELD_DEC, FIELD_UNIT) VALUES ('LOCREG', 'XCOORD', 3, 'km_mi@0.6214')"));
            UnitFormat xcoordUnit = GeODinHelper.GetTableColumnsUnits("GEODIN_LOC_LOCREG", GeODinHelper.UnitStandard.Metric)["XCOORD"];
            Assert.Equal("m", xcoordUnit.Unit);
            Assert.Equal(2, xcoordUnit.Decimals);
        }

        public void Dispose()
        {
            // xUnit calls this after every test, also when the test failed, so no copy is left
            // behind.
            System.IO.File.Delete(file);
        }
    }
}
