/*
 * Edits the proxy the updater goes through. The constructor fills the fields from
 * AutoUpdater.ProxySettings, and OK builds a CustomWebProxy from them and stores it back there. OK
 * stays disabled while the address is blank.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Drametix.Properties;

namespace Drametix
{
    /// <summary>
    ///     Asks for the proxy the updater goes through: OK sets AutoUpdater.ProxySettings.
    /// </summary>
    public partial class ProxyForm : XtraForm
    {
        /// <summary>
        ///     Creates the dialog, filled in from the current AutoUpdater.ProxySettings.
        /// </summary>
        public ProxyForm()
        {
            InitializeComponent();

            if (AutoUpdater.ProxySettings != null)
            {
                addressTextBox.Text = AutoUpdater.ProxySettings.Url;
                // The stored port is clamped to the control's range, because a NumericUpDown
                // throws when Value is set outside Minimum..Maximum; a stored port above Maximum
                // shows as Maximum.
                portNumericUpDown.Value = Math.Max(portNumericUpDown.Minimum, Math.Min(portNumericUpDown.Maximum, AutoUpdater.ProxySettings.Port));
                usernameTextBox.Text = AutoUpdater.ProxySettings.Username;
                passwordTextBox.Text = AutoUpdater.ProxySettings.Password;
            }
            okButton.Enabled = addressTextBox.Text.Trim().Length > 0;
        }

        private void addressTextBox_TextChanged(object sender, EventArgs e)
        {
            okButton.Enabled = addressTextBox.Text.Trim().Length > 0;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            try
            {
                var proxy = new CustomWebProxy(addressTextBox.Text.Trim(), (int)portNumericUpDown.Value);
                // The third argument is true only when a username was typed.
                proxy.SetProxyCredential(usernameTextBox.Text, passwordTextBox.Text, usernameTextBox.Text.Length > 0);
                AutoUpdater.ProxySettings = proxy;
                DialogResult = DialogResult.OK;
            }
            catch (UriFormatException ex)
            {
                // A bad address leaves AutoUpdater.ProxySettings and DialogResult unchanged.
                XtraMessageBox.Show(ex.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
