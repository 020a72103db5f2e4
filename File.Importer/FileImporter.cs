/*
 * Static entry point that creates the importer for an ImportType and relays importer messages and
 * continue-or-stop questions to subscribed handlers.
 */
using System;
using File.Core;
using File.Importer.Import;

namespace File.Importer
{
    public static class FileImporter
    {
        public delegate void FileImportMessageEventHandler(Error error);
        public delegate bool ContinueProcessingEventHandler(string title, string message);
        public static event FileImportMessageEventHandler FileImportMessage;
        public static event ContinueProcessingEventHandler ContinueProcessing;

        public static void OnFileImportMessage(Error message)
        {
            if (FileImporter.FileImportMessage != null) FileImporter.FileImportMessage(message);
        }

        /// <summary>
        /// With no handler attached, this returns true, so processing goes on without asking.
        /// </summary>
        public static bool OnContinueProcessing(string title, string message)
        {
            if (FileImporter.ContinueProcessing != null) return FileImporter.ContinueProcessing(title, message);
            return true;
        }

        /// <summary>
        /// Only AGS3 and AGS4 are handled; GEODE and any other value throw "Not implemented".
        /// </summary>
        public static IFileImporter GetFileImporter(ImportType type)
        {
            switch (type)
            {
                case ImportType.AGS3:
                    return new AGS3();
                case ImportType.AGS4:
                    return new AGS4();
                default:
                    throw new Exception("Not implemented");
            }
        }

        /// <summary>
        /// Same mapping as the overload above, but the file path is passed to the importer's
        /// constructor.
        /// </summary>
        public static IFileImporter GetFileImporter(ImportType type, string filePath)
        {
            switch (type)
            {
                case ImportType.AGS3:
                    return new AGS3(filePath);
                case ImportType.AGS4:
                    return new AGS4(filePath);
                default:
                    throw new Exception("Not implemented");
            }
        }
    }
}
