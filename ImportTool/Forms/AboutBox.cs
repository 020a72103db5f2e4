/*
 * Builds, in code, a fixed-size dialog showing the application title, this assembly's version and
 * the description, closed by a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ImportTool.Forms
{
    /// <summary>
    /// Shows the application's title, description and version.
    /// </summary>
    public class AboutBox : baseForm
    {
        public AboutBox()
        {
            LabelControl titleLabel = new LabelControl();
            titleLabel.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
            titleLabel.Location = new Point(20, 20);
            titleLabel.Text = File.Core.Application.Title;

            LabelControl versionLabel = new LabelControl();
            versionLabel.Location = new Point(20, 50);
            // The version is read at run time from the assembly holding this form.
            versionLabel.Text = string.Format("Version {0}", typeof(AboutBox).Assembly.GetName().Version);

            LabelControl descriptionLabel = new LabelControl();
            // With auto-size off, the label keeps the fixed 320 by 48 area set below instead of
            // sizing itself to its text.
            descriptionLabel.AutoSize = false;
            descriptionLabel.Location = new Point(20, 75);
            descriptionLabel.Size = new Size(320, 48);
            descriptionLabel.Text = File.Core.Application.Description;

            SimpleButton okButton = new SimpleButton();
            // When the box is shown modally, a click closes it with OK without any click handler.
            okButton.DialogResult = DialogResult.OK;
            okButton.Image = ImportTool.Properties.Resources.ok;
            okButton.Location = new Point(255, 130);
            okButton.Size = new Size(85, 30);
            okButton.Text = "OK";

            ClientSize = new Size(360, 175);
            Controls.Add(titleLabel);
            Controls.Add(versionLabel);
            Controls.Add(descriptionLabel);
            Controls.Add(okButton);
            AcceptButton = okButton;
            // The same button is the cancel button too, so Escape also closes the box, with OK as
            // its result.
            CancelButton = okButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = string.Format("About {0}", File.Core.Application.Title);
        }
    }
}
