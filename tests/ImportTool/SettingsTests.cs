/*
 * Checks that the import tool's options survive loading, saving and resetting. It loads an ini
 * into the static Application options and checks them, then changes some of those options. It
 * saves them to a new temp folder, reads that folder's ImportTool.ini back, and finally returns to
 * the defaults. Every step reads the static state the step before left, so the order of the calls
 * matters.
 */
using System;
using System.IO;
using Xunit;
using Application = File.Core.Application;

namespace Tests.ImportTool
{
    public class SettingsTests
    {
        [Fact]
        public void LoadSaveAndDefaultKeepTheOptions()
        {
            global::ImportTool.Settings.LoadSettings(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ImportTool", "Settings.ini"), true);

            Assert.Equal("Test Tool", Application.Title);
            Assert.Equal("de-DE", Application.Language);
            Assert.Equal(File.Core.ApplicationMode.Plugin, Application.Mode);
            Assert.True(Application.WizardAtStartUp);
            Assert.Equal("proxy.example", Application.ProxySettings.Url);
            Assert.Equal(8080, Application.ProxySettings.Port);
            Assert.True(Application.ProxySettings.UseCredential);
            Assert.Equal("secret", Application.ProxySettings.Password);
            Assert.Equal("http://updates.example/appcast.xml", Application.UpdateSettings.Url);

            // What the options dialog changes is saved into the per-user ini and read back from it.
            Application.WizardAtStartUp = false;
            Application.UpdateSettings.UpdateAtStartUp = true;
            Application.ProxySettings.UseProxy = true;
            Application.ProxySettings.Url = "other.example";
            Application.ProxySettings.Port = 3128;
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            global::ImportTool.Settings.SaveSettings(folder);
            // DefaultConfig still holds true after the save, although the option was set to false,
            // so the save leaves the default configuration as loaded.
            Assert.Equal("true", global::ImportTool.Settings.DefaultConfig.Configs["General"].Get("WizardAtStartUp", ""));
            // With false this file is read as the per-user ini, and it must give back each value
            // changed before the save.
            global::ImportTool.Settings.LoadSettings(Path.Combine(folder, "ImportTool.ini"), false);

            Assert.False(Application.WizardAtStartUp);
            Assert.True(Application.UpdateSettings.UpdateAtStartUp);
            Assert.True(Application.ProxySettings.UseProxy);
            Assert.Equal("other.example", Application.ProxySettings.Url);
            Assert.Equal(3128, Application.ProxySettings.Port);
            Assert.Equal("Test Tool", Application.Title);
            // The test never sets ApplicationForm, yet the per-user configuration read back holds
            // it under General.
            Assert.Equal("Geode", global::ImportTool.Settings.CustomConfig.Configs["General"].Get("ApplicationForm", ""));

            // "Set to default" goes back to the shipped values.
            global::ImportTool.Settings.LoadDefaultSettings();
            // These match the first load: WizardAtStartUp true and port 8080 come back, and
            // UseProxy returns to false after being set true.
            Assert.True(Application.WizardAtStartUp);
            Assert.False(Application.ProxySettings.UseProxy);
            Assert.Equal(8080, Application.ProxySettings.Port);
        }
    }
}
