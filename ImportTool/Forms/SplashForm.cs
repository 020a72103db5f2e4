/*
 * A borderless start-up window centred on the screen that shows the application title and
 * description, a status line, a progress bar and a version line, and implements ISplashForm. Its
 * three update methods may be called from any thread: off the UI thread they re-enter themselves
 * through a blocking Invoke, so the control change always runs on the thread that owns the form.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Drametix.Windows.Forms;

namespace ImportTool.Forms
{
    /// <summary>
    /// The start-up splash: the application's title and description with a status line; its
    /// update methods may be called from any thread.
    /// </summary>
    public class SplashForm : XtraForm, ISplashForm
    {
        private LabelControl titleLabel;
        private LabelControl descriptionLabel;
        private LabelControl statusLabel;
        private LabelControl infoLabel;
        private ProgressBar progressBar;

        public SplashForm()
        {
            titleLabel = new LabelControl();
            // Takes the family of the form's own default font at 16 points, bold.
            titleLabel.Font = new Font(Font.FontFamily, 16F, FontStyle.Bold);
            titleLabel.Location = new Point(20, 20);
            titleLabel.Text = File.Core.Application.Title;

            descriptionLabel = new LabelControl();
            // Turning AutoSize off keeps the label at the given 380 by 45 box instead of sizing it
            // to the text.
            descriptionLabel.AutoSize = false;
            descriptionLabel.Location = new Point(20, 60);
            descriptionLabel.Size = new Size(380, 45);
            descriptionLabel.Text = File.Core.Application.Description;

            statusLabel = new LabelControl();
            statusLabel.Location = new Point(20, 120);
            statusLabel.Text = "Starting ...";

            progressBar = new ProgressBar();
            progressBar.Location = new Point(20, 140);
            progressBar.Size = new Size(380, 12);

            infoLabel = new LabelControl();
            infoLabel.Location = new Point(20, 165);
            // Shows the version of the assembly that holds SplashForm; a later UpdateInfo call
            // replaces this text.
            infoLabel.Text = string.Format("Version {0}", typeof(SplashForm).Assembly.GetName().Version);

            ClientSize = new Size(420, 190);
            Controls.Add(titleLabel);
            Controls.Add(descriptionLabel);
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            Controls.Add(infoLabel);
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = File.Core.Application.Title;
        }

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="status">The status.</param>
        public void UpdateStatus(string status)
        {
            // Invoke waits until the UI thread has run the delegate, and there the second call
            // finds InvokeRequired false and sets the label. Before the window handle exists
            // InvokeRequired is false, so the label is then set on the calling thread.
            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate() { UpdateStatus(status); }));
            else
                statusLabel.Text = status;
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="progress">The progress, 0 to 100.</param>
        public void UpdateProgress(int progress)
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate() { UpdateProgress(progress); }));
            else
                progressBar.Value = System.Math.Max(0, System.Math.Min(100, progress));
        }

        /// <summary>
        /// Updates the info.
        /// </summary>
        /// <param name="info">The info.</param>
        public void UpdateInfo(string info)
        {
            if (InvokeRequired)
                Invoke(new MethodInvoker(delegate() { UpdateInfo(info); }));
            else
                infoLabel.Text = info;
        }
    }
}
