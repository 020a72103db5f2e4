/*
 * Tests AccessHelper.Export by writing DataTables into export.mdb under a temporary folder, then
 * reading them back through a DataSource opened on that file. xUnit builds a new instance for each
 * test, so each test gets its own folder, and Dispose deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Drametix.Access;
using Drametix.Data;
using Xunit;

namespace Tests.Drametix
{
    public class AccessHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "access_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Each row array must give its values in column order: ID string, DEPTH double, COUNT
        /// short, DATE DateTime.
        /// </summary>
        private static DataTable Table(string name, params object[][] rows)
        {
            var table = new DataTable(name);
            table.Columns.Add("ID", typeof(string));
            table.Columns.Add("DEPTH", typeof(double));
            table.Columns.Add("COUNT", typeof(short));
            table.Columns.Add("DATE", typeof(DateTime));
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        private DataSource Database()
        {
            return new DataSource("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(folder, "export.mdb"), true);
        }

        [Fact]
        public void ExportWritesEveryTableAndReplacesAnEarlierExport()
        {
            var loca = Table("LOCA", new object[] { "BH1", 1.5, (short)2, new DateTime(2020, 5, 1) }, new object[] { "BH2", 2.25, (short)3, DBNull.Value });
            var samp = Table("SAMP", new object[] { "S1", 0.5, (short)1, new DateTime(2021, 1, 2) });

            Assert.True(AccessHelper.Export(new List<DataTable> { loca, samp }, folder, "export"));

            DataTable read = Database().Fill("SELECT * FROM LOCA ORDER BY ID");
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("BH2", read.Rows[1]["ID"]);
            Assert.Equal(2.25, Convert.ToDouble(read.Rows[1]["DEPTH"]));
            Assert.Equal(3, Convert.ToInt32(read.Rows[1]["COUNT"]));
            Assert.Equal(new DateTime(2020, 5, 1), read.Rows[0]["DATE"]);
            // A DBNull written into DATE is expected back as DBNull, not as a default date.
            Assert.Equal(DBNull.Value, read.Rows[1]["DATE"]);
            Assert.Equal("S1", Database().Fill("SELECT * FROM SAMP").Rows[0]["ID"]);

            // A second export under the same name with only GEOL must leave LOCA gone, so the
            // earlier database is replaced rather than added to.
            Assert.True(AccessHelper.Export(new List<DataTable> { Table("GEOL") }, folder, "export"));
            Assert.False(Database().CheckTableExistance("LOCA"));
            Assert.True(Database().CheckTableExistance("GEOL"));
        }

        [Fact]
        public void ExportOfATableThatCannotBeCreatedFailsAndRaisesExportError()
        {
            var errors = new List<string>();
            // The handler is kept in a variable so the finally block can detach it, because
            // ExportError is static and a leftover handler would collect messages from other
            // tests.
            AccessHelper.ExportErrorEventHandler handler = (message, ex) => errors.Add(message);
            AccessHelper.ExportError += handler;
            try
            {
                // Both tables are named LOCA, so creating the second one fails.
                Assert.False(AccessHelper.Export(new List<DataTable> { Table("LOCA"), Table("LOCA") }, folder, "export"));
            }
            finally
            {
                AccessHelper.ExportError -= handler;
            }

            Assert.Contains("Error occurred during export to Microsoft Access database", errors);
            // A failed export leaves no database file behind.
            Assert.False(System.IO.File.Exists(Path.Combine(folder, "export.mdb")));
        }

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
    }
}
