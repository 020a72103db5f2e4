using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Drametix.GeODin;
using File.Core;
using File.Core.Data;
using File.Importer.Properties;
using FileExport = File.Exporter.Export;

namespace File.Importer.Import
{
    /// <summary>
    /// The part the AGS 3.1 and AGS 4.0 importers share: one table per group of the file, merging of further files
    /// and the hand-over to the exports. Serializable, because ImportTool saves a project together with its importer.
    /// </summary>
    [Serializable]
    public abstract partial class AGSFileImporter : IFileImporter
    {
        #region Nested Types
        /// <summary>
        /// One group as read from a file, before it becomes a table.
        /// </summary>
        protected class AGSGroup
        {
            public string Name;
            public int LineNumber;
            public string[] Headings;
            public string[] Units;
            public string[] Types;
            public List<string[]> Rows = new List<string[]>();
        }
        #endregion

        #region Private Members
        /// <summary>
        /// The standard dictionaries by name, read once from the embedded XML files.
        /// </summary>
        private static readonly Dictionary<string, AGS> dictionaries = new Dictionary<string, AGS>();

        private string filePath;

        /// <summary>
        /// The groups read by the last valid Validate, taken over by Process.
        /// </summary>
        [NonSerialized]
        private List<AGSGroup> groups;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AGSFileImporter"/> class without a file.
        /// </summary>
        protected AGSFileImporter() : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AGSFileImporter"/> class for the specified file.
        /// </summary>
        /// <param name="filePath">The AGS file.</param>
        protected AGSFileImporter(string filePath)
        {
            this.filePath = filePath;
            ProjectID = string.Empty;
            SourceTables = new Dictionary<string, Table>();
            DestinationTables = new Dictionary<string, Table>();
        }
        #endregion

        #region Properties
        public abstract ImportType Type { get; }

        public bool IsValid { get; set; }

        /// <summary>
        /// PROJ_ID of the PROJ group, empty when the file has none.
        /// </summary>
        public string ProjectID { get; set; }

        /// <summary>
        /// One table per group, named after it; the values are kept as text. Each table holds the extended property
        /// "TableDescription", each column "Export" (True or False), "Unit" and "Type".
        /// </summary>
        public Dictionary<string, Table> SourceTables { get; set; }

        /// <summary>
        /// The tables the exports write: the SourceTables without the columns whose Export is False.
        /// </summary>
        public Dictionary<string, Table> DestinationTables { get; set; }

        /// <summary>
        /// The soil classification standard of the GeODin export.
        /// </summary>
        public LayerStandard LayerStandard { get; set; }

        /// <summary>
        /// The unit standard of the GeODin export.
        /// </summary>
        public GeODinHelper.UnitStandard UnitStandard { get; set; }

        /// <summary>
        /// The title of this importer's messages.
        /// </summary>
        protected abstract string Title { get; }

        /// <summary>
        /// The name of the embedded standard dictionary (Dictionaries/&lt;name&gt;.xml).
        /// </summary>
        protected abstract string DictionaryName { get; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Reads the file and checks its structure; each problem is raised as an Error naming the line and makes
        /// IsValid false.
        /// </summary>
        public void Validate()
        {
            IsValid = true;
            groups = null;
            OnMessage(ErrorType.Progress, Resource.ags4_validating_start);
            try
            {
                if (!System.IO.File.Exists(filePath))
                {
                    IsValid = false;
                    OnError(string.Format("File '{0}' does not exist.", filePath), string.Empty);
                }
                else
                {
                    List<AGSGroup> read = Read(System.IO.File.ReadAllLines(filePath, Encoding.Default));
                    if (IsValid)
                        groups = read;
                }
            }
            catch (Exception ex)
            {
                IsValid = false;
                OnError(string.Format("File '{0}' could not be read.", filePath), ex.Message);
            }
            OnMessage(ErrorType.Informational, Resource.ags4_validating_done);
        }

        /// <summary>
        /// Fills SourceTables with the groups of the validated file (validating it first if that was not done),
        /// sets ProjectID and fills DestinationTables.
        /// </summary>
        public void Process()
        {
            if (groups == null)
            {
                Validate();
                if (!IsValid)
                    return;
            }

            OnMessage(ErrorType.Progress, Resource.ags4_processing_start);
            SourceTables = new Dictionary<string, Table>();
            foreach (AGSGroup group in groups)
                SourceTables[group.Name] = CreateTable(group);
            groups = null;

            Table proj;
            ProjectID = SourceTables.TryGetValue("PROJ", out proj) && proj.Columns.Contains("PROJ_ID") && proj.Rows.Count > 0
                ? proj.Rows[0]["PROJ_ID"].ToString() : string.Empty;

            FillDestinationTables();
            OnMessage(ErrorType.Informational, Resource.ags4_processing_completed);
        }

        /// <summary>
        /// Merges one more file into the data: rows of a group with the same key headings (from the standard
        /// dictionary; all headings for a group it lacks) are one row, the first kept; other rows and new groups are
        /// added. A file of another project is merged only when the user agrees (ContinueProcessing).
        /// </summary>
        /// <param name="filePath">The file to merge.</param>
        /// <returns>False when the file is missing or invalid or could not be merged.</returns>
        public bool Merge(string filePath)
        {
            AGSFileImporter other = (AGSFileImporter)FileImporter.GetFileImporter(Type, filePath);
            try
            {
                other.Validate();
                if (!other.IsValid)
                    return false;
                other.Process();

                if (SourceTables.Count == 0)
                    ProjectID = other.ProjectID;
                else if (other.ProjectID != ProjectID && !FileImporter.OnContinueProcessing(Title,
                    string.Format("The file '{0}' belongs to the project '{1}', the data to the project '{2}'. Merge it all the same?", Path.GetFileName(filePath), other.ProjectID, ProjectID)))
                {
                    OnMessage(ErrorType.Informational, string.Format("The file '{0}' was not merged.", Path.GetFileName(filePath)));
                    return true;
                }

                OnMessage(ErrorType.Progress, string.Format("Merging '{0}'", Path.GetFileName(filePath)));
                MergeTables(other);
                FillDestinationTables();
                OnMessage(ErrorType.Informational, Resource.ags4_import_done);
                return true;
            }
            catch (Exception ex)
            {
                OnError(string.Format("File '{0}' could not be merged.", filePath), ex.Message);
                return false;
            }
            finally
            {
                other.Dispose();
            }
        }

        /// <summary>
        /// Exports the current SourceTables (as DestinationTables, filtered again) to the file at path; the GeODin
        /// export has its own part. Errors of the exports are raised as Errors through FileImporter.
        /// </summary>
        public bool Export(ExportType exportType, string path)
        {
            if (exportType == ExportType.GeODin)
                return ExportToGeODin(path);

            FileExport.FileExportMessageEventHandler forward = FileImporter.OnFileImportMessage;
            FileExport.FileExportMessage += forward;
            try
            {
                OnMessage(ErrorType.Progress, Resource.ags4_import_exporting);
                FillDestinationTables();
                List<System.Data.DataTable> tables = DestinationTables.Values.Cast<System.Data.DataTable>().ToList();
                string folder = Path.GetDirectoryName(path);
                string name = Path.GetFileNameWithoutExtension(path);

                switch (exportType)
                {
                    case ExportType.Excel:
                        return FileExport.ExportToExcel(tables, folder, name);
                    case ExportType.Access:
                        return FileExport.ExportToAccess(tables, folder, name);
                    case ExportType.AGS4:
                        return FileExport.ExportToAGS(tables, folder, name);
                }
                OnError(string.Format("Export type {0} is not supported.", exportType), path);
            }
            catch (Exception ex)
            {
                OnError(string.Format("Error occurred during export to '{0}'.", path), ex.Message);
            }
            finally
            {
                FileExport.FileExportMessage -= forward;
            }
            return false;
        }

        /// <summary>
        /// Releases the tables.
        /// </summary>
        public void Dispose()
        {
            foreach (Dictionary<string, Table> tables in new[] { SourceTables, DestinationTables })
            {
                if (tables == null)
                    continue;
                foreach (Table table in tables.Values)
                {
                    table.Clear();
                    table.Dispose();
                }
                tables.Clear();
            }
            groups = null;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Reads the groups of the file's lines, raising each problem through ReportError.
        /// </summary>
        protected abstract List<AGSGroup> Read(string[] lines);

        /// <summary>
        /// Splits a line into its double-quoted, comma-separated fields (a quote inside a field is doubled);
        /// null when the line is not made of such fields.
        /// </summary>
        protected static List<string> SplitFields(string line)
        {
            List<string> fields = new List<string>();
            int i = 0;
            while (true)
            {
                while (i < line.Length && char.IsWhiteSpace(line[i])) i++;
                if (i >= line.Length || line[i] != '"')
                    return null;

                StringBuilder field = new StringBuilder();
                for (i++; ; i++)
                {
                    if (i >= line.Length)
                        return null;
                    if (line[i] == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                            i++;
                        else
                            break;
                    }
                    field.Append(line[i]);
                }
                fields.Add(field.ToString());

                for (i++; i < line.Length && char.IsWhiteSpace(line[i]); i++) ;
                if (i >= line.Length)
                    return fields;
                if (line[i++] != ',')
                    return null;
            }
        }

        /// <summary>
        /// Takes a group's headings, checking each is given once (LookupIndexes.HeaderIndexes holds their positions).
        /// </summary>
        protected void SetHeadings(AGSGroup group, string[] headings, int lineNumber, string line)
        {
            group.Headings = headings;
            LookupIndexes.HeaderIndexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            if (headings.Length == 0)
                ReportError(lineNumber, string.Format("the group {0} has no headings.", group.Name), line);
            for (int i = 0; i < headings.Length; i++)
            {
                if (headings[i].Length == 0 || LookupIndexes.HeaderIndexes.ContainsKey(headings[i]))
                    ReportError(lineNumber, string.Format("the heading '{0}' is empty or given twice.", headings[i]), line);
                else
                    LookupIndexes.HeaderIndexes.Add(headings[i], i);
            }
        }

        /// <summary>
        /// Checks that a row follows the headings of its group and has as many fields as they are.
        /// </summary>
        protected bool CheckFieldCount(AGSGroup group, string[] values, string descriptor, int lineNumber, string line)
        {
            if (group == null || group.Headings == null)
            {
                ReportError(lineNumber, string.Format("the {0} row does not follow the headings of a group.", descriptor), line);
                return false;
            }
            if (values.Length != group.Headings.Length)
            {
                ReportError(lineNumber, string.Format("the {0} row has {1} fields, the headings of {2} are {3}.", descriptor, values.Length, group.Name, group.Headings.Length), line);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raises an Error naming the file and line, and makes the file invalid.
        /// </summary>
        protected void ReportError(int lineNumber, string problem, string line)
        {
            IsValid = false;
            FileImporter.OnFileImportMessage(new Error(ErrorType.Error, Title,
                string.Format("File '{0}' line {1}: {2}", Path.GetFileName(filePath), lineNumber, problem), line ?? string.Empty));
        }
        #endregion

        #region Private Methods
        private void OnMessage(ErrorType type, string message)
        {
            FileImporter.OnFileImportMessage(new Error(type, Title, message));
        }

        private void OnError(string message, string subMessage)
        {
            FileImporter.OnFileImportMessage(new Error(ErrorType.Error, Title, message, subMessage));
        }

        /// <summary>
        /// The group of the standard dictionary, null for a group it lacks.
        /// </summary>
        private Group FindGroup(string name)
        {
            AGS standard;
            lock (dictionaries)
            {
                if (!dictionaries.TryGetValue(DictionaryName, out standard))
                {
                    using (Stream stream = typeof(AGSFileImporter).Assembly.GetManifestResourceStream(string.Format("File.Importer.Dictionaries.{0}.xml", DictionaryName)))
                    {
                        standard = stream == null ? new AGS() : AGS.Deserialize(new StreamReader(stream).ReadToEnd());
                    }
                    dictionaries.Add(DictionaryName, standard);
                }
            }
            return standard.Groups.FirstOrDefault(x => x.ID == name);
        }

        private Table CreateTable(AGSGroup group)
        {
            Table table = new Table(group.Name);
            Group standard = FindGroup(group.Name);
            table.ExtendedProperties["TableDescription"] = standard != null && !string.IsNullOrEmpty(standard.Description) ? standard.Description : group.Name;
            for (int i = 0; i < group.Headings.Length; i++)
            {
                DataColumn column = table.Columns.Add(group.Headings[i], typeof(string));
                column.ExtendedProperties["Export"] = bool.TrueString;
                column.ExtendedProperties["Unit"] = group.Units[i];
                column.ExtendedProperties["Type"] = group.Types[i];
            }
            foreach (string[] row in group.Rows)
                table.Rows.Add(row);
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// DestinationTables from the current SourceTables through Utils.DataTable.FilterColumns.
        /// </summary>
        private void FillDestinationTables()
        {
            DestinationTables = new Dictionary<string, Table>();
            foreach (System.Data.DataTable filtered in Utils.DataTable.FilterColumns(SourceTables.Values.Cast<System.Data.DataTable>().ToList()))
            {
                Table table = new Table(filtered.TableName);
                table.Merge(filtered);
                table.ExtendedProperties["TableDescription"] = SourceTables[filtered.TableName].ExtendedProperties["TableDescription"];
                DestinationTables.Add(table.TableName, table);
            }
        }

        /// <summary>
        /// Merges the tables of another importer into SourceTables; LookupIndexes holds the target's column
        /// indexes and the row index of each key.
        /// </summary>
        private void MergeTables(AGSFileImporter other)
        {
            foreach (Table source in other.SourceTables.Values.ToList())
            {
                Table target;
                if (!SourceTables.TryGetValue(source.TableName, out target))
                {
                    SourceTables.Add(source.TableName, source);
                    other.SourceTables.Remove(source.TableName);
                    continue;
                }

                LookupIndexes.TableColumnIndexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (DataColumn column in source.Columns)
                {
                    if (!target.Columns.Contains(column.ColumnName))
                    {
                        DataColumn added = target.Columns.Add(column.ColumnName, column.DataType);
                        foreach (object key in column.ExtendedProperties.Keys)
                            added.ExtendedProperties[key] = column.ExtendedProperties[key];
                    }
                    LookupIndexes.TableColumnIndexes[column.ColumnName] = target.Columns.IndexOf(column.ColumnName);
                }

                // Keys missing from the file's group are left out; with none left, whole rows are compared.
                Group standard = FindGroup(source.TableName);
                string[] keys = standard == null ? new string[0] : standard.Keys.Where(x => source.Columns.Contains(x)).ToArray();
                if (keys.Length == 0)
                    keys = source.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();

                LookupIndexes.RowIndexes = new Dictionary<string, int>();
                for (int i = 0; i < target.Rows.Count; i++)
                {
                    string key = RowKey(target.Rows[i], keys);
                    if (target.Rows[i].RowState != DataRowState.Deleted && !LookupIndexes.RowIndexes.ContainsKey(key))
                        LookupIndexes.RowIndexes.Add(key, i);
                }

                foreach (DataRow row in source.Rows)
                {
                    string key = RowKey(row, keys);
                    if (LookupIndexes.RowIndexes.ContainsKey(key))
                        continue;
                    DataRow added = target.NewRow();
                    foreach (DataColumn column in source.Columns)
                        added[LookupIndexes.TableColumnIndexes[column.ColumnName]] = row[column];
                    target.Rows.Add(added);
                    LookupIndexes.RowIndexes.Add(key, target.Rows.Count - 1);
                }
            }
        }

        private static string RowKey(DataRow row, string[] keys)
        {
            if (row.RowState == DataRowState.Deleted)
                return string.Empty;
            return string.Join("\u001f", keys.Select(x => row.Table.Columns.Contains(x) ? row[x].ToString().Trim() : string.Empty));
        }
        #endregion
    }
}
