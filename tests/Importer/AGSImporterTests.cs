/*
 * Tests the AGS3 and AGS4 importers as FileImporter's factory creates them, using files in the
 * Data folder next to the test binaries. Import validates a file and processes it only when valid.
 * Meanwhile Listen gathers what FileImporter's static message event raises, so the tests check
 * both the messages and the resulting tables. SourceTables holds one DataTable per group, with
 * descriptions, units, types and export flags in ExtendedProperties. Further tests cover rejected
 * files, merging two files with the static question event, a binary round trip of an importer,
 * export and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using File.Core;
using File.Importer;
using File.Importer.Import;
using Xunit;

namespace Tests.Importer
{
    /// <summary>
    /// Tests that listen to FileImporter's static events run one at a time in this collection.
    /// </summary>
    [CollectionDefinition("FileImporter events", DisableParallelization = true)]
    public class FileImporterEvents { }

    /// <summary>
    /// The collection keeps tests that hook the same static events from running at once and
    /// catching each other's messages.
    /// </summary>
    [Collection("FileImporter events")]
    public class AGSImporterTests
    {
        private static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        /// <summary>
        /// Runs the action while collecting the importer's messages.
        /// </summary>
        private static List<Error> Listen(Action action)
        {
            var messages = new List<Error>();
            // List.Add matches the handler's signature, so every message is appended in the order
            // it is raised.
            FileImporter.FileImportMessageEventHandler handler = messages.Add;
            FileImporter.FileImportMessage += handler;
            // The handler is removed even when the action throws, such as an Assert inside it;
            // otherwise it would stay on the static event and keep collecting.
            try { action(); }
            finally { FileImporter.FileImportMessage -= handler; }
            return messages;
        }

        /// <summary>
        /// Validates and, when valid, processes the file as the program's import does.
        /// </summary>
        private static IFileImporter Import(ImportType type, string file, out List<Error> messages)
        {
            IFileImporter importer = FileImporter.GetFileImporter(type, Data(file));
            messages = Listen(() =>
            {
                importer.Validate();
                // An invalid file gets no Process call, so its messages come only from validation.
                if (importer.IsValid)
                    importer.Process();
            });
            return importer;
        }

        [Fact]
        public void Ags4FileGivesItsGroupsWithDescriptionsUnitsAndTypes()
        {
            List<Error> messages;
            IFileImporter importer = Import(ImportType.AGS4, "ags_4.ags", out messages);

            Assert.True(importer.IsValid);
            Assert.DoesNotContain(messages, x => x.Type == ErrorType.Error);
            Assert.Contains(messages, x => x.Type == ErrorType.Progress && x.Message == "AGS validation start");
            Assert.Contains(messages, x => x.Type == ErrorType.Informational && x.Message == "Processing completed");
            Assert.Equal("P100", importer.ProjectID);
            // Assert.Equal compares sequences in order, so the groups must be keyed in the order
            // the test expects, here PROJ, LOCA, GEOL, SAMP, XTRA.
            Assert.Equal(new[] { "PROJ", "LOCA", "GEOL", "SAMP", "XTRA" }, importer.SourceTables.Keys);
            // The expected value keeps its inner quotation marks as plain characters.
            Assert.Equal("Gas \"Works\" site", importer.SourceTables["PROJ"].Rows[0]["PROJ_NAME"]);

            DataTable loca = importer.SourceTables["LOCA"];
            Assert.Equal(new[] { "BH1", "BH2" }, loca.Rows.Cast<DataRow>().Select(x => x["LOCA_ID"]));
            Assert.Equal("Location Details", loca.ExtendedProperties["TableDescription"]);
            Assert.Equal("m", loca.Columns["LOCA_NATE"].ExtendedProperties["Unit"]);
            Assert.Equal("2DP", loca.Columns["LOCA_NATE"].ExtendedProperties["Type"]);
            // Parsing the ToString result passes whether the flag is stored as a bool or as its
            // text.
            Assert.True(bool.Parse(loca.Columns["LOCA_NATE"].ExtendedProperties["Export"].ToString()));
            Assert.Equal(3, importer.SourceTables["GEOL"].Rows.Count);
            // A group the dictionary lacks is described by its own name.
            Assert.Equal("XTRA", importer.SourceTables["XTRA"].ExtendedProperties["TableDescription"]);

            // The exports' tables keep the rows and the units and types of the columns.
            DataTable exported = importer.DestinationTables["LOCA"];
            Assert.Equal(2, exported.Rows.Count);
            // Column types carry over into DestinationTables, not only the rows.
            Assert.Equal("2DP", exported.Columns["LOCA_FDEP"].ExtendedProperties["Type"]);
        }

        [Fact]
        public void Ags31FileJoinsSplitHeadingsAndContinuedValues()
        {
            List<Error> messages;
            IFileImporter importer = Import(ImportType.AGS3, "ags_3.ags", out messages);

            Assert.True(importer.IsValid);
            Assert.Equal("P300", importer.ProjectID);
            DataTable hole = importer.SourceTables["HOLE"];
            // The headings must come out as exactly these four columns in this order.
            Assert.Equal(new[] { "HOLE_ID", "HOLE_TYPE", "HOLE_NATE", "HOLE_FDEP" }, hole.Columns.Cast<DataColumn>().Select(x => x.ColumnName));
            Assert.Equal(2, hole.Rows.Count);
            Assert.Equal("Exploratory Hole Information", hole.ExtendedProperties["TableDescription"]);
            Assert.Equal("m", hole.Columns["HOLE_NATE"].ExtendedProperties["Unit"]);
            Assert.Equal("X", hole.Columns["HOLE_NATE"].ExtendedProperties["Type"]);

            DataTable geol = importer.SourceTables["GEOL"];
            Assert.Equal(2, geol.Rows.Count);
            // The whole description is expected in a single cell of the first row.
            Assert.Equal("Firm brown sandy CLAY with gravel", geol.Rows[0]["GEOL_DESC"]);
            Assert.Equal("m", geol.Columns["GEOL_TOP"].ExtendedProperties["Unit"]);
        }

        [Fact]
        public void BrokenFilesAreInvalidWithAnErrorNamingTheLine()
        {
            List<Error> messages;
            Assert.False(Import(ImportType.AGS4, "ags_4_broken.ags", out messages).IsValid);
            Assert.Contains(messages, x => x.Type == ErrorType.Error && x.Message.Contains("'ags_4_broken.ags' line 5:"));

            // A file of the other version is invalid from its first line.
            Assert.False(Import(ImportType.AGS4, "ags_3.ags", out messages).IsValid);
            // The message for a file of the wrong version must mention both AGS3 and AGS4.
            Assert.Contains(messages, x => x.Type == ErrorType.Error && x.Message.Contains("'ags_3.ags' line 1:") && x.Message.Contains("AGS3 or AGS4"));
            Assert.False(Import(ImportType.AGS3, "ags_4.ags", out messages).IsValid);
            Assert.Contains(messages, x => x.Type == ErrorType.Error && x.Message.Contains("'ags_4.ags' line 1:"));

            // For a missing file only an Error is required; no line number is checked.
            Assert.False(Import(ImportType.AGS4, "missing.ags", out messages).IsValid);
            Assert.Contains(messages, x => x.Type == ErrorType.Error);
        }

        [Fact]
        public void MergeKeepsSharedRowsOnceAndAsksAboutAnotherProject()
        {
            var questions = new List<string>();
            bool answer = true;
            // The lambda captures answer, so setting it to false later changes every following
            // reply.
            FileImporter.ContinueProcessingEventHandler ask = (title, message) => { questions.Add(message); return answer; };
            FileImporter.ContinueProcessing += ask;
            try
            {
                AGS4 merged = null;
                string[] files = { Data("ags_4.ags"), Data("ags_4_merge.ags") };
                // With yes, a single question is asked, the first file's ProjectID P100 is kept,
                // and BH1 and BH2 appear once with BH3 added.
                Assert.True(AGS4.Merge(files, out merged));
                Assert.Single(questions);
                Assert.Equal("P100", merged.ProjectID);
                DataTable loca = merged.SourceTables["LOCA"];
                Assert.Equal(new[] { "BH1", "BH2", "BH3" }, loca.Rows.Cast<DataRow>().Select(x => x["LOCA_ID"]));
                // The value is compared as text, so it keeps its two decimals rather than becoming
                // a number.
                Assert.Equal("523190.00", loca.Rows[1]["LOCA_NATE"]);
                Assert.Equal("m", loca.Columns["LOCA_GL"].ExtendedProperties["Unit"]);
                Assert.Equal(new[] { "Made ground", "Stiff grey CLAY", "Sand", "Clay" }, merged.SourceTables["GEOL"].Rows.Cast<DataRow>().Select(x => x["GEOL_DESC"]));
                // ISPT can come only from the second file, since it vanishes when that file is
                // skipped below.
                Assert.Equal(1, merged.SourceTables["ISPT"].Rows.Count);
                Assert.Equal(3, merged.DestinationTables["LOCA"].Rows.Count);

                // No: the file of the other project is skipped.
                answer = false;
                // Merge still returns true when a file is skipped; the question count rises to 2
                // and LOCA drops back to 2 rows.
                Assert.True(AGS4.Merge(files, out merged));
                Assert.Equal(2, questions.Count);
                Assert.Equal(2, merged.SourceTables["LOCA"].Rows.Count);
                Assert.False(merged.SourceTables.ContainsKey("ISPT"));
            }
            finally
            {
                // The handler must leave the static event even when an assertion fails.
                FileImporter.ContinueProcessing -= ask;
            }

            // failed starts non-null, so Assert.Null proves Merge sets the out value to null when
            // a file is missing.
            AGS4 failed = new AGS4();
            List<Error> messages = Listen(() => Assert.False(AGS4.Merge(new[] { Data("ags_4.ags"), Data("missing.ags") }, out failed)));
            Assert.Null(failed);
            Assert.Contains(messages, x => x.Type == ErrorType.Error && x.Message.Contains("missing.ags"));
        }

        [Fact]
        public void SavedAndOpenedProjectKeepsTheTablesAndExportsThem()
        {
            List<Error> messages;
            IFileImporter importer = Import(ImportType.AGS4, "ags_4.ags", out messages);

            // As ImportTool's Project saves the importer and opens it again.
            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            // The round trip needs the importer and its DataTables, with their ExtendedProperties,
            // to be serializable.
            formatter.Serialize(stream, importer);
            stream.Position = 0;
            var saved = (IFileImporter)formatter.Deserialize(stream);
            // A fresh importer of the saved Type gets only ProjectID and SourceTables from the
            // saved one, as the comment above describes.
            IFileImporter opened = FileImporter.GetFileImporter(saved.Type);
            opened.ProjectID = saved.ProjectID;
            opened.SourceTables = saved.SourceTables;

            Assert.Equal("P100", opened.ProjectID);
            DataTable loca = opened.SourceTables["LOCA"];
            Assert.Equal(2, loca.Rows.Count);
            Assert.Equal("Location Details", loca.ExtendedProperties["TableDescription"].ToString());
            Assert.Equal("m", loca.Columns["LOCA_NATE"].ExtendedProperties["Unit"].ToString());
            Assert.True(bool.Parse(loca.Columns["LOCA_NATE"].ExtendedProperties["Export"].ToString()));

            string folder = Path.Combine(Path.GetTempPath(), "ags_importer_" + Guid.NewGuid().ToString("N"));
            try
            {
                // The folder does not exist yet, so Export must create it and write the file
                // there.
                Assert.True(opened.Export(ExportType.AGS4, Path.Combine(folder, "opened.ags")));
                Assert.Contains("\"BH2\"", System.IO.File.ReadAllText(Path.Combine(folder, "opened.ags")));

                // An export error reaches the importer's listeners as an Error.
                System.IO.File.WriteAllText(Path.Combine(folder, "file"), "");
                // A plain file named "file" sits where a directory is needed, so writing below it
                // fails; Export must return false and report an Error instead of throwing.
                messages = Listen(() => Assert.False(opened.Export(ExportType.AGS4, Path.Combine(folder, "file", "sub", "x.ags"))));
                Assert.Contains(messages, x => x.Type == ErrorType.Error);
            }
            finally
            {
                // The recursive delete removes the exported file and the blocking file with the
                // folder.
                Directory.Delete(folder, true);
            }

            opened.Dispose();
            // After Dispose, SourceTables is empty rather than null.
            Assert.Empty(opened.SourceTables);
        }
    }
}
