/*
 * Round-trips the sample AGS4 file through each exporter: AGS4 text, an Excel workbook read with
 * NPOI, and an Access database read back with DataSource. Each test imports export_a.ags through
 * Import, changes or hides something in the source tables, and exports into a fresh temp folder.
 * What comes back is then compared with the source. Failing exports are observed through the
 * static FileExportMessage event. The separate Merge program is run through reflection, with its
 * log4net output captured in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Drametix.Data;
using File.Core;
using File.Exporter;
using File.Importer;
using log4net.Appender;
using log4net.Repository.Hierarchy;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Tests.Exporter
{
    public class ExportTests
    {
        /// <summary>
        /// Test data files are looked up under the test binaries' folder, not the working
        /// directory.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// A random folder per export keeps one test's output from colliding with another's.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Validate has to succeed before Process, and the assertion stops the test here if the
        /// file is rejected.
        /// </summary>
        private static IFileImporter Import(string path)
        {
            IFileImporter importer = FileImporter.GetFileImporter(ImportType.AGS4, path);
            importer.Validate();
            Assert.True(importer.IsValid);
            importer.Process();
            return importer;
        }

        private static IFileImporter ImportSample()
        {
            return Import(Path.Combine(BaseDirectory, "Data", "export_a.ags"));
        }

        /// <summary>
        /// Each table as text: its name, then per column name, unit and type, then the rows.
        /// </summary>
        private static string[] Describe(IFileImporter importer)
        {
            // Unit and Type come from the columns' ExtendedProperties, so a round trip that lost
            // them would change this list.
            return importer.SourceTables.Values.SelectMany(t => new[] { t.TableName }
                .Concat(t.Columns.Cast<DataColumn>().Select(c => string.Join("|", c.ColumnName, c.ExtendedProperties["Unit"], c.ExtendedProperties["Type"])))
                .Concat(t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)))).ToArray();
        }

        [Fact]
        public void AgsExportImportsAgainWithTheEditedData()
        {
            IFileImporter source = ImportSample();
            // Rows[1] is BH2, and the quotes in the new value test that the writer doubles them
            // inside the quoted field.
            source.SourceTables["LOCA"].Rows[1]["LOCA_REM"] = "edited \"here\"";
            string path = Path.Combine(NewFolder(), "out.ags");

            Assert.True(source.Export(ExportType.AGS4, path));

            string text = System.IO.File.ReadAllText(path);
            // Every field is quoted and lines end in CRLF. A blank line separates groups, as the
            // LOCA header check below shows.
            Assert.StartsWith("\"GROUP\",\"PROJ\"\r\n\"HEADING\",\"PROJ_ID\",", text);
            Assert.Contains("\"DATA\",\"1\",\"2024-01-15\",", text);
            Assert.Contains("\"\"\r\n\r\n\"GROUP\",\"LOCA\"\r\n\"HEADING\",\"LOCA_ID\",\"LOCA_NATE\",", text);
            // UNIT and TYPE rows follow HEADING, and the ID column has an empty unit.
            Assert.Contains("\"UNIT\",\"\",\"m\",\"m\",", text);
            Assert.Contains("\"TYPE\",\"ID\",\"2DP\",", text);
            // Values are written with the precision of their TYPE, so 2DP gives 523010.00, and the
            // embedded quotes come out doubled.
            Assert.Contains("\"DATA\",\"BH2\",\"523010.00\",\"178010.00\",\"12.10\",\"8.50\",\"edited \"\"here\"\"\"\r\n", text);
            IFileImporter again = Import(path);
            // Reimporting the export gives the same names, units, types and rows as the edited
            // source.
            Assert.Equal(Describe(source), Describe(again));
            Assert.Equal("edited \"here\"", again.SourceTables["LOCA"].Rows[1]["LOCA_REM"]);
        }

        [Fact]
        public void AgsExportLeavesOutColumnsNotExported()
        {
            IFileImporter source = ImportSample();
            // A column whose Export property is False is left out of the file, so the reimported
            // LOCA lacks LOCA_GL.
            source.SourceTables["LOCA"].Columns["LOCA_GL"].ExtendedProperties["Export"] = "False";
            string path = Path.Combine(NewFolder(), "out.ags");

            Assert.True(source.Export(ExportType.AGS4, path));

            DataTable loca = Import(path).SourceTables["LOCA"];
            Assert.Equal(new[] { "LOCA_ID", "LOCA_NATE", "LOCA_NATN", "LOCA_FDEP", "LOCA_REM" }, loca.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // The remaining columns keep their formatting: LOCA_FDEP of BH1 reads back as 10.00.
            Assert.Equal("10.00", loca.Rows[0]["LOCA_FDEP"]);

            // A group without any exported column keeps none of them.
            foreach (DataColumn column in source.SourceTables["PROJ"].Columns)
                column.ExtendedProperties["Export"] = "False";
            // After every PROJ column is hidden, FilterColumns returns a table with no columns at
            // all.
            Assert.Empty(File.Importer.Utils.DataTable.FilterColumns(source.SourceTables["PROJ"]).Columns);
        }

        [Fact]
        public void ExcelExportHasOneSheetPerGroupWithHeadingsAndValues()
        {
            IFileImporter source = ImportSample();
            source.SourceTables["LOCA"].Rows[0]["LOCA_REM"] = "edited";
            string path = Path.Combine(NewFolder(), "out.xlsx");

            Assert.True(source.Export(ExportType.Excel, path));

            XSSFWorkbook workbook;
            using (FileStream stream = System.IO.File.OpenRead(path))
                workbook = new XSSFWorkbook(stream);
            // There is one sheet per source table, named after it and in the same order.
            Assert.Equal(source.SourceTables.Keys, Enumerable.Range(0, workbook.NumberOfSheets).Select(i => workbook.GetSheetName(i)));
            foreach (DataTable table in source.SourceTables.Values)
            {
                ISheet sheet = workbook.GetSheet(table.TableName);
                // LastRowNum is zero-based, so it equals the data row count when row 0 holds the
                // headings.
                Assert.Equal(table.Rows.Count, sheet.LastRowNum);
                Assert.Equal(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName), sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                for (int r = 0; r < table.Rows.Count; r++)
                    for (int c = 0; c < table.Columns.Count; c++)
                        Assert.Equal(table.Rows[r][c].ToString(), sheet.GetRow(r + 1).GetCell(c, MissingCellPolicy.CREATE_NULL_AS_BLANK).ToString());
            }
            // Row 1 is the first data row and column 5 is LOCA_REM, the sixth LOCA column.
            Assert.Equal("edited", workbook.GetSheet("LOCA").GetRow(1).GetCell(5).StringCellValue);
        }

        [Fact]
        public void AccessExportReadsBackThroughDataSource()
        {
            IFileImporter source = ImportSample();
            source.SourceTables["LOCA"].Rows[0]["LOCA_REM"] = "edited";
            string folder = NewFolder();

            Assert.True(source.Export(ExportType.Access, Path.Combine(folder, "out.mdb")));

            // The Jet provider is chosen from this connection string, as the DataSource tests
            // show.
            var database = new DataSource(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}/out.mdb", folder), true);
            foreach (DataTable table in source.SourceTables.Values)
            {
                DataTable read = database.Fill("SELECT * FROM " + table.TableName);
                Assert.Equal(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName), read.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                // Rows are compared as joined text, so values must keep both their order and their
                // string form.
                Assert.Equal(table.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)), read.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            }
            // Row 0 of LOCA is BH1, the row edited before the export.
            Assert.Equal("edited", database.Fill("SELECT LOCA_REM FROM LOCA WHERE LOCA_ID = 'BH1'").Rows[0][0]);
        }

        [Fact]
        public void FailedExportsReturnFalseAndRaiseErrors()
        {
            // A plain file stands where a folder is expected, so both exports fail.
            string notAFolder = Path.Combine(NewFolder(), "file");
            System.IO.File.WriteAllText(notAFolder, "");
            var errors = new List<Error>();
            // The delegate is kept in a variable so the same one can be removed from the static
            // event afterwards.
            Export.FileExportMessageEventHandler handler = errors.Add;
            var tables = new List<DataTable> { new DataTable("LOCA") };

            Export.FileExportMessage += handler;
            try
            {
                // Each failing exporter returns false and raises one Error titled after its
                // format.
                Assert.False(Export.ExportToAGS(tables, notAFolder, "out"));
                Assert.False(Export.ExportToExcel(tables, notAFolder, "out"));
            }
            finally
            {
                Export.FileExportMessage -= handler;
            }

            Assert.Equal(new[] { ErrorType.Error, ErrorType.Error }, errors.Select(e => e.Type).ToArray());
            Assert.Equal(new[] { "AGS 4.0 export", "Microsoft Excel export" }, errors.Select(e => e.Title));
        }

        [Fact]
        public void MergeWritesTheMergedFileOnlyForTwoFilesAndAnOutput()
        {
            // The file names passed to Merge are relative, so the working directory is set to
            // where the copies are placed.
            Environment.CurrentDirectory = BaseDirectory;
            foreach (string name in new[] { "a", "b" })
                System.IO.File.Copy(Path.Combine(BaseDirectory, "Data", "export_" + name + ".ags"), Path.Combine(BaseDirectory, "merge_" + name + ".ags"), true);
            string merged = Path.Combine(BaseDirectory, "merge_out.ags");
            // Deleted first so the existence checks below only see a file written by this run.
            System.IO.File.Delete(merged);
            // Main is static and non-public, so reflection is needed to call it.
            MethodInfo main = Assembly.Load("Merge").GetType("Merge.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            // A memory appender on the Merge.Program logger captures its messages. Marking the
            // repository configured lets log4net hand events to that appender.
            var log = new MemoryAppender();
            ((Logger)log4net.LogManager.GetLogger(Assembly.Load("Merge"), "Merge.Program").Logger).AddAppender(log);
            ((Hierarchy)log4net.LogManager.GetRepository(Assembly.Load("Merge"))).Configured = true;

            // With only one input file, nothing is merged and a message says that two are needed.
            main.Invoke(null, new object[] { new[] { "/out:merge_out.ags", "/files:merge_a.ags" } });
            Assert.False(System.IO.File.Exists(merged));
            // Without an /out argument, nothing is written and the missing output path is logged.
            main.Invoke(null, new object[] { new[] { "/files:merge_a.ags", "merge_b.ags" } });
            Assert.False(System.IO.File.Exists(merged));
            string[] messages = log.GetEvents().Select(e => e.RenderedMessage).ToArray();
            Assert.Contains("At least two files are needed for merging", messages);
            Assert.Contains("Output path is not defined!", messages);

            // With an output and two inputs, the merged file holds the holes of both files: BH1,
            // BH2 and BH3 in that order.
            main.Invoke(null, new object[] { new[] { "/out:merge_out.ags", "/files:merge_a.ags", "merge_b.ags" } });
            DataTable loca = Import(merged).SourceTables["LOCA"];
            Assert.Equal(new[] { "BH1", "BH2", "BH3" }, loca.Rows.Cast<DataRow>().Select(r => r["LOCA_ID"]));
        }
    }
}
