/*
 * Checks that the compiled help file resolves beside the program and starts with ITSF, the
 * signature of a compiled HTML Help file.
 */
using Xunit;

namespace Tests.ImportTool
{
    public class HelpTests
    {
        [Fact]
        public void TheHelpButtonsFindACompiledHelpFileBesideTheProgram()
        {
            // The path that Form's Help buttons hand to Help.ShowHelp
            string path = global::Drametix.Common.File.ResolveRelativePath("Help\\GeODin Import Tool.chm");

            byte[] bytes = System.IO.File.ReadAllBytes(path);
            Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
        }
    }
}
