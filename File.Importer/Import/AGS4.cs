/*
 * Reads AGS 4.0 text into AGSGroup objects. Read walks the lines and splits each one with the
 * inherited SplitFields. It then dispatches on the first field, filling the current group's
 * headings, units, types and data rows. Each malformed line is reported through ReportError, and
 * reading goes on. The static Merge combines several files into one new importer through the
 * inherited instance Merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using File.Importer.Properties;

namespace File.Importer.Import
{
    /// <summary>
    /// The AGS 4.0 importer: rows "GROUP", "HEADING", "UNIT", "TYPE" and "DATA" of double-quoted, comma-separated
    /// fields.
    /// </summary>
    [Serializable]
    public class AGS4 : AGSFileImporter
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AGS4"/> class without a file.
        /// </summary>
        public AGS4() : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AGS4"/> class for the specified file.
        /// </summary>
        /// <param name="filePath">The AGS 4.0 file.</param>
        public AGS4(string filePath) : base(filePath)
        { }
        #endregion

        #region Properties
        public override ImportType Type
        {
            get { return ImportType.AGS4; }
        }

        protected override string Title
        {
            get { return "AGS 4.0 import"; }
        }

        protected override string DictionaryName
        {
            get { return "AGS4"; }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Merges the files into one new importer, the first file giving the project.
        /// </summary>
        /// <param name="files">The AGS 4.0 files.</param>
        /// <param name="importer">The merged data; null when the merge failed.</param>
        /// <returns>False, with Error messages, when a file is missing or invalid.</returns>
        public static bool Merge(string[] files, out AGS4 importer)
        {
            AGS4 merged = new AGS4();
            // A null or empty file list counts as a failure, so no importer is returned.
            bool success = files != null && files.Length > 0;
            if (success)
            {
                // merged.Merge(file) is evaluated before success, so a failed file does not stop
                // the later ones from being merged and reported. With files A (invalid) and B
                // (valid), B is still merged and the result is false.
                foreach (string file in files)
                    success = merged.Merge(file) && success;
            }

            // On failure the caller gets null, and the partly merged importer is disposed.
            importer = success ? merged : null;
            if (!success)
                merged.Dispose();
            return success;
        }
        #endregion

        #region Protected Methods
        protected override List<AGSGroup> Read(string[] lines)
        {
            List<AGSGroup> groups = new List<AGSGroup>();
            AGSGroup group = null;
            // Only the first non-blank line is checked for the AGS 3.1 format.
            bool first = true;

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int lineNumber = i + 1;
                if (line.Trim().Length == 0)
                    continue;

                // An AGS 3.1 file starts with its "**GROUP" line.
                if (first && line.TrimStart().StartsWith("\"**"))
                {
                    // The read stops at once, with no groups returned.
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

                // values holds the fields after the row's descriptor, e.g. the group name of a
                // GROUP row.
                string[] values = fields.Skip(1).ToArray();
                switch (fields[0])
                {
                    case "GROUP":
                        // The current group is cleared before the checks, so after a rejected
                        // GROUP row no later row is added to the previous group.
                        group = null;
                        if (values.Length != 1 || values[0].Length == 0)
                            ReportError(lineNumber, "a GROUP row names one group.", line);
                        else if (groups.Any(x => x.Name == values[0]))
                            ReportError(lineNumber, string.Format("the group {0} is given twice.", values[0]), line);
                        else
                        {
                            group = new AGSGroup { Name = values[0], LineNumber = lineNumber };
                            groups.Add(group);
                        }
                        break;
                    case "HEADING":
                        // A second HEADING row for the same group is rejected, because its
                        // headings are already set.
                        if (group == null || group.Headings != null)
                            ReportError(lineNumber, "the HEADING row does not follow a GROUP row.", line);
                        else
                            SetHeadings(group, values, lineNumber, line);
                        break;
                    case "UNIT":
                        // A UNIT or TYPE row replaces the group's units or types only when
                        // CheckFieldCount accepts it; a repeated row overwrites the earlier one.
                        if (CheckFieldCount(group, values, fields[0], lineNumber, line))
                            group.Units = values;
                        break;
                    case "TYPE":
                        if (CheckFieldCount(group, values, fields[0], lineNumber, line))
                            group.Types = values;
                        break;
                    case "DATA":
                        if (!CheckFieldCount(group, values, fields[0], lineNumber, line))
                            break;
                        // A DATA row is kept only after both the UNIT and TYPE rows have been
                        // read.
                        if (group.Units == null || group.Types == null)
                            ReportError(lineNumber, "the DATA row comes before the UNIT and TYPE rows.", line);
                        else
                            group.Rows.Add(values);
                        break;
                    default:
                        ReportError(lineNumber, string.Format("'{0}' is none of GROUP, HEADING, UNIT, TYPE and DATA.", fields[0]), line);
                        break;
                }
            }

            // Groups still lacking headings, units or types are reported against their GROUP line,
            // but they stay in the returned list. LineNumber is index + 1, so lines[LineNumber -
            // 1] is that line's text.
            foreach (AGSGroup incomplete in groups.Where(x => x.Headings == null || x.Units == null || x.Types == null))
                ReportError(incomplete.LineNumber, string.Format("the group {0} lacks its HEADING, UNIT or TYPE row.", incomplete.Name), lines[incomplete.LineNumber - 1]);
            return groups;
        }
        #endregion
    }
}
