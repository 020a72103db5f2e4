using System;
using System.Collections.Generic;
using System.Linq;
using File.Importer.Properties;

namespace File.Importer.Import
{
    /// <summary>
    /// The AGS 3.1 importer: "**GROUP" lines, "*HEADING" lines (which may go on over several lines), the
    /// "&lt;UNITS&gt;" line, data lines and "&lt;CONT&gt;" lines that continue the previous data line. AGS 3.1 has no
    /// types; every column has the text type "X".
    /// </summary>
    [Serializable]
    public class AGS3 : AGSFileImporter
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AGS3"/> class without a file.
        /// </summary>
        public AGS3() : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AGS3"/> class for the specified file.
        /// </summary>
        /// <param name="filePath">The AGS 3.1 file.</param>
        public AGS3(string filePath) : base(filePath)
        { }
        #endregion

        #region Properties
        public override ImportType Type
        {
            get { return ImportType.AGS3; }
        }

        protected override string Title
        {
            get { return "AGS 3.1 import"; }
        }

        protected override string DictionaryName
        {
            get { return "AGS3"; }
        }
        #endregion

        #region Protected Methods
        protected override List<AGSGroup> Read(string[] lines)
        {
            List<AGSGroup> groups = new List<AGSGroup>();
            AGSGroup group = null;
            bool first = true;
            bool unitsRead = false;

            for (int i = 0; i < lines.Length; i++)
            {
                int lineNumber = i + 1;
                string line = lines[i].TrimEnd();
                // A line ending with a comma goes on on the next line.
                while (line.EndsWith(",") && i + 1 < lines.Length)
                    line += lines[++i].Trim();
                if (line.Trim().Length == 0)
                    continue;

                // An AGS 4.0 file starts with its "GROUP" row.
                if (first && line.TrimStart().StartsWith("\"GROUP\""))
                {
                    ReportError(lineNumber, Resource.ags4_import_generatingdb, line);
                    return groups;
                }
                first = false;

                List<string> fields = SplitFields(line);
                if (fields == null)
                {
                    ReportError(lineNumber, "the line is not made of double-quoted fields separated by commas.", line);
                    continue;
                }

                if (fields[0].StartsWith("**"))
                {
                    group = null;
                    unitsRead = false;
                    string name = fields[0].Substring(2);
                    if (fields.Count != 1 || name.Length == 0)
                        ReportError(lineNumber, "a group line names one group.", line);
                    else if (groups.Any(x => x.Name == name))
                        ReportError(lineNumber, string.Format("the group {0} is given twice.", name), line);
                    else
                    {
                        group = new AGSGroup { Name = name, LineNumber = lineNumber };
                        groups.Add(group);
                    }
                }
                else if (fields[0].StartsWith("*"))
                {
                    // A further heading line before the units and data goes on with the headings.
                    if (group == null || unitsRead || group.Rows.Count > 0)
                    {
                        ReportError(lineNumber, "the heading line does not follow a group line.", line);
                        continue;
                    }
                    if (fields.Any(x => !x.StartsWith("*")))
                        ReportError(lineNumber, "each heading starts with '*'.", line);
                    string[] headings = (group.Headings ?? new string[0]).Concat(fields.Select(x => x.TrimStart('*'))).ToArray();
                    SetHeadings(group, headings, lineNumber, line);
                    group.Units = Enumerable.Repeat(string.Empty, headings.Length).ToArray();
                    group.Types = Enumerable.Repeat("X", headings.Length).ToArray();
                }
                else if (fields[0] == "<UNITS>")
                {
                    // "<UNITS>" takes the place of the first heading's unit.
                    if (CheckFieldCount(group, fields.ToArray(), fields[0], lineNumber, line))
                    {
                        group.Units = new[] { string.Empty }.Concat(fields.Skip(1)).ToArray();
                        unitsRead = true;
                    }
                }
                else if (fields[0] == "<CONT>")
                {
                    if (!CheckFieldCount(group, fields.ToArray(), fields[0], lineNumber, line))
                        continue;
                    if (group.Rows.Count == 0)
                    {
                        ReportError(lineNumber, "the <CONT> line does not follow a data line.", line);
                        continue;
                    }
                    string[] row = group.Rows[group.Rows.Count - 1];
                    for (int j = 1; j < fields.Count; j++)
                        row[j] += fields[j];
                }
                else if (CheckFieldCount(group, fields.ToArray(), "data", lineNumber, line))
                {
                    group.Rows.Add(fields.ToArray());
                    unitsRead = true;
                }
            }

            foreach (AGSGroup incomplete in groups.Where(x => x.Headings == null))
                ReportError(incomplete.LineNumber, string.Format("the group {0} has no heading line.", incomplete.Name), lines[incomplete.LineNumber - 1]);
            return groups;
        }
        #endregion
    }
}
