/*
 * Export builds a Microsoft Access database from a list of DataTables by copying an embedded empty
 * .mdb template to the target folder and opening it through a Jet OLE DB connection. For each
 * table it runs a generated CREATE TABLE command and then writes the rows through
 * DataSource.Update. Failures inside the try blocks are reported through the static ExportError
 * event and a false return value rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;

using Drametix.Common;
using Drametix.Data;

namespace Drametix.Access
{
    /// <summary>
    /// Export data to Microsoft Access database.
    /// </summary>
    public class AccessHelper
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
            // With no subscribers the error message is dropped, and the false return value is the
            // only sign of failure.
            if (ExportError != null)
                ExportError(message, ex);
        }

        #endregion

        /// <summary>
        /// Export data tables into Microsoft Access database.
        /// </summary>
        /// <param name="tables">Collection of data tables.</param>
        /// <param name="filePath">Path to export folder.</param>
        /// <param name="fileName">Database name.</param>
        /// <returns>Returns true on success.</returns>
        public static bool Export(List<DataTable> tables, string filePath, string fileName)
        {
            bool result = true;

            // The path is resolved once, so the connection string and the copied file refer to the
            // same location.
            filePath = Drametix.Common.File.ResolveRelativePath(filePath);

            string connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}\\{1}.mdb;Persist Security Info=False", filePath, fileName);

            // Any existing file of that name is deleted, so each export starts from the empty
            // template.
            if (System.IO.File.Exists(string.Format("{0}\\{1}.mdb", filePath, fileName)))
                System.IO.File.Delete(string.Format("{0}\\{1}.mdb", filePath, fileName));

            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            // The template copy runs outside the try blocks, so an error here reaches the caller
            // as an exception instead of raising ExportError.
            using (Stream source = Assembly.GetExecutingAssembly().GetManifestResourceStream("Drametix.Access._empty.mdb"))
            {
                using (FileStream target = new FileStream(string.Format("{0}\\{1}.mdb", filePath, fileName), FileMode.Create, FileAccess.Write))
                {
                    byte[] block = new byte[8192];
                    int bytesRead;

                    // Only bytesRead bytes are written, so the last block is not padded; a
                    // 20,000-byte template is copied as 8192, 8192 and 3616 bytes.
                    while ((bytesRead = source.Read(block, 0, block.Length)) > 0)
                        target.Write(block, 0, bytesRead);

                    target.Close();
                }
            }

            try
            {
                DataSource ds = new DataSource(connectionString, true);

                using (DbConnection connection = ds.CreateConnection())
                {
                    connection.Open();
                    try
                    {
                        // Each table is created before Update runs, because its rows need an
                        // existing table; the first failure stops the loop.
                        foreach (DataTable table in tables)
                        {
                            DbCommand createCommand = ds.GenerateCreateTableCommand(table);

                            createCommand.Connection = connection;
                            createCommand.ExecuteNonQuery();

                            ds.Update(table, connection);
                        }
                    }
                    catch (Exception excep)
                    {
                        // The connection is closed before the file is deleted so the delete does
                        // not run against an open database.
                        if (connection.State == ConnectionState.Open)
                            connection.Close();

                        // The partly written database is removed, and tables exported before the
                        // failure are lost with it.
                        System.IO.File.Delete(String.Format(@"{0}\{1}.mdb", filePath, fileName));

                        OnExportError("Error occurred during export to Microsoft Access database", excep);

                        result = false;
                    }
                    finally
                    {
                        // This close also runs after the catch block has already closed the
                        // connection, so it checks the state again.
                        if (connection.State == ConnectionState.Open)
                            connection.Close();

                        connection.Dispose();
                    }
                }
            }
            catch (Exception excep)
            {
                // This catch handles failures creating the DataSource or opening the connection,
                // and in that case the copied template stays on disk.
                OnExportError("Error occurred during export to Microsoft Access database", excep);

                result = false;
            }

            // Returns true only if every table was created and filled.
            return result;
        }
    }
}
