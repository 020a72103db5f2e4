/*
 * Covers Table's row cursor, its sorting and the CREATE TABLE text built from a DataTable. Sample
 * gives three rows whose IDs A and "A " differ only by a trailing space, which matters for the
 * filtered look-up.
 */
using System;
using System.Data;
using File.Core.Data;
using Xunit;

namespace Tests.FileCore
{
    public class TableTests
    {
        private static Table Sample()
        {
            var table = new Table("HOLE");
            table.Columns.Add("ID", typeof(string));
            table.Columns.Add("DEPTH", typeof(double));
            table.Rows.Add("A", 1.0);
            table.Rows.Add("A ", 2.0);
            table.Rows.Add("B", 3.0);
            return table;
        }

        [Fact]
        public void RowCursorStopsAtTheLastRowAndReadsRelativeRows()
        {
            var table = Sample();
            Assert.Equal("A", table.GetRowColumnValue("ID"));
            // Three moves from row 0 end at row 2, so the cursor stays on the last row instead of
            // running past it.
            table.NextRow(); table.NextRow(); table.NextRow();
            Assert.Equal(2, table.GetRowIndex());
            // The offset is relative to the cursor: -1 reads row 1, while +1 runs past the end and
            // gives null, as an unknown column does.
            Assert.Equal(2.0, table.GetRowColumnValue("DEPTH", -1));
            Assert.Null(table.GetRowColumnValue("DEPTH", 1));
            Assert.Null(table.GetRowColumnValue("MISSING"));
            table.SetRowIndex(1);
            // Filtered look-up: trimmed values of the filter column must match.
            Assert.Equal(1.0, table.GetRowColumnValue("DEPTH", -1, "ID"));
            // From row 1 ("A "), the next row has ID B, so the filter fails and null comes back.
            Assert.Null(table.GetRowColumnValue("DEPTH", 1, "ID"));
            // An index beyond the rows is accepted, and reads then give null.
            table.SetRowIndex(7);
            Assert.Null(table.GetRowColumnValue("ID"));
            table.ResetRowIndex();
            Assert.Equal(0, table.GetRowIndex());
        }

        [Fact]
        public void SortReordersRows()
        {
            var table = Sample();
            table.Sort("DEPTH DESC");
            Assert.Equal("B", table.Rows[0]["ID"]);
            Assert.Equal(1.0, table.Rows[2]["DEPTH"]);
        }

        [Fact]
        public void CreateCommandTextMapsTypesAndSkipsHiddenColumns()
        {
            var table = new DataTable("T");
            table.Columns.Add("I", typeof(int));
            table.Columns.Add("L", typeof(long));
            table.Columns.Add("D", typeof(double));
            table.Columns.Add("W", typeof(DateTime));
            table.Columns.Add("S", typeof(TimeSpan));
            table.Columns.Add("X", typeof(string));
            table.Columns.Add("H", typeof(string)).ExtendedProperties.Add("Export", "False");
            // int maps to Integer, long to Long, TimeSpan to Text(8) and string to Text. H is left
            // out because its Export property is False.
            Assert.Equal("CREATE TABLE T (I Integer,L Long,D Double,W DateTime,S Text(8),X Text)", Table.GetCreateCommandText(table));
        }
    }
}
