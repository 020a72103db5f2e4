/*
 * Runs the GeODin export end to end into fresh databases in a per-test temp folder and inspects
 * the written tables with SQLite queries. Export imports a data file and sets the layer and unit
 * standards on the AGSFileImporter before exporting. It collects importer messages through the
 * static event only for the time of that call. Values turns every number into a double, so rows
 * compare as plain object arrays. The tests cover every pair of layer and unit standard, an unset
 * layer standard, and an AGS 3.1 file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Drametix.GeODin;
using File.Core;
using File.Importer;
using File.Importer.Import;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.GeODin
{
    /// <summary>
    /// The GeODin export as the program runs it: import, the standards the export form sets, Export(GeODin).
    /// </summary>
    [Collection("FileImporter events")]
    public class GeODinExportTests : IDisposable
    {
        /// <summary>
        /// The constructor creates this folder and Dispose removes it with every database in it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "geodin_export_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The object type and layer table of each standard in the GeODin template.
        /// </summary>
        private static readonly Dictionary<LayerStandard, string[]> ObjectTypes = new Dictionary<LayerStandard, string[]>
        {
            { LayerStandard.BS5930, new[] { "AGS_BS5930", "GEODIN_LOC_BSG" } },
            { LayerStandard.EN14688, new[] { "AGS_EN14688", "GEODIN_LOC_ENG" } },
            { LayerStandard.ASTM, new[] { "AGS_ASTM", "GEODIN_LOC_ASG" } }
        };

        public GeODinExportTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static bool Export(ImportType type, string file, LayerStandard standard, GeODinHelper.UnitStandard units, string db, List<Error> messages)
        {
            FileImporter.FileImportMessageEventHandler handler = messages.Add;
            FileImporter.FileImportMessage += handler;
            try
            {
                IFileImporter importer = FileImporter.GetFileImporter(type, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", file));
                importer.Validate();
                Assert.True(importer.IsValid);
                importer.Process();
                ((AGSFileImporter)importer).LayerStandard = standard;
                ((AGSFileImporter)importer).UnitStandard = units;
                // Success needs the export to return true and the importer to still be valid
                // afterwards.
                return importer.Export(ExportType.GeODin, db) && importer.IsValid;
            }
            finally
            {
                // Removed in finally so a failed assertion does not leave the handler on the
                // static event for later tests.
                FileImporter.FileImportMessage -= handler;
            }
        }

        private static DataRow[] Query(string db, string sql)
        {
            using (var adapter = new SqliteDataAdapter(sql, "Data Source=" + db))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table.Rows.Cast<DataRow>().ToArray();
            }
        }

        private static object[][] Values(string db, string sql)
        {
            // Strings and nulls stay as they are and every other value becomes a double, so 1 and
            // 1.0 compare equal whatever numeric type the query returns.
            return Query(db, sql).Select(x => x.ItemArray.Select(v => v is string || v is DBNull ? v : Convert.ToDouble(v)).ToArray()).ToArray();
        }

        [Fact]
        public void Ags4DataIsStoredUnderTheObjectTypeOfEachLayerStandard()
        {
            // Each layer and unit standard pair writes its own database, named for example
            // BS5930_US.mdb.
            foreach (LayerStandard standard in Enum.GetValues(typeof(LayerStandard)))
            {
                foreach (GeODinHelper.UnitStandard units in Enum.GetValues(typeof(GeODinHelper.UnitStandard)))
                {
                    string db = Path.Combine(folder, string.Format("{0}_{1}.mdb", standard, units));
                    var messages = new List<Error>();
                    Assert.True(Export(ImportType.AGS4, "geodin_export_ags4.ags", standard, units, db, messages));
                    Assert.DoesNotContain(messages, x => x.Type == ErrorType.Error);

                    DataRow project = Query(db, "SELECT * FROM LOCPRMGR").Single();
                    Assert.Equal("G400", project["PRJ_NAME"]);
                    // PRJ_OPT stores the unit standard as its integer value.
                    Assert.Equal((int)units, Convert.ToInt32(project["PRJ_OPT"]));
                    // The project's unit standard gives the structure rows' metric or US units.
                    Assert.Equal(units == GeODinHelper.UnitStandard.US ? "ft" : "m",
                        GeODinHelper.GetTableColumnsUnits(ObjectTypes[standard][1], (GeODinHelper.UnitStandard)Convert.ToInt32(project["PRJ_OPT"]))["GEOL_TOP"].Unit);

                    // Coordinates and depths are rounded to two decimals.
                    Assert.Equal(new[]
                    {
                        new object[] { 1.0, ObjectTypes[standard][0], "BH1", 523145.12, 178220.5, 12.3, 10.0 },
                        new object[] { 2.0, ObjectTypes[standard][0], "BH2", 523190.0, 178260.0, 11.8, 6.5 }
                    }, Values(db, "SELECT LOCID, LOCTYPE, SHORTNAME, XCOORD, YCOORD, ZCOORDB, ZCOORDE FROM GEODIN_LOC_LOCREG ORDER BY LOCID"));
                    // Each of the two locations gets its own INVID within the project.
                    Assert.Equal(2, Query(db, "SELECT DISTINCT INVID FROM GEODIN_LOC_LOCREG WHERE PRJ_ID = '" + project["PRJ_ID"] + "'").Length);
                    // RECID restarts at 1 for each location, and the sample depths keep their
                    // values.
                    Assert.Equal(new[]
                    {
                        new object[] { 1.0, 1.0, 1.5, 1.95, "S1" },
                        new object[] { 2.0, 1.0, 2.0, 2.5, "S2" }
                    }, Values(db, "SELECT LOCID, RECID, INVZBEG, INVZEND, INVNAME FROM GEODIN_LOC_PRBREG ORDER BY LOCID"));
                    // Layers go to the standard's own table, numbered per location by RECID.
                    Assert.Equal(new[]
                    {
                        new object[] { 1.0, 1.0, 0.0, 1.2, "Made ground", "101", "MG" },
                        new object[] { 1.0, 2.0, 1.2, 10.0, "Stiff grey CLAY", "201", "LC" },
                        new object[] { 2.0, 1.0, 0.0, 6.5, "Sand", "301", "TG" }
                    }, Values(db, "SELECT LOCID, RECID, GEOL_TOP, GEOL_BASE, GEOL_DESC, GEOL_LEG, GEOL_GEOL FROM " + ObjectTypes[standard][1] + " ORDER BY LOCID, RECID"));
                }
            }
        }

        [Fact]
        public void ObjectTypeTheDatabaseLacksStoresNothing()
        {
            string db = Path.Combine(folder, "lacking.mdb");
            var messages = new List<Error>();

            // The standard an importer has before the export form sets one names no object type.
            Assert.False(Export(ImportType.AGS4, "geodin_export_ags4.ags", default(LayerStandard), GeODinHelper.UnitStandard.Metric, db, messages));
            // The enum's default value is 0, and the export reports that no object type '0'
            // exists.
            Assert.Contains(messages, x => x.Type == ErrorType.Error && x.Message.Contains("'0' doesn't exist"));
            // Nothing is stored at all: no project, location or sample, and nothing in any layer
            // table.
            foreach (string table in new[] { "LOCPRMGR", "GEODIN_LOC_LOCREG", "GEODIN_LOC_PRBREG" }.Concat(ObjectTypes.Values.Select(x => x[1])))
                Assert.Empty(Query(db, "SELECT * FROM " + table));
        }

        [Fact]
        public void Ags31HolesAreStoredAsLocations()
        {
            string db = Path.Combine(folder, "ags3.mdb");
            var messages = new List<Error>();

            // An AGS 3.1 file goes through the same GeODin export with BS5930 layers and metric
            // units.
            Assert.True(Export(ImportType.AGS3, "geodin_export_ags3.ags", LayerStandard.BS5930, GeODinHelper.UnitStandard.Metric, db, messages));
            Assert.DoesNotContain(messages, x => x.Type == ErrorType.Error);
            Assert.Equal("G310", Query(db, "SELECT PRJ_NAME FROM LOCPRMGR").Single()[0]);
            Assert.Equal(new[]
            {
                new object[] { 1.0, "BH1", 523145.0, 178220.5, 12.3, 10.0 },
                new object[] { 2.0, "BH2", 523190.0, 178260.0, 11.8, 6.5 }
            }, Values(db, "SELECT LOCID, SHORTNAME, XCOORD, YCOORD, ZCOORDB, ZCOORDE FROM GEODIN_LOC_LOCREG ORDER BY LOCID"));
            // Only one sample is stored for this file.
            Assert.Equal(new[] { new object[] { 1.0, 1.5, 1.95, "S1" } }, Values(db, "SELECT LOCID, INVZBEG, INVZEND, INVNAME FROM GEODIN_LOC_PRBREG"));
            Assert.Equal(new[]
            {
                new object[] { 1.0, 0.0, 1.2, "Made ground", "101" },
                new object[] { 2.0, 0.0, 6.5, "Sand", "301" }
            }, Values(db, "SELECT LOCID, GEOL_TOP, GEOL_BASE, GEOL_DESC, GEOL_LEG FROM GEODIN_LOC_BSG ORDER BY LOCID"));
        }
    }
}
