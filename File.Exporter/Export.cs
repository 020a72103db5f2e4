using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

using Drametix.Access;
using Drametix.Excel;
using File.Core;

namespace File.Exporter
{
    /// <summary>
    /// Exports data tables to AGS 4.0, Microsoft Excel and Microsoft Access files.
    /// </summary>
    public static class Export
    {
        #region Delegates

        /// <summary>
        /// Export message event handler.
        /// </summary>
        public delegate void FileExportMessageEventHandler(Error error);

        #endregion

        #region Events

        /// <summary>
        /// Raised for each error of an export.
        /// </summary>
        public static event FileExportMessageEventHandler FileExportMessage;

        /// <summary>
        /// Method responsible for raising FileExportMessage event.
        /// </summary>
        private static void OnFileExportMessage(Error error)
        {
            if (FileExportMessage != null)
                FileExportMessage(error);
        }

        #endregion

        /// <summary>
        /// The export errors of the Excel and Access writers are handed on as export messages.
        /// </summary>
        static Export()
        {
            ExcelHelper.ExportError += (message, ex) => OnFileExportMessage(new Error(ErrorType.Error, "Microsoft Excel export", message, ex.Message));
            AccessHelper.ExportError += (message, ex) => OnFileExportMessage(new Error(ErrorType.Error, "Microsoft Access export", message, ex.Message));
        }

        /// <summary>
        /// Export data tables into an AGS 4.0 file, one GROUP per table; columns whose "Export" property is false are left out.
        /// </summary>
        /// <param name="tables">Collection of data tables.</param>
        /// <param name="folder">Path to export folder.</param>
        /// <param name="name">File name without extension.</param>
        /// <returns>Returns true on success.</returns>
        public static bool ExportToAGS(List<DataTable> tables, string folder, string name)
        {
            try
            {
                folder = Drametix.Common.File.ResolveRelativePath(folder);

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                StringBuilder sb = new StringBuilder();

                foreach (DataTable table in tables)
                {
                    DataColumn[] columns = table.Columns.Cast<DataColumn>()
                        .Where(x => !x.ExtendedProperties.ContainsKey("Export") || bool.Parse(x.ExtendedProperties["Export"].ToString()))
                        .ToArray();

                    // Groups are separated by a blank line.
                    if (sb.Length > 0)
                        sb.Append("\r\n");

                    AppendLine(sb, "GROUP", new[] { table.TableName });
                    AppendLine(sb, "HEADING", columns.Select(x => x.ColumnName));
                    AppendLine(sb, "UNIT", columns.Select(x => GetProperty(x, "Unit")));
                    AppendLine(sb, "TYPE", columns.Select(x => GetProperty(x, "Type")));

                    foreach (DataRow row in table.Rows)
                    {
                        if (row.RowState != DataRowState.Deleted)
                            AppendLine(sb, "DATA", columns.Select(x => Convert.ToString(row[x], File.Core.Application.CurrentCulture)));
                    }
                }

                // Written as bytes so that no byte order mark precedes the first GROUP row.
                System.IO.File.WriteAllBytes(Path.Combine(folder, name + ".ags"), Encoding.Default.GetBytes(sb.ToString()));
            }
            catch (Exception ex)
            {
                OnFileExportMessage(new Error(ErrorType.Error, "AGS 4.0 export", "Error occurred during export to AGS 4.0 file", ex.Message));

                return false;
            }

            return true;
        }

        /// <summary>
        /// Export data tables into a Microsoft Excel workbook, one sheet per table.
        /// </summary>
        /// <param name="tables">Collection of data tables.</param>
        /// <param name="folder">Path to export folder.</param>
        /// <param name="name">Workbook name.</param>
        /// <returns>Returns true on success.</returns>
        public static bool ExportToExcel(List<DataTable> tables, string folder, string name)
        {
            return ExcelHelper.Export(tables, folder, name);
        }

        /// <summary>
        /// Export data tables into a Microsoft Access database, one table per data table.
        /// </summary>
        /// <param name="tables">Collection of data tables.</param>
        /// <param name="folder">Path to export folder.</param>
        /// <param name="name">Database name.</param>
        /// <returns>Returns true on success.</returns>
        public static bool ExportToAccess(List<DataTable> tables, string folder, string name)
        {
            return AccessHelper.Export(tables, folder, name);
        }

        #region Private Methods

        /// <summary>
        /// Appends one AGS row: the descriptor and the fields, each double-quoted with quotes doubled, ended by CRLF.
        /// </summary>
        private static void AppendLine(StringBuilder sb, string descriptor, IEnumerable<string> fields)
        {
            sb.Append(string.Join(",", new[] { descriptor }.Concat(fields).Select(x => "\"" + (x ?? "").Replace("\"", "\"\"") + "\"")));
            sb.Append("\r\n");
        }

        /// <summary>
        /// Gets a column property as text, empty when it is not set.
        /// </summary>
        private static string GetProperty(DataColumn column, string key)
        {
            return column.ExtendedProperties.ContainsKey(key) && column.ExtendedProperties[key] != null ? column.ExtendedProperties[key].ToString() : "";
        }

        #endregion
    }
}
