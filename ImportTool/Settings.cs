/*
 * Keeps two Nini INI configurations, a default one and a custom one, and copies their values onto
 * the static File.Core.Application properties. LoadSettings reads a file into the custom
 * configuration. When the flag is set, it also parses a separate default copy and remembers that
 * file's path. SetApplicationSettings then pushes the General, Proxy and Update sections onto the
 * application. SaveSettings does the reverse for some of the values: it copies them from the
 * application into the custom configuration, writes it as ImportTool.ini and applies it again.
 * LoadDefaultSettings needs an earlier LoadSettings call with isDefault true, because until then
 * the remembered default path is unset.
 */
using System;
using System.IO;
using File.Core;
using Nini.Config;
using Nini;
using System.Threading;
namespace ImportTool
{
    /// <summary>
    /// Settings
    /// </summary>
    public static class Settings
    {

        #region fields

        // default configurations
        private static IniConfigSource defaultConfig;

        // file of the default configurations
        private static string defaultFilePath;
        
        // Current custom settings 
        private static IniConfigSource customConfig;


        #endregion

        #region properties

        /// <summary>
        /// Get or sets the default config
        /// </summary>
        public static IniConfigSource DefaultConfig
        {
            get
            {
                return defaultConfig;
            }
            set
            {
                // Replacing the default configuration here leaves the remembered default path
                // unchanged, so LoadDefaultSettings still rereads the original file.
                defaultConfig = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom config
        /// </summary>
        public static IniConfigSource CustomConfig
        {
            get
            {
                return customConfig;
            }
            set
            {
                // An assigned configuration reaches the application only when RevertSettings or
                // SaveSettings applies it.
                customConfig = value;
            }
        }


        #endregion

        #region methods
        /// <summary>
        /// Loads the specified settings. 
        /// </summary>
        /// <param name="filePath"></param>
        public static void LoadSettings(string filePath,bool isDefault)
        {
            // The whole file is read into one string, so the custom and default sources each parse
            // their own independent copy of the same text.
            using (StreamReader sr = new StreamReader(filePath))
            {
                string text = sr.ReadToEnd();
                customConfig = new IniConfigSource(new StringReader(text));
                customConfig.ExpandKeyValues();
                if (isDefault)
                {
                    // A copy of its own, which SaveSettings does not change.
                    defaultConfig = new IniConfigSource(new StringReader(text));
                    defaultConfig.ExpandKeyValues();
                    defaultFilePath = filePath;
                }
                // The custom configuration is applied in both cases; after a default load it has
                // the same content as the defaults.
                SetApplicationSettings(customConfig);
            }
        }

        /// <summary>
        /// Revert the settings
        /// </summary>
        public static void RevertSettings()
        {
            // No file is read here; any application values changed since the last load or save are
            // overwritten with those held in the custom configuration.
            SetApplicationSettings(customConfig);
        }

        /// <summary>
        /// Load default settings
        /// </summary>
        public static void LoadDefaultSettings()
        {
            // Read again, so the custom settings that SaveSettings changes start as a copy of the defaults.
            LoadSettings(defaultFilePath, true);
        }

        /// <summary>
        /// Apply all the settings on a place where it supposed to be
        /// </summary>
        /// <param name="config"></param>
        private static void SetApplicationSettings(IniConfigSource config)
        {
            // "en-GB" applies only when the key is absent; a key present but empty falls back to
            // the current thread's culture name, for example "fr-FR".
            File.Core.Application.Language = config.Configs["General"].Get("ApplicationLanguage", "en-GB");
            // make sure the language is not empty
            if (File.Core.Application.Language == "")
                File.Core.Application.Language = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

            File.Core.Application.Title = config.Configs["General"].Get("ApplicationTitle", ImportTool.Properties.Resources.application_title);
            File.Core.Application.Description = config.Configs["General"].Get("ApplicationDescription", ImportTool.Properties.Resources.application_description);
            // The mode is stored as an integer and cast to the enum; a missing key gives
            // Standalone.
            File.Core.Application.Mode = (ApplicationMode)config.Configs["General"].GetInt("ApplicationMode", (int)ApplicationMode.Standalone);
            File.Core.Application.Skin = config.Configs["General"].Get("SkinName", "Caramel");
            File.Core.Application.Icon = config.Configs["General"].Get("ApplicationIco", "drametix.ico"); 
            File.Core.Application.WizardAtStartUp = config.Configs["General"].GetBoolean("WizardAtStartUp", false);

            //Proxy info
            File.Core.Application.ProxySettings = new Drametix.CustomWebProxy(config.Configs["Proxy"].Get("Url", ""), config.Configs["Proxy"].GetInt("Port", 80));
            // The proxy object is new on every apply, so these flags start from the configuration,
            // not from earlier in-memory changes.
            File.Core.Application.ProxySettings.UseProxy = config.Configs["Proxy"].GetBoolean("UseProxy", false);
            File.Core.Application.ProxySettings.UseCredential = config.Configs["Proxy"].GetBoolean("UseCredential", false);
            // The credential call comes after UseCredential is read, because it receives that
            // flag.
            File.Core.Application.ProxySettings.SetProxyCredential(config.Configs["Proxy"].Get("Username", ""), config.Configs["Proxy"].Get("Password", ""), File.Core.Application.ProxySettings.UseCredential);
            //Update
            File.Core.Application.UpdateSettings = new Drametix.Common.Update();
            // The key "UpdateAtStartup" matches the one SaveSettings writes, so a saved value is
            // read back.
            File.Core.Application.UpdateSettings.UpdateAtStartUp = config.Configs["Update"].GetBoolean("UpdateAtStartup", false);
            File.Core.Application.UpdateSettings.Url = config.Configs["Update"].Get("Url", "");
            File.Core.Application.UpdateSettings.Port = config.Configs["Update"].GetInt("Port", 80);
            File.Core.Application.UpdateSettings.SetCredential(config.Configs["Update"].Get("Username", ""), config.Configs["Update"].Get("Password", ""));
        }

        /// <summary>
        /// Saves the current settings
        /// </summary>
        /// <param name="filePath"></param>
        public static void SaveSettings(string filePath)
        {
            // Only these keys are copied back; language, title, skin, icon and the update URL,
            // port and credentials keep the values last loaded.
            CustomConfig.Configs["General"].Set("WizardAtStartUp", File.Core.Application.WizardAtStartUp);
            CustomConfig.Configs["Update"].Set("UpdateAtStartup", File.Core.Application.UpdateSettings.UpdateAtStartUp);
            CustomConfig.Configs["Proxy"].Set("UseProxy", File.Core.Application.ProxySettings.UseProxy);
            CustomConfig.Configs["Proxy"].Set("Url", File.Core.Application.ProxySettings.Url);
            CustomConfig.Configs["Proxy"].Set("Port", File.Core.Application.ProxySettings.Port);
            CustomConfig.Configs["Proxy"].Set("UseCredential", File.Core.Application.ProxySettings.UseCredential);
            CustomConfig.Configs["Proxy"].Set("Username", File.Core.Application.ProxySettings.Username);
            CustomConfig.Configs["Proxy"].Set("Password", File.Core.Application.ProxySettings.Password);

            // filePath is a folder, so "C:\Data" becomes "C:\Data\ImportTool.ini".
            String savePath = String.Format("{0}\\ImportTool.ini", filePath);
            // The folder is created first so that Save can write the file when the folder does not
            // exist yet.
            if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                Directory.CreateDirectory(Path.GetDirectoryName(savePath));

            CustomConfig.Save(savePath);
            // Applying again rebuilds the proxy and update objects from the values just saved.
            SetApplicationSettings(CustomConfig);
        }
      #endregion
    }
}
