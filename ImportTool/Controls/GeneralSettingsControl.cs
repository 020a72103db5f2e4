namespace ImportTool.Controls
{
    /// <summary>
    /// The general settings page: whether the wizard opens at start-up.
    /// </summary>
    public class GeneralSettingsControl : baseSettingsControl
    {
        private DevExpress.XtraEditors.CheckEdit wizardAtStartUpCheckEdit;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralSettingsControl"/> class.
        /// </summary>
        public GeneralSettingsControl()
        {
            wizardAtStartUpCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            wizardAtStartUpCheckEdit.Location = new System.Drawing.Point(20, 15);
            wizardAtStartUpCheckEdit.Name = "wizardAtStartUpCheckEdit";
            wizardAtStartUpCheckEdit.Properties.Caption = "Show the wizard at start-up";
            wizardAtStartUpCheckEdit.Size = new System.Drawing.Size(250, 19);
            Controls.Add(wizardAtStartUpCheckEdit);
            Size = new System.Drawing.Size(340, 150);

            LoadSettings += delegate() { wizardAtStartUpCheckEdit.Checked = File.Core.Application.WizardAtStartUp; };
            SaveSettings += delegate() { File.Core.Application.WizardAtStartUp = wizardAtStartUpCheckEdit.Checked; };

            OnLoadSettings();
        }
    }
}
