using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Drametix.Windows.Forms
{
    /// <summary>
    /// Shows an error or warning message with its details.
    /// </summary>
    public class ErrorForm : XtraForm
    {
        /// <summary>
        /// The kind of message shown.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Error
            /// </summary>
            Error,
            /// <summary>
            /// Warning
            /// </summary>
            Warning
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorForm"/> class.
        /// </summary>
        /// <param name="title">The window title.</param>
        /// <param name="message">The message.</param>
        /// <param name="details">The details, one per line.</param>
        /// <param name="type">Error or warning.</param>
        /// <param name="skin">The skin name.</param>
        /// <param name="icon">The window icon.</param>
        public ErrorForm(string title, string message, string details, Type type, string skin, Icon icon)
        {
            PictureBox pictureBox = new PictureBox();
            pictureBox.Image = (type == Type.Error ? SystemIcons.Error : SystemIcons.Warning).ToBitmap();
            pictureBox.Location = new Point(12, 12);
            pictureBox.Size = new Size(32, 32);

            LabelControl messageLabel = new LabelControl();
            messageLabel.Text = message;
            messageLabel.Location = new Point(56, 20);
            messageLabel.AutoSize = true;

            TextBox detailsTextBox = new TextBox();
            detailsTextBox.Multiline = true;
            detailsTextBox.ReadOnly = true;
            detailsTextBox.ScrollBars = ScrollBars.Both;
            detailsTextBox.WordWrap = false;
            detailsTextBox.Text = details;
            detailsTextBox.Location = new Point(12, 56);
            detailsTextBox.Size = new Size(456, 180);
            detailsTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            SimpleButton okButton = new SimpleButton();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(393, 246);
            okButton.Size = new Size(75, 26);
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            ClientSize = new Size(480, 284);
            Controls.Add(pictureBox);
            Controls.Add(messageLabel);
            Controls.Add(detailsTextBox);
            Controls.Add(okButton);
            ActiveControl = okButton;
            AcceptButton = okButton;
            CancelButton = okButton;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = title;
            LookAndFeel.SetSkinStyle(skin);
            if (icon != null)
                Icon = icon;
        }
    }
}
