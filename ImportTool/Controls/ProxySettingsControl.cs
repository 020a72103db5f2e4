using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace ImportTool.Controls
{

    /// <summary>
    /// A proxy settings control.
    /// </summary>
    public partial class ProxySettingsControl : baseSettingsControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySettingsControl"/> class.
        /// </summary>
        public ProxySettingsControl()
        {
            InitializeComponent();

            // set icon for invalid values
            this.proxyUrlTextEdit.ErrorIconAlignment = ErrorIconAlignment.MiddleRight;
            this.proxyUsernameTextEdit.ErrorIconAlignment = ErrorIconAlignment.MiddleRight;
            this.proxyPasswordTextEdit.ErrorIconAlignment = ErrorIconAlignment.MiddleRight;
            
            this.LoadSettings += new LoadSettingsEventHandler(ProxySettingsControl_LoadSettings);
            this.SaveSettings += new SaveSettingsEventHandler(ProxySettingsControl_SaveSettings);
            this.ValidateSettings += new ValidateSettingsEventHandler(ProxySettingsControl_ValidateSettings);

            // Runs at construction, so the editors show the shared settings even if the base class
            // never raises LoadSettings.
            ProxySettingsControl_LoadSettings();
        }

        /// <summary>
        /// Validates the settings.
        /// </summary>
        /// <returns></returns>
        private bool ProxySettingsControl_ValidateSettings()
        {
            bool bValid = true;
            // All three error texts are cleared first, so a message from an earlier run is gone
            // once its field passes or its checkbox is unchecked.
            proxyUrlTextEdit.ErrorText = proxyUsernameTextEdit.ErrorText = proxyPasswordTextEdit.ErrorText = proxyPortTextEdit.ErrorText = "";

            // The port is saved with the proxy on or off, so it must always be a valid port.
            int port;
            if (!int.TryParse(this.proxyPortTextEdit.Text.Trim(), out port) || port < 1 || port > 65535)
            {
                bValid = false;
                this.proxyPortTextEdit.ErrorText = "Enter a port from 1 to 65535";
            }

            // With the proxy off, every other entry passes, even empty ones.
            if (this.useProxyCheckEdit.Checked)
            {
                // if using proxy and entered url is null or empty then invalid
                if (this.proxyUrlTextEdit.EditValue == null ||
                    string.IsNullOrEmpty(this.proxyUrlTextEdit.EditValue.ToString()) )
                {
                    bValid = false;
                    this.proxyUrlTextEdit.ErrorText = "Invalid IP address";
                }

                // Username and password are checked only when both "Use Proxy" and "Use
                // credential" are checked.
                if (this.proxyUseCredentialCheckEdit.Checked)
                {
                    // SaveSettings trims the username, so a value of only spaces is empty too.
                    if (this.proxyUsernameTextEdit.EditValue == null ||
                        this.proxyUsernameTextEdit.EditValue.ToString().Trim() == "")
                    {
                        bValid = false;
                        this.proxyUsernameTextEdit.ErrorText = "Enter valid username or uncheck 'Use credential'";
                    }

                    if (this.proxyPasswordTextEdit.EditValue == null ||
                        this.proxyPasswordTextEdit.EditValue.ToString() == "")
                    {
                        bValid = false;
                        this.proxyPasswordTextEdit.ErrorText = "Enter valid password or uncheck 'Use credential'";
                    }
                }
            }
                                              
            return bValid;
        }

        /// <summary>
        /// Loads the settings.
        /// </summary>
        private void ProxySettingsControl_LoadSettings()
        {
            this.useProxyCheckEdit.Checked = File.Core.Application.ProxySettings.UseProxy;
            this.proxyUrlTextEdit.Text = File.Core.Application.ProxySettings.Url;
            this.proxyPortTextEdit.Text = File.Core.Application.ProxySettings.Port.ToString();
            this.proxyUseCredentialCheckEdit.Checked = File.Core.Application.ProxySettings.UseCredential;
            this.proxyUsernameTextEdit.Text = File.Core.Application.ProxySettings.Username;
            this.proxyPasswordTextEdit.Text = File.Core.Application.ProxySettings.Password;

            // make sure the enabled state of the proxy controls is correct
            useProxyCheckEdit_CheckedChanged(this, null);
        }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        private void ProxySettingsControl_SaveSettings()
        {
            File.Core.Application.ProxySettings.UseProxy = this.useProxyCheckEdit.Checked;
            // The saved values but the password are trimmed, while LoadSettings writes them back unchanged.
            File.Core.Application.ProxySettings.Url = this.proxyUrlTextEdit.Text.Trim();
            // ValidateSettings has checked the port. The designer sets a numeric "d" mask, with
            // "80" as both the start value and the null text.
            File.Core.Application.ProxySettings.Port = int.Parse(this.proxyPortTextEdit.Text.Trim());
            File.Core.Application.ProxySettings.UseCredential = this.proxyUseCredentialCheckEdit.Checked;
            File.Core.Application.ProxySettings.Username = this.proxyUsernameTextEdit.Text.Trim();
            File.Core.Application.ProxySettings.Password = this.proxyPasswordTextEdit.Text;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the proxyUseCredentialCheckEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void proxyUseCredentialCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.proxyUsernameTextEdit.Enabled = this.proxyPasswordTextEdit.Enabled = this.proxyUseCredentialCheckEdit.Checked;
        }

        /// <summary>
        /// Handles the InvalidValue event of the proxyUrlTextEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs"/> instance containing the event data.</param>
        private void proxyUrlTextEdit_InvalidValue(object sender, InvalidValueExceptionEventArgs e)
        {
            // The IP box's regex mask rejects anything but four dot-separated numbers from 0 to
            // 255. This handler sets the message shown for a rejected value, matching the one used
            // by validation.
            e.ErrorText = "Invalid IP address";
        }

        /// <summary>
        /// Handles the CheckedChanged event of the useProxyCheckEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void useProxyCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Every child except the "Use Proxy" box follows it, labels included; skipping that
            // box by name keeps it from disabling itself. Renaming it in the designer breaks this.
            foreach( Control c in this.Controls)
                if( c.Name == "useProxyCheckEdit") continue;
                else c.Enabled = useProxyCheckEdit.Checked;

            // The loop above also re-enables the username and password boxes, so when the proxy is
            // on their state is set again from "Use credential".
            if (useProxyCheckEdit.Checked)
                proxyUseCredentialCheckEdit_CheckedChanged(sender, e);
        }


    }
}
