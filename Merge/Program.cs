/*
 * Merges several AGS files given on the command line into one output file. Main reads the /out:
 * and /files: values from the joined arguments and validates them. It then sends importer and
 * exporter messages to the log4net logger, fixes the culture, calls AGS4.Merge and, on success,
 * exports the merged tables to the output path. Exceptions are logged, not rethrown.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Drametix.Common;
using File.Exporter;
using File.Importer;
using File.Importer.Import;

namespace Merge
{
    class Program
    {
        /// <summary>
        /// Set only in Main once log4net is configured, so Log and every Logger call depend on that
        /// having happened first.
        /// </summary>
        private static log4net.ILog logger;

        public static log4net.ILog Logger
        {
            get { return Program.logger; }
            set { Program.logger = value; }
        }

        static void Main(string[] args)
        {
            // Help goes to the console because the logger is not configured yet on this path.
            if (args.Length == 1 && args[0] == "?")
            {
                Console.WriteLine("Available parameters:");
                Console.WriteLine("/out:\t output file path. Example: \"C:\\folder\\subfolder\\filename.ags\"");
                Console.WriteLine("/files:\t files to merge. Exmaple: \"file1.ags\" \"file2.ags\"");
            }
            else
            {
                try
                {
                    log4net.Config.XmlConfigurator.Configure();
                    logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

                    Logger.Info("Start");

                    // Arguments are re-joined so the patterns can scan one string; each captured
                    // value runs up to the next '/' character, e.g. "/out: C:\a\b.ags /files:
                    // x.ags y.ags" yields "C:\a\b.ags".
                    string argsJoined = String.Join(" ", args);
                    Logger.InfoFormat("Start arguments: {0}", argsJoined);
                    string outFile = null;
                    string[] files = null;
                    if (Regex.IsMatch(argsJoined, @"\/out\:\s*([^\/]*)"))
                    {
                        outFile = Regex.Match(argsJoined, @"\/out\:\s*([^\/]*)").Groups[1].Value.Trim();
                        outFile = Drametix.Common.File.ResolveRelativePath(outFile);
                    }
                    if (Regex.IsMatch(argsJoined, @"\/files\:\s*([^\/]*)"))
                    {
                        string fileString = Regex.Match(argsJoined, @"\/files\:\s*([^\/]*)").Groups[1].Value;
                        // Splitting on runs of spaces turns "x.ags  y.ags" into two names, so a
                        // file name containing a space is split as well.
                        files = Regex.Split(fileString.Trim(), @" +");
                    }
                       

                    // Each failed check logs and returns from inside the try block, so "Finished"
                    // is not logged for these cases.
                    if (outFile == null)
                    {
                        Logger.Error("Output path is not defined!");
                        return;
                    }

                    if (files == null)
                    {
                        Logger.Error("No files specified.");
                        Logger.Info("Please type '?' for help.");
                        return;
                    }

                    if (files.Length < 2)
                    {
                        Logger.Error("At least two files are needed for merging");
                        return;
                    }



                    // Subscribed before Merge and export so their messages reach the log through
                    // Log.
                    FileImporter.FileImportMessage += new FileImporter.FileImportMessageEventHandler(Log);
                    Export.FileExportMessage += new Export.FileExportMessageEventHandler(Log);

                    // setting global culture environment for all threads (avoid dec point)
                    // Both the shared application setting and this thread get the fixed en-GB
                    // culture, so numbers are parsed and written with a dot as the decimal
                    // separator whatever the machine's regional settings are.
                    Thread.CurrentThread.CurrentCulture = File.Core.Application.CurrentCulture = CultureInfo.GetCultureInfo("en-GB");
                    // setting global UI culture environment for all threads (needed for error messages)
                    Thread.CurrentThread.CurrentUICulture = File.Core.Application.CurrentUICulture = CultureInfo.GetCultureInfo("en-GB");

                    AGS4 importer = new AGS4();
                    Logger.Info("Starting with merge ...");
                    Logger.InfoFormat("Output path is: {0}", outFile);
                    Logger.InfoFormat("Files to merge: {0}", string.Join<string>(",",files));
                    // The merged result comes back through the out parameter; when Merge returns
                    // false nothing is written.
                    if (AGS4.Merge(files, out importer))
                    {
                        // Creates the output folder if it is missing, so the export has somewhere
                        // to write.
                        if (!Directory.Exists(Path.GetDirectoryName(outFile)))
                            Directory.CreateDirectory(Path.GetDirectoryName(outFile));

                        Logger.InfoFormat("Exporting to file {0}",outFile);
                        // The output path is split into folder and name without extension, e.g.
                        // "C:\data\merged.ags" gives "C:\data" and "merged".
                        Export.ExportToAGS(importer.SourceTables.Values.OfType<DataTable>().ToList(), Path.GetDirectoryName(outFile), Path.GetFileNameWithoutExtension(outFile));
                    }
                }
                catch (Exception ex)
                {
                    // Both message and stack trace are logged, and "Finished" still follows.
                    Logger.Error(ex.Message);
                    Logger.Error(ex.StackTrace);
                }
                Logger.Info("Finished");
            }
        }

        /// <summary>
        /// Event handler for both importer and exporter; every message is logged at Info level
        /// whatever it reports.
        /// </summary>
        private static void Log(File.Core.Error error)
        {
            Logger.Info(error.Message);
        }
    }
}
