using System;
using System.Windows.Forms;
using Drametix.Windows.Forms;
using Drametix.Logger; 
using System.IO;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using Nini.Config;
using File.Core;
using Application = File.Core.Application;

namespace ImportTool {
  internal static class Program {

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
      Application.Path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

      // Note: Do not place other initialization code here: it will be executed before the splash form was displayed.
      // It is better to handle all initialization in the Splash form since the UI thread will be responsive.

      // Initialize logging
      Log.EnsureInitialized(string.Format("{0}\\{1}_log4net.config",
                                          Path.GetDirectoryName(typeof(Program).Assembly.Location),
                                          Path.GetFileNameWithoutExtension(typeof(Program).Assembly.Location)));

      // Initialize for exception handling
      System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
      // Registered before settings load so a failure there is also reported.
      System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

      // Init Settings in (.ini)
      try {
        // The per-user ini is loaded after this one so its values can override it; the boolean
        // differs between the two calls.
        Settings.LoadSettings(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), Path.GetFileNameWithoutExtension(typeof(Program).Assembly.Location) + ".ini"), true);
        // Also try to read local ini file
        string localFilePath = string.Format("{0}\\ImportTool.ini", Application.LocalSettingsPath);
        if (System.IO.File.Exists(localFilePath))
          Settings.LoadSettings(localFilePath, false);
      } catch (Exception e) {
        // A failed load is only logged, and startup continues with whatever settings were read
        // before the failure.
        Log.Fatal("Error reading configuration file");
        Log.Fatal(e.Message);
        Log.Fatal(e.StackTrace);
      }

      // Explicit set the same language as from the wizard, this way we can use apostroph as decimal seperator and convert them to the custom culture
      System.Threading.Thread.CurrentThread.CurrentCulture = Application.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(Application.Language);
      System.Threading.Thread.CurrentThread.CurrentUICulture = Application.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Application.Language);

      // Show splash screen
      System.Windows.Forms.Application.EnableVisualStyles();
      // Must run before any window is created, so it precedes the splash form.
      System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
      SplashFormController.Show(new ImportTool.Forms.SplashForm(), false);

      // Initialize deveexpress skin
      BonusSkins.Register();
      SkinManager.EnableFormSkins();
      SkinManager.EnableMdiFormSkins();
      // Only "Geode" picks a dedicated form; a missing key or any other value falls back to a
      // plain Form. This reads CustomConfig, so it runs after both ini files are loaded.
      switch (Settings.CustomConfig.Configs["General"].Get("ApplicationForm", "")) {
        case "Geode":
          System.Windows.Forms.Application.Run(new Geode());
          break;
        default:
          System.Windows.Forms.Application.Run(new Form());
          break;
      }
    }

    static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
      Log.Fatal(e.ExceptionObject.ToString());
      // ExceptionObject may not be an Exception, in which case the cast yields null and reading
      // Message throws.
      MessageBox.Show((e.ExceptionObject as Exception).Message, "Exception",
        MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
      Log.Fatal(e.Exception.Message);
      Log.Fatal(e.Exception.StackTrace);
      MessageBox.Show(e.Exception.Message, "Thread exception",
        MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
