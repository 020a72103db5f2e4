using System.Drawing;
using System.Windows.Forms;

namespace Drametix.Windows.Forms
{
    /// <summary>
    /// A small progress window shown while a long operation runs on a worker thread; its
    /// methods may be called from that thread.
    /// </summary>
    public class SplashFrame : Form
    {
        private Label statusLabel;
        private ProgressBar progressBar;

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashFrame"/> class.
        /// </summary>
        /// <param name="topMost">Whether the window stays above all other windows.</param>
        public SplashFrame(bool topMost)
        {
            statusLabel = new Label();
            statusLabel.Text = "Please wait ...";
            statusLabel.TextAlign = ContentAlignment.MiddleCenter;
            statusLabel.Location = new Point(12, 12);
            statusLabel.Size = new Size(336, 36);

            progressBar = new ProgressBar();
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Location = new Point(12, 56);
            progressBar.Size = new Size(336, 18);

            ClientSize = new Size(360, 86);
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = topMost;
            Text = "Processing";
        }

        /// <summary>
        /// Shows a status text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void Status_Text(string text)
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate() { Status_Text(text); }));
            else
            {
                statusLabel.Text = text;
                statusLabel.Refresh();
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void CloseSplash()
        {
            if (IsDisposed)
                return;

            if (InvokeRequired)
                Invoke(new MethodInvoker(CloseSplash));
            else
                Close();
        }
    }
}
