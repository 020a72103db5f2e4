using System;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Drametix.Properties;

namespace Drametix
{
    /// <summary>
    ///     Tells that a newer version is available and asks whether to update: OK updates, Cancel does not.
    /// </summary>
    public partial class UpdateForm : XtraForm
    {
        /// <summary>
        ///     Shows the versions and the change log of the app-cast AutoUpdater read last.
        /// </summary>
        /// <param name="remindLater">True when the user may put the update off: the Cancel button reads "Later".</param>
        public UpdateForm(bool remindLater)
        {
            InitializeComponent();

            Text = String.IsNullOrEmpty(AutoUpdater.DialogTitle) ? Resources.updateTitle : AutoUpdater.DialogTitle;
            updateLabel.Text = String.Format("A new version of {0} is available.", AutoUpdater.ApplicationTitle);
            versionLabel.Text = String.Format("Installed version: {0}\nNew version: {1}", AutoUpdater.InstalledVersion, AutoUpdater.AvailableVersion);
            changeLogLinkLabel.Visible = !String.IsNullOrEmpty(AutoUpdater.ChangeLogURL);
            if (remindLater)
                cancelButton.Text = "Later";
        }

        private void changeLogLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(AutoUpdater.ChangeLogURL);
        }
    }
}
