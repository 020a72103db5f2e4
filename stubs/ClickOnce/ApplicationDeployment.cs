// Stand-in for the ClickOnce deployment API of the framework's System.Deployment assembly
// (System.Deployment.Application), which Mono lacks: only the members AutoUpdater and ImportTool's Form use.
// A program run from a folder is never network deployed, as a copy that ClickOnce did not install is not.
using System;
using System.ComponentModel;

namespace System.Deployment.Application
{
    /// <summary>
    /// The ClickOnce deployment of the running application.
    /// </summary>
#pragma warning disable 0067 // the events are never raised: there is no deployment to report on
    public class ApplicationDeployment
    {
        private ApplicationDeployment()
        {
        }

        /// <summary>
        /// Gets whether the application was installed by ClickOnce: never, outside a ClickOnce deployment.
        /// </summary>
        public static bool IsNetworkDeployed
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the deployment of the running application; throws as the application is not network deployed.
        /// </summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get { throw new InvalidDeploymentException("Application identity is not set."); }
        }

        /// <summary>
        /// Gets the version of the deployment.
        /// </summary>
        public Version CurrentVersion { get; private set; }

        /// <summary>
        /// Raised while an update check runs.
        /// </summary>
        public event DeploymentProgressChangedEventHandler CheckForUpdateProgressChanged;

        /// <summary>
        /// Raised when an update check ends.
        /// </summary>
        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;

        /// <summary>
        /// Raised while an update downloads.
        /// </summary>
        public event DeploymentProgressChangedEventHandler UpdateProgressChanged;

        /// <summary>
        /// Raised when an update download ends.
        /// </summary>
        public event AsyncCompletedEventHandler UpdateCompleted;

        /// <summary>
        /// Starts an update check.
        /// </summary>
        public void CheckForUpdateAsync()
        {
            throw new InvalidDeploymentException("Application identity is not set.");
        }

        /// <summary>
        /// Cancels the update check.
        /// </summary>
        public void CheckForUpdateAsyncCancel()
        {
        }

        /// <summary>
        /// Starts downloading the update.
        /// </summary>
        public void UpdateAsync()
        {
            throw new InvalidDeploymentException("Application identity is not set.");
        }

        /// <summary>
        /// Cancels the update download.
        /// </summary>
        public void UpdateAsyncCancel()
        {
        }
    }
#pragma warning restore 0067

    /// <summary>
    /// Handles the progress of an update check or download.
    /// </summary>
    public delegate void DeploymentProgressChangedEventHandler(object sender, DeploymentProgressChangedEventArgs e);

    /// <summary>
    /// Handles the end of an update check.
    /// </summary>
    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);

    /// <summary>
    /// Progress of an update check or download.
    /// </summary>
    public class DeploymentProgressChangedEventArgs : ProgressChangedEventArgs
    {
        internal DeploymentProgressChangedEventArgs(int progressPercentage, object userState)
            : base(progressPercentage, userState)
        {
        }
    }

    /// <summary>
    /// Result of an update check.
    /// </summary>
    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal CheckForUpdateCompletedEventArgs(Exception error, bool cancelled, object userState,
                                                  bool updateAvailable, Version availableVersion)
            : base(error, cancelled, userState)
        {
            UpdateAvailable = updateAvailable;
            AvailableVersion = availableVersion;
        }

        /// <summary>
        /// Gets whether a newer version is available.
        /// </summary>
        public bool UpdateAvailable { get; }

        /// <summary>
        /// Gets the available version.
        /// </summary>
        public Version AvailableVersion { get; }
    }

    /// <summary>
    /// A deployment could not be used.
    /// </summary>
    public class DeploymentException : SystemException
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public DeploymentException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The application has no valid deployment (it is not network deployed).
    /// </summary>
    public class InvalidDeploymentException : DeploymentException
    {
        /// <summary>
        /// Creates the exception with its message.
        /// </summary>
        public InvalidDeploymentException(string message) : base(message)
        {
        }
    }
}
