using System;
using System.IO;
using log4net;
using log4net.Config;

namespace Drametix.Logger
{
    /// <summary>
    /// The application log, written through log4net
    /// </summary>
    public static class Log
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(Log));
        private static bool initialized;

        /// <summary>
        /// Configures log4net from the given file once; without the file log4net keeps its default configuration.
        /// </summary>
        public static void EnsureInitialized(string configFilePath)
        {
            if (initialized)
                return;

            FileInfo configFile = new FileInfo(configFilePath);
            if (configFile.Exists)
                XmlConfigurator.ConfigureAndWatch(configFile);
            initialized = true;
        }

        public static void Info(string message)
        {
            logger.Info(message);
        }

        public static void Error(string message)
        {
            logger.Error(message);
        }

        public static void Error(System.Type type, string message, Exception exception)
        {
            LogManager.GetLogger(type).Error(message, exception);
        }

        public static void Fatal(string message)
        {
            logger.Fatal(message);
        }
    }
}
