using Drametix.Common;
using Drametix;
using System;
using System.Globalization;

namespace File.Core
{
	/// <summary>
	/// Defines the current instance and if it is standalone or an add-in
	/// </summary>
	public static class Application
	{
		#region Private Members

		/// <summary>
		/// Alternative thread culture to override system it internally 
		/// used in the application, used for conversion between integer, float, datetime,...
		/// </summary>
		private static CultureInfo currentCulture;

		/// <summary>
		/// Alternative thread interface / user culture that is internally 
		/// used in the application if not <c>null</c> for string
		/// Current culture is used if property = null.
		/// </summary>
		private static CultureInfo currentUICulture;

		/// <summary>
		/// The application path
		/// </summary>
		private static string path = "";

		/// <summary>
		/// Local Application Settings Path
		/// </summary>
		private static string localSettingsPath = string.Format("{0}\\GeODin Import Tool", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));

		/// <summary>
		/// A private instance of the title
		/// </summary>
		private static string title;

		/// <summary>
		/// A private instance of the description
		/// </summary>
		private static string description;

		/// <summary>
		/// A private instance of the language
		/// </summary>
		private static string language;

		/// <summary>
		/// A private instance of the mode
		/// </summary>
		private static ApplicationMode mode = ApplicationMode.Standalone;
		#endregion

		#region Public Properties
		/// <summary>
		/// If needed an alternative culture can be used for the application.
		/// In that case the threat culture will be overriden and internally 
		/// used on places where T = float, integer, datetime, ...  (e.g. in database converison !)
		/// </summary>
		public static CultureInfo CurrentCulture
		{
			get { 
				// Returns the thread culture at read time while no override is set, so a later
				// change to the thread culture is still seen.
				if (currentCulture == null)
					return CultureInfo.CurrentCulture;
				return currentCulture; 
			}
			// Setting null clears the override and falls back to the thread culture again.
			set { currentCulture = value; }
		}

		/// <summary>
		/// If needed an alternative interface culture can be used for the application.
		/// In that case the threat culture wil be overridden and will be used internally to 
		/// convery value of T = string
		/// NOTE : if null used System threat Culture !
		/// </summary>
		public static CultureInfo CurrentUICulture
		{
			// Same fallback rule as CurrentCulture, but for the thread UI culture used with string
			// values.
			get {
				if (currentUICulture == null)
					return CultureInfo.CurrentUICulture;

				return currentUICulture; 
			}
			// Assigning null restores the thread UI culture as the source.
			set { currentUICulture = value; }
		}
		/// <summary>
		/// Gets or sets the application path
		/// </summary>
		/// <value>The application path.</value>
		public static string Path
		{
			// Starts as an empty string, not null, until a caller sets it.
			get { return Application.path; }
			set { Application.path = value; }
		}

		/// <summary>
		/// Local Application Settings Path
		/// </summary>
		public static string LocalSettingsPath
		{
			// The default is the "GeODin Import Tool" folder under the user's local application
			// data folder, built once when the class is first used.
			get { return Application.localSettingsPath; }
			set { Application.localSettingsPath = value; }
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public static string Title
		{
			// Stays null until set; nothing here gives a default.
			get { return Application.title; }
			set { Application.title = value; }
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public static string Description
		{
			get { return Application.description; }
			set { Application.description = value; }
		}

		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		/// <value>The language.</value>
		public static string Language
		{
			// Held only as a string; setting it does not change CurrentCulture or
			// CurrentUICulture.
			get { return Application.language; }
			set { Application.language = value; }
		}

		/// <summary>
		/// Gets or sets the application.
		/// </summary>
		/// <value>The application.</value>
		public static ApplicationMode Mode
		{
			// Defaults to Standalone.
			get { return Application.mode; }
			set { Application.mode = value; }
		}

		/// <summary>
		/// Gets or sets the skin.
		/// </summary>
		/// <value>The skin.</value>
		public static string Skin { get; set; } = "Caramel";

		/// <summary>
		/// Gets or sets the icon.
		/// </summary>
		/// <value>The application icon.</value>
		public static string Icon { get; set; } = "drametix.ico";



		/// <summary>
		/// Gets or sets a value indicating whether [start up wizard].
		/// </summary>
		/// <value><c>true</c> if [start up wizard]; otherwise, <c>false</c>.</value>
		public static bool WizardAtStartUp { get; set; }

		/// <summary>
		/// Gets or sets the indicator of the proxy settings.
		/// </summary>
		/// <value>The indicator of the proxy settings.</value>
		public static CustomWebProxy ProxySettings { get; set; } = new CustomWebProxy();

		/// <summary>
		/// Gets or sets the update settings.
		/// </summary>
		/// <value>The update settings.</value>
		public static Update UpdateSettings { get; set; }
		#endregion
	}

	/// <summary>
	/// Defines the application mode
	/// </summary>
	public enum ApplicationMode
	{
		/// <summary>
		/// Standalone
		/// </summary>
		Standalone,
		/// <summary>
		/// Plugin
		/// </summary>
		Plugin
	}

	/// <summary>
	/// Defines the message type of the received error
	/// </summary>
	public enum ErrorType
	{
		/// <summary>
		/// Informational
		/// </summary>
		Informational = 0,
		/// <summary>
		/// Progress
		/// </summary>
		Progress = 1,
		/// <summary>
		/// Warning
		/// </summary>
		Warning = 2,
		/// <summary>
		/// Error
		/// </summary>
		Error = 3,
		/// <summary>
		/// Exception
		/// </summary>
		Exception = 100
	}
}
