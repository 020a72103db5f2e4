using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace Drametix.Excel
{
    /// <summary>
    /// Export data to Microsoft Excel workbook.
    /// </summary>
    public class ExcelHelper
    {
        #region Delegates

        /// <summary>
        /// Export error event handler.
        /// </summary>
        public delegate void ExportErrorEventHandler(string message, Exception ex);

        #endregion

        #region Events

        /// <summary>
        /// Export error.
        /// </summary>
        public static event ExportErrorEventHandler ExportError;

        /// <summary>
        /// Method responsible for raising ExportError event.
        /// </summary>
        private static void OnExportError(string message, Exception ex)
        {
            if (ExportError != null)
                ExportError(message, ex);
        }

        #endregion

        /// <summary>
        /// Export data tables into a Microsoft Excel workbook, one sheet per table with a header row of column names.
        /// </summary>
        /// <param name="tables">Collection of data tables.</param>
        /// <param name="filePath">Path to export folder.</param>
        /// <param name="fileName">Workbook name.</param>
        /// <returns>Returns true on success.</returns>
        public static bool Export(List<DataTable> tables, string filePath, string fileName)
        {
            try
            {
                filePath = Drametix.Common.File.ResolveRelativePath(filePath);

                if (!Directory.Exists(filePath))
                    Directory.CreateDirectory(filePath);

                IWorkbook workbook = new XSSFWorkbook();
                ICellStyle dateStyle = workbook.CreateCellStyle();
                dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");

                foreach (DataTable table in tables)
                {
                    ISheet sheet = workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(table.TableName));
                    IRow header = sheet.CreateRow(0);

                    for (int c = 0; c < table.Columns.Count; c++)
                        header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);

                    for (int r = 0; r < table.Rows.Count; r++)
                    {
                        IRow row = sheet.CreateRow(r + 1);

                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            object value = table.Rows[r][c];

                            // Empty values leave the cell blank; numbers, dates and booleans keep their type.
                            if (value == null || value == DBNull.Value)
                                continue;

                            ICell cell = row.CreateCell(c);

                            if (value is DateTime)
                            {
                                cell.SetCellValue((DateTime)value);
                                cell.CellStyle = dateStyle;
                            }
                            else if (value is bool)
                                cell.SetCellValue((bool)value);
                            else if (value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal)
                                cell.SetCellValue(Convert.ToDouble(value));
                            else
                                cell.SetCellValue(value.ToString());
                        }
                    }
                }

                using (FileStream target = new FileStream(Path.Combine(filePath, fileName + ".xlsx"), FileMode.Create, FileAccess.Write))
                    workbook.Write(target);
            }
            catch (Exception excep)
            {
                OnExportError("Error occurred during export to Microsoft Excel workbook", excep);

                return false;
            }

            return true;
        }
    }
}
