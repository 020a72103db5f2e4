/*
 * Checks that Error.Export writes a tab-separated report into an existing folder and returns its
 * path. Filtered at Warning, the report leaves out the progress entry. For a folder that does not
 * exist, it returns null.
 */
using System.Collections.Generic;
using System.IO;
using File.Core;
using Xunit;

namespace Tests.FileCore
{
    public class ErrorTests
    {
        [Fact]
        public void ExportWritesReportIntoFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            var errors = new List<Error> { new Error(ErrorType.Progress, "Import", "Reading file"), new Error(ErrorType.Error, "Import", "Line 3 broken", "details") };

            string path = Error.Export(errors, folder, ErrorType.Warning);

            Assert.NotNull(path);
            string text = System.IO.File.ReadAllText(path);
            // A line holds type, title, message and details, separated by tabs.
            Assert.Contains("Error\tImport\tLine 3 broken\tdetails", text);
            Assert.DoesNotContain("Reading file", text);
            Assert.Null(Error.Export(errors, Path.Combine(folder, "missing"), ErrorType.Informational));
        }
    }
}
