/*
 * Saves an ImportTool project holding an imported AGS4 file and loads it into a new project,
 * checking its title, type, project id and tables. It then saves a project whose importer is a
 * subclass and checks that loading leaves the project without an importer and marked new. Being in
 * the Windows collection, it does not run in parallel with other tests of that collection.
 */
using System;
using System.IO;
using System.Linq;
using File.Importer.Import;
using Xunit;

namespace Tests.ImportTool
{
    [Collection("Windows")]
    public class ProjectTests
    {
        [Fact]
        public void SaveThenLoadGivesBackTheImportedData()
        {
            var importer = new AGS4(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "export_a.ags"));
            importer.Validate();
            Assert.True(importer.IsValid);
            importer.Process();
            var project = new global::ImportTool.Project { FileImporter = importer };
            // The loaded title comes from the file name, so site.itp gives "site".
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "site.itp");
            Directory.CreateDirectory(Path.GetDirectoryName(file));

            project.Save(file);
            Assert.Equal(file, project.ProjectFilePath);
            var loaded = new global::ImportTool.Project();
            loaded.Load(file);

            Assert.Equal("site", loaded.Title);
            Assert.False(loaded.IsNew);
            Assert.Equal(File.Importer.ImportType.AGS4, loaded.FileImporter.Type);
            Assert.Equal(importer.ProjectID, loaded.FileImporter.ProjectID);
            Assert.Equal(importer.SourceTables.Keys.OrderBy(k => k), loaded.FileImporter.SourceTables.Keys.OrderBy(k => k));
            Assert.Equal(2, loaded.FileImporter.SourceTables["LOCA"].Rows.Count);
            Assert.Equal("BH2", loaded.FileImporter.SourceTables["LOCA"].Rows[1]["LOCA_ID"]);

            // A file that holds a type of no project is not read; its error box is closed here.
            project.FileImporter = new ForeignImporter();
            project.Save(file);
            var refused = new global::ImportTool.Project();
            // Loading shows an error box that would block the test. Every half second this timer
            // asks each open form to close on its own thread through BeginInvoke.
            var closer = new System.Threading.Timer(_ => { foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray()) form.BeginInvoke((Action)form.Close); }, null, 500, 500);
            refused.Load(file);
            // Disposed as soon as Load returns so it cannot close forms of later tests.
            closer.Dispose();
            Assert.Null(refused.FileImporter);
            Assert.True(refused.IsNew);
        }

        /// <summary>
        /// Marked serializable so Save can write it; being a type other than AGS4, it is the one
        /// Load refuses.
        /// </summary>
        [Serializable]
        private class ForeignImporter : AGS4
        {
        }
    }
}
