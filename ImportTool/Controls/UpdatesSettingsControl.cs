/*
 * Options-dialog page with one check box for checking for updates at start-up: the LoadSettings
 * handler copies Application.UpdateSettings.UpdateAtStartUp into the box, and the SaveSettings
 * handler writes it back when the dialog calls OnSaveSettings.
 */
namespace ImportTool.Controls
{
    /// <summary>
    /// The update settings page: whether updates are checked at start-up.
    /// </summary>
    public class UpdatesSettingsControl : baseSettingsControl
    {
        private DevExpress.XtraEditors.CheckEdit updateAtStartUpCheckEdit;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatesSettingsControl"/> class.
        /// </summary>
        public UpdatesSettingsControl()
        {
            updateAtStartUpCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            updateAtStartUpCheckEdit.Location = new System.Drawing.Point(20, 15);
            updateAtStartUpCheckEdit.Name = "updateAtStartUpCheckEdit";
            updateAtStartUpCheckEdit.Properties.Caption = "Check for updates at start-up";
            updateAtStartUpCheckEdit.Size = new System.Drawing.Size(250, 19);
            Controls.Add(updateAtStartUpCheckEdit);
            Size = new System.Drawing.Size(340, 150);

            LoadSettings += delegate() { updateAtStartUpCheckEdit.Checked = File.Core.Application.UpdateSettings.UpdateAtStartUp; };
            SaveSettings += delegate() { File.Core.Application.UpdateSettings.UpdateAtStartUp = updateAtStartUpCheckEdit.Checked; };

            // Called only after both handlers are attached, so the box shows the stored value as
            // soon as the page is created.
            OnLoadSettings();
        }
    }
}
