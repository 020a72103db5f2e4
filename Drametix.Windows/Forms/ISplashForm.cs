using System.ComponentModel;

namespace Drametix.Windows.Forms
{
    /// <summary>
    /// Splash Form interface.
    /// </summary>
    public interface ISplashForm : ISynchronizeInvoke
    {
        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="status">The status.</param>
        void UpdateStatus(string status);

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="progress">The progress.</param>
        void UpdateProgress(int progress);

        /// <summary>
        /// Updates the info.
        /// </summary>
        /// <param name="info">The info.</param>
        void UpdateInfo(string info);

        /// <summary>
        /// Causes the underlying window to close.
        /// </summary>
        void Close();
    }

}
