/*
 * Contract for an importer: it holds source and destination tables keyed by name, and is
 * validated, processed, exported to a chosen format and disposed.
 */
using File.Core.Data;
using System.Collections.Generic;

namespace File.Importer
{
    public interface IFileImporter
    {
        #region Properties
        ImportType Type { get; }
        bool IsValid { get; set; }
        string ProjectID { get; set; }
        Dictionary<string, Table> SourceTables { get; set; }
        Dictionary<string, Table> DestinationTables { get; set; }
        #endregion

        #region Methods
        void Validate();
        void Process();
        bool Export(ExportType exportType, string path);
        void Dispose();
        #endregion
    }
}
