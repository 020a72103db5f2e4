namespace ImportTool.Controls
{
    /// <summary>
    /// Loads the settings into the control.
    /// </summary>
    public delegate void LoadSettingsEventHandler();

    /// <summary>
    /// Applies the control's values to the settings.
    /// </summary>
    public delegate void SaveSettingsEventHandler();

    /// <summary>
    /// Checks the control's values; false keeps them from being saved.
    /// </summary>
    public delegate bool ValidateSettingsEventHandler();

    /// <summary>
    /// Base of the pages of the options dialog.
    /// </summary>
    public class baseSettingsControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised when the control should show the current settings.
        /// </summary>
        public event LoadSettingsEventHandler LoadSettings;

        /// <summary>
        /// Raised when the control should apply its values.
        /// </summary>
        public event SaveSettingsEventHandler SaveSettings;

        /// <summary>
        /// Raised when the control should check its values.
        /// </summary>
        public event ValidateSettingsEventHandler ValidateSettings;

        /// <summary>
        /// Raises LoadSettings.
        /// </summary>
        public void OnLoadSettings()
        {
            if (LoadSettings != null)
                LoadSettings();
        }

        /// <summary>
        /// Raises SaveSettings.
        /// </summary>
        public void OnSaveSettings()
        {
            if (SaveSettings != null)
                SaveSettings();
        }

        /// <summary>
        /// Raises ValidateSettings.
        /// </summary>
        /// <returns>true when no handler objects to the values.</returns>
        public bool OnValidateSettings()
        {
            if (ValidateSettings == null)
                return true;

            bool valid = true;
            // Every handler runs, so each one can mark its own invalid fields.
            foreach (ValidateSettingsEventHandler handler in ValidateSettings.GetInvocationList())
                valid &= handler();

            return valid;
        }
    }
}
