using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace File.Importer.Utils
{
    /// <summary>
    /// Data table helping methods
    /// </summary>
    public static class DataTable
    {
        public static System.Data.DataTable FilterColumns(System.Data.DataTable sourceTable)
        {
            // A column is kept only if it has an "Export" extended property whose text parses as a
            // boolean and is true; bool.Parse throws FormatException on any other text, such as
            // "1" or "yes".
            string[] columnNames = sourceTable.Columns.Cast<DataColumn>()
                .Where(x => x.ExtendedProperties.ContainsKey("Export") && bool.Parse(x.ExtendedProperties["Export"].ToString()))
                .Select(x => x.ColumnName)
                .ToArray();
            // The view applies its sort and filter, and passing false keeps duplicate rows. If no
            // column is marked, the table has no columns (the view would copy them all).
            return columnNames.Length == 0 ? new System.Data.DataTable(sourceTable.TableName) : sourceTable.DefaultView.ToTable(sourceTable.TableName, false, columnNames);
        }

        public static List<System.Data.DataTable> FilterColumns(List<System.Data.DataTable> sourceTables)
        {
            List<System.Data.DataTable> newTables = new List<System.Data.DataTable>(sourceTables.Count);
            // Output keeps the input order, one trimmed table per source table.
            foreach (System.Data.DataTable sourceTable in sourceTables)
                newTables.Add(FilterColumns(sourceTable));

            return newTables;
        }
    }
}
