using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Drametix
{
    /// <summary>
    ///     Shows the progress of an update check or download, with a Cancel button.
    /// </summary>
    public partial class ProgressDialog : XtraForm
    {
        private bool completed;

        /// <summary>
        ///     Raised when the user cancels (Cancel button or closing the dialog before the work completed).
        /// </summary>
        public event EventHandler OnCancel;

        /// <summary>
        ///     Creates the dialog.
        /// </summary>
        /// <param name="title">window title</param>
        /// <param name="text">text above the progress bar</param>
        public ProgressDialog(string title, string text)
        {
            InitializeComponent();
            Text = title;
            textLabel.Text = text;
        }

        /// <summary>
        ///     Shows the progress in percent; may be called from any thread.
        /// </summary>
        /// <param name="perc">progress in percent</param>
        public void OnProgressChanged(int perc)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(OnProgressChanged), perc);
                return;
            }
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, perc));
        }

        /// <summary>
        ///     Closes the dialog when the work has completed; may be called from any thread.
        /// </summary>
        public void OnProgressCompleted()
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action(OnProgressCompleted));
                return;
            }
            completed = true;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!completed && OnCancel != null)
                OnCancel(this, EventArgs.Empty);
        }

        /// <summary>
        ///     A closed dialog takes no more calls from the updater's events.
        /// </summary>
        private void ProgressDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            AutoUpdater.UpdateProgress -= OnProgressChanged;
            AutoUpdater.CheckForUpdateCompleted -= OnProgressCompleted;
            AutoUpdater.DownloadProgress -= OnProgressChanged;
            AutoUpdater.DownloadCompleted -= OnProgressCompleted;
        }
    }
}
