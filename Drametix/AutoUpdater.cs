/*
 * Checks whether a newer build of the running application exists and offers to install it, by one
 * of two routes chosen by which Update overload is called. The app cast route reads an XML feed on
 * a BackgroundWorker, then downloads the installer with a WebClient, starts it and exits. The
 * ClickOnce route asks the given ApplicationDeployment to check for and apply an update, then
 * offers to exit. Both routes keep their settings in static fields set by Update (owner form,
 * silent flag, proxy use, versions, URLs), and report progress through the static events that
 * ProgressDialog instances subscribe to. Update must therefore run before any of the handlers,
 * which read those fields.
 */
using System;
using System.Deployment.Application;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using DevExpress.XtraEditors;
using Drametix.Properties;

namespace Drametix
{
    /// <summary>
    ///     Main Updater Class
    /// </summary>
    public class AutoUpdater
    {
        #region Public Methods

        /// <summary>
        /// Carries the percentage of the update check. The app cast route reports 10, 40 and then
        /// 100 from the completion handler.
        /// </summary>
        public delegate void UpdateProgressEventHandler(int perc);

        public delegate void CheckForUpdateCompletedEventHandler();

        /// <summary>
        /// Carries the percentage of the installer download or of the ClickOnce update.
        /// </summary>
        public delegate void DownloadProgressEventHandler(int perc);

        public delegate void DownloadCompletedEventHandler();

        /// <summary>
        /// These events are static and shared by both routes. Update and the download steps add the
        /// handlers of each new ProgressDialog to them.
        /// </summary>
        public static event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;

        public static event UpdateProgressEventHandler UpdateProgress;

        public static event DownloadCompletedEventHandler DownloadCompleted;

        public static event DownloadProgressEventHandler DownloadProgress;

        #endregion

        #region Public Properties

        /// <summary>
        /// Filled from the app cast item's title element, and left empty when that element is
        /// absent.
        /// </summary>
        internal static string DialogTitle;

        /// <summary>
        /// Filled from the item's changelog element, and left empty when that element is absent.
        /// </summary>
        internal static string ChangeLogURL;

        /// <summary>
        /// Filled from the item's url element. DownloadUpdate builds both the request Uri and the
        /// saved file name from it.
        /// </summary>
        internal static string DownloadURL;

        /// <summary>
        /// Full path of the downloaded installer under the temp folder. It is started by
        /// Process.Start once the download succeeds.
        /// </summary>
        internal static string DownloadedFilePath;

        /// <summary>
        /// Comes from the entry assembly's AssemblyTitleAttribute. It appears in the message boxes
        /// and is used as a folder name in the download path.
        /// </summary>
        internal static string ApplicationTitle;

        /// <summary>
        /// Comes from the entry assembly's AssemblyCompanyAttribute.
        /// </summary>
        internal static string ApplicationCompany;

        internal static string RegistryLocation;

        /// <summary>
        /// Holds the newer version found, or null when none was found. The app cast route sets it
        /// in CheckForUpdate; the ClickOnce route sets it from the check's event args.
        /// </summary>
        internal static Version AvailableVersion;

        /// <summary>
        /// Comes from the entry assembly version. The ClickOnce route replaces it with the
        /// deployment's CurrentVersion before showing UpdateForm.
        /// </summary>
        internal static Version InstalledVersion;

        /// <summary>
        /// Kept so that a Retry after a failed check can call Update again with the same feed
        /// address.
        /// </summary>
        public static string AppCastURL;

        /// <summary>
        ///     True if the system should run assuming it has silent mode enabled.
        /// </summary>
        public static bool RunSilent = true;

        /// <summary>
        ///     True if the system should use the passed in custom proxy setting.
        /// </summary>
        private static bool UseProxy = false;

        /// <summary>
        ///     Represents the application's current ClickOnce Deployment
        /// </summary>
        private static ApplicationDeployment ApplicationDeployment;

        /// <summary>
        ///     BackgroundWorker to Check for updates
        /// </summary>
        private static BackgroundWorker backgroundWorker;

        /// <summary>
        ///     WebClient to download updater package from url
        /// </summary>
        private static WebClient downloadClient;

        /// <summary>
        ///     Main Form to set as owner for forms
        /// </summary>
        private static IWin32Window parentForm;

        /// <summary>
        ///     Proxy Settings should be passed in before calling update if a proxy is required
        /// </summary>
        public static CustomWebProxy ProxySettings;


        #endregion

        #region Public Methods

        /// <summary>
        /// Each On method raises its event only when it has subscribers, so any step can report
        /// even when no dialog is shown, as in silent mode.
        /// </summary>
        public static void OnUpdateProgress(int perc)
        {
            if (UpdateProgress != null)
                UpdateProgress(perc);
        }

        public static void OnCheckForUpdateCompleted()
        {
            if (CheckForUpdateCompleted != null)
                CheckForUpdateCompleted();
        }

        public static void OnDownloadProgress(int perc)
        {
            if (DownloadProgress != null)
                DownloadProgress(perc);
        }

        public static void OnDownloadCompleted()
        {
            if (DownloadCompleted != null)
                DownloadCompleted();
        }

        #endregion

        #region Private Methods

        #region AsyncEvents

        /// <summary>
        /// Only requests cancellation. CheckForUpdate polls CancellationPending after the response
        /// arrives and in its catch blocks, so a request already in flight runs until it returns or
        /// times out.
        /// </summary>
        private static void progressDialog_OnCancel(object sender, EventArgs e)
        {
            backgroundWorker.CancelAsync();
        }

        /// <summary>
        /// The handlers are detached first, so the cancelled check never reaches
        /// applicationDeployment_CheckForUpdateCompleted and shows no message.
        /// </summary>
        private static void applicationDeploymentProgressDialog_OnCancel(object sender, EventArgs e)
        {
            ApplicationDeployment.CheckForUpdateProgressChanged -= applicationDeployment_CheckForUpdateProgressChanged;
            ApplicationDeployment.CheckForUpdateCompleted -= applicationDeployment_CheckForUpdateCompleted;
            ApplicationDeployment.CheckForUpdateAsyncCancel();
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that started it when that thread
        /// has a WinForms context, so subscribers can touch controls.
        /// </summary>
        private static void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            OnUpdateProgress(e.ProgressPercentage);
        }

        /// <summary>
        ///     Automatically runs installer after download if not cancelled by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CheckForUpdateRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Raised before any branch, including cancellation and errors, so subscribers such as
            // the progress dialog learn the check has ended before any message box appears.
            OnUpdateProgress(100);
            OnCheckForUpdateCompleted();

            if (e.Cancelled)
                return;

            // In silent mode an error falls through every branch and shows nothing. Otherwise the
            // user picks Retry or Cancel.
            if (e.Error != null && !RunSilent)
            {
                if (XtraMessageBox.Show(e.Error.Message, Resources.Error,
                                               MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                {
                    // A 407 status is recognised only by its text in the exception message. If the
                    // user confirms the proxy form, UseProxy is switched on so the next check
                    // applies ProxySettings.
                    if (e.Error.Message.Contains("(407) Proxy"))
                    {
                        if (DialogResult.Cancel == PromptForProxy())
                            return;
                        UseProxy = true;
                    }
                    // Update builds a fresh BackgroundWorker and starts a new check, so this path
                    // returns before the DoWork detach at the end.
                    Update(parentForm, AppCastURL, RunSilent, UseProxy);
                    return;
                }
            }
            else if (e.Error == null && (e.Result != null && (bool)e.Result))
            {
                // ask user if they want to run new downloaded installer
                // if so shutdown client and run installer
                var updateForm = new UpdateForm(false);
                // Result is true only when CheckForUpdate recorded a newer version. The dialog's
                // handlers are attached before DownloadUpdate starts, so early progress reports
                // reach the dialog.
                if (DialogResult.OK == updateForm.ShowDialog())
                {
                    var progressDialog = new ProgressDialog(Resources.Downloading, Resources.downloadingUpdates);
                    try
                    {
                        progressDialog.OnCancel += downloadDialog_OnCancel;
                        DownloadProgress += progressDialog.OnProgressChanged;
                        DownloadCompleted += progressDialog.OnProgressCompleted;
                        DownloadUpdate();
                        progressDialog.Show(parentForm);
                    }
                    catch (TargetInvocationException)
                    {
                    }
                }
            }
            else if (!RunSilent)
            {
                // Reached only with no error, no newer version and silent mode off. For example, a
                // title "App" is shown as "App " followed by the upToDate text.
                XtraMessageBox.Show(string.Format("{0} {1}", ApplicationTitle, Resources.upToDate),
                                              Resources.updateTitle, MessageBoxButtons.OK,
                                              MessageBoxIcon.Information);
            }
            // Detaches the check from the worker that has just finished. The next Update call
            // attaches it to a new worker.
            backgroundWorker.DoWork -= CheckForUpdate;
        }

        /// <summary>
        ///     Checks for update at url sent by the user
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void CheckForUpdate(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so it shows no UI and reports only through ReportProgress
            // and e.Result.
            var request = WebRequest.Create(AppCastURL);

            backgroundWorker.ReportProgress(10);

            // Result and AvailableVersion start cleared, so a feed with no usable item yields
            // false instead of keeping a version from an earlier run.
            e.Result = false;
            AvailableVersion = null;
            WebResponse response;
            try
            {
                // The request, created above, takes the default proxy of that time: give it the proxy too.
                if (UseProxy)
                    request.Proxy = WebRequest.DefaultWebProxy = ProxySettings;
                // The timeout is 10000 ms, so an unreachable server fails after about ten seconds
                // with a WebException.
                request.Timeout = 10000;
                response = request.GetResponse();
            }
            catch (Exception ex)
            {
                // GetResponse cannot be interrupted. If the user cancelled while it was waiting,
                // any failure counts as a cancellation; otherwise the rethrown exception reaches
                // the completion handler as e.Error.
                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                throw ex;
            }
           
            backgroundWorker.ReportProgress(40);

            // A cancellation asked for during a successful request is honoured here, before the
            // feed is parsed.
            if (backgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            Stream appCastStream = null;
            try
            {
                appCastStream = response.GetResponseStream();

                var receivedAppCastDocument = new XmlDocument();

                // If the response has no stream, the method returns early. The finally block still
                // runs, and Result stays false.
                if (appCastStream != null) receivedAppCastDocument.Load(appCastStream); else return;

                // Items are processed in document order. Each item with a version overwrites every
                // field, so the last such item alone decides the outcome.
                var appCastItems = receivedAppCastDocument.SelectNodes("item");

                if (appCastItems != null)
                    foreach (XmlNode item in appCastItems)
                    {
                        var node = item.SelectSingleNode("version");
                        if (node != null)
                        {
                            // Text that is not a version, such as "1.x", makes the constructor
                            // throw. The catch below then reports that as the worker's error,
                            // unless a cancellation is pending.
                            var appCastVersion = new Version(node.InnerText);
                            if (InstalledVersion.CompareTo(appCastVersion) < 0)
                                AvailableVersion = appCastVersion;
                            else
                                AvailableVersion = null;
                        }
                        else
                            continue;

                        // The title, changelog and url elements are read only for items that have
                        // a version. Missing elements become empty strings.
                        var dialogTitle = item.SelectSingleNode("title");
                        DialogTitle = dialogTitle != null ? dialogTitle.InnerText : String.Empty;

                        var changelogURL = item.SelectSingleNode("changelog");
                        ChangeLogURL = changelogURL != null ? changelogURL.InnerText : String.Empty;

                        var url = item.SelectSingleNode("url");
                        DownloadURL = url != null ? url.InnerText : String.Empty;
                    }
            }
            catch (Exception ex)
            {
                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                throw ex;
            }
            finally
            {
                if (appCastStream != null) appCastStream.Close();
                // Placed in finally, so the result follows whatever AvailableVersion the last
                // versioned item left, whichever way the block is exited.
                if (AvailableVersion != null) e.Result = true;
            }
            

        }

        /// <summary>
        ///     Downloads update from url sent by user
        /// </summary>
        private static void DownloadUpdate()
        {
            // A new client is made on each call, so a Retry starts clean. downloadDialog_OnCancel
            // cancels whichever client is stored here.
            downloadClient = new WebClient();

            var uri = new Uri(DownloadURL);

            // For example, temp path C:\Temp\, title App, version 1.3 and URL .../setup.exe give
            // C:\Temp\App\1.3\setup.exe. Path.GetTempPath already ends in a separator.
            DownloadedFilePath = String.Format("{0}{1}\\{2}\\{3}", Path.GetTempPath(), ApplicationTitle, AvailableVersion,
                                               Path.GetFileName(DownloadURL));

            var directory = Path.GetDirectoryName(DownloadedFilePath);
            // CreateDirectory also creates any missing parent folders, such as the title folder
            // above the version folder.
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory); // Try to create the directory.

            // Without UseProxy the client keeps its default proxy.
            if (UseProxy)
                downloadClient.Proxy = ProxySettings;

            downloadClient.DownloadProgressChanged += downloadClient_DownloadProgressChanged;
            downloadClient.DownloadFileCompleted += downloadClient_DownloadFileCompleted;

            // Returns at once. Progress and the final result arrive through the two handlers
            // attached above.
            downloadClient.DownloadFileAsync(uri, DownloadedFilePath);
        }

        private static void downloadDialog_OnCancel(object sender, EventArgs e)
        {
            // Cancelling ends the download with Cancelled set, so
            // downloadClient_DownloadFileCompleted returns without showing a message.
            downloadClient.CancelAsync();
        }

        #endregion

        #region Clickonce Deployment Events

        /// <summary>
        /// The ClickOnce counterpart of CheckForUpdateRunWorkerCompleted. Completion is raised
        /// first so the check dialog learns the check has ended before any message.
        /// </summary>
        private static void applicationDeployment_CheckForUpdateCompleted(object sender, CheckForUpdateCompletedEventArgs e)
        {
            OnCheckForUpdateCompleted();
            if (e.Cancelled)
                return;

            if (e.Error != null && !RunSilent)
            {
                if (XtraMessageBox.Show(e.Error.Message, Resources.Error,
                                               MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation) == DialogResult.Retry)
                {
                    // Update detaches and reattaches these handlers itself, so a retry never
                    // leaves them subscribed twice.
                    Update(parentForm, RunSilent, UseProxy, ApplicationDeployment);
                    return;
                }
                else
                {
                    // Removing a handler that is no longer attached does nothing, so the detach
                    // repeated after this branch is harmless.
                    ApplicationDeployment.CheckForUpdateProgressChanged -= applicationDeployment_CheckForUpdateProgressChanged;
                    ApplicationDeployment.CheckForUpdateCompleted -= applicationDeployment_CheckForUpdateCompleted;
                }
            }
            else
            {
                // ask user if they want to update
                if (e.Error == null && e.UpdateAvailable)
                {
                    // Taken from the deployment, so UpdateForm shows the ClickOnce versions rather
                    // than the assembly version.
                    InstalledVersion = ApplicationDeployment.CurrentVersion;
                    AvailableVersion = e.AvailableVersion;
                    var updateForm = new UpdateForm(false);
                    if (DialogResult.OK == updateForm.ShowDialog(parentForm))
                    {
                        UpdateApplication();
                    }
                }
                else if (!RunSilent)
                {
                    XtraMessageBox.Show(string.Format("{0} {1}", ApplicationTitle, Resources.upToDate),
                                              Resources.updateTitle, MessageBoxButtons.OK,
                                              MessageBoxIcon.Information);
                }
            }

            // Detached after every outcome, so checks outside this class do not run these
            // handlers.
            ApplicationDeployment.CheckForUpdateProgressChanged -= applicationDeployment_CheckForUpdateProgressChanged;
            ApplicationDeployment.CheckForUpdateCompleted -= applicationDeployment_CheckForUpdateCompleted;
        }

        /// <summary>
        /// Removes the update handlers before adding them, so a retry through UpdateApplication
        /// attaches each one once.
        /// </summary>
        private static void UpdateApplication()
        {
            var progressDialog = new ProgressDialog(Resources.Downloading, Resources.downloadingUpdates);
            try
            {
                progressDialog.OnCancel += ApplicationDeploymentDownloadDialog_OnCancel;
                DownloadProgress += progressDialog.OnProgressChanged;
                DownloadCompleted += progressDialog.OnProgressCompleted;
                ApplicationDeployment.UpdateProgressChanged -= ApplicationDeployment_UpdateProgressChanged;
                ApplicationDeployment.UpdateCompleted -= ApplicationDeployment_UpdateCompleted;
                ApplicationDeployment.UpdateProgressChanged += ApplicationDeployment_UpdateProgressChanged;
                ApplicationDeployment.UpdateCompleted += ApplicationDeployment_UpdateCompleted;
                ApplicationDeployment.UpdateAsync();
                progressDialog.Show(parentForm);
            }
            catch (TargetInvocationException)
            {
            }
        }

        /// <summary>
        /// On success, choosing Yes ends the process with code 0 through Environment.Exit. The
        /// process is not restarted.
        /// </summary>
        private static void ApplicationDeployment_UpdateCompleted(object sender, AsyncCompletedEventArgs e)
        {
            OnDownloadCompleted();

            if (e.Cancelled)
                return;

            if (e.Error != null)
            {
    
                if (XtraMessageBox.Show(e.Error.Message, Resources.Error,
                                               MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation)
                    == DialogResult.Retry)
                {
                    // A 407 error first shows the proxy form. Cancel stops here; any other result
                    // retries the update. UseProxy is not changed on this path.
                    if (e.Error.Message.Contains("(407) Proxy")
                        && DialogResult.Cancel == PromptForProxy())
                        return;
                    UpdateApplication();
                }
            }
            else
            {
                if (XtraMessageBox.Show(string.Format(Resources.updateWarning, ApplicationTitle),
                                                      Resources.updateTitle,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Environment.Exit(0);
                }
            }
        }

        private static void ApplicationDeployment_UpdateProgressChanged(object sender, DeploymentProgressChangedEventArgs e)
        {
            OnDownloadProgress(e.ProgressPercentage);
        }

        /// <summary>
        /// Detaches the update handlers before cancelling, so the cancelled update raises no
        /// completion handling or messages here.
        /// </summary>
        private static void ApplicationDeploymentDownloadDialog_OnCancel(object sender, EventArgs e)
        {
            ApplicationDeployment.UpdateProgressChanged -= ApplicationDeployment_UpdateProgressChanged;
            ApplicationDeployment.UpdateCompleted -= ApplicationDeployment_UpdateCompleted;
            ApplicationDeployment.UpdateAsyncCancel();
        }
        
        private static void applicationDeployment_CheckForUpdateProgressChanged(object sender, DeploymentProgressChangedEventArgs e)
        {
            OnUpdateProgress(e.ProgressPercentage);
        }

        #endregion

        #region ClickOnce Helpers
        /// <summary>
        /// Shows the proxy form modally over the owner form. Every caller treats Cancel as giving
        /// up the current step.
        /// </summary>
        private static DialogResult PromptForProxy()
        {
            return new ProxyForm().ShowDialog(parentForm);
        }

        #endregion

        /// <summary>
        ///     Handles download complete event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void downloadClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Completion is raised before the result is examined, so the download dialog hears of
            // the end even on cancel or error.
            OnDownloadCompleted();

            if (e.Cancelled)
                return;

            if (e.Error != null)
            {
                if (XtraMessageBox.Show(e.Error.Message, Resources.Error,
                                               MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation)
                    == DialogResult.Retry)
                {
                    // After the proxy form is confirmed, UseProxy becomes true, so the new
                    // WebClient in DownloadUpdate gets ProxySettings.
                    if (e.Error.Message.Contains("(407) Proxy"))
                    {
                        if (DialogResult.Cancel == PromptForProxy())
                            return;
                        UseProxy = true;
                    }
                    DownloadUpdate();
                }
            }
            else
            {
                if (XtraMessageBox.Show(string.Format(Resources.updateWarning, ApplicationTitle),
                                                      Resources.updateTitle,
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Starts the downloaded file and then ends this process with code 0.
                    Process.Start(DownloadedFilePath);
                    Environment.Exit(0);
                }
            }
           
        }

        /// <summary>
        ///     Handles download progress Change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void downloadClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            OnDownloadProgress(e.ProgressPercentage);
        }

        /// <summary>
        ///     Gets Assembly Attributes
        /// </summary>
        private static void GetEntryAssemblyVersionInfo()
        {
            // Any failure is swallowed, and the fields keep their earlier values. For example,
            // GetEntryAssembly can return null when the code runs under an unmanaged host.
            try
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                // Get the Title property.
                var arrayAttributes = entryAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true);
                if (arrayAttributes.Length > 0)
                {
                    // Only the first title attribute is used, and the company attribute is handled
                    // the same way.
                    var titleAttribute = (AssemblyTitleAttribute)arrayAttributes[0];
                    ApplicationTitle = titleAttribute.Title;
                }

                // Get the Company property.
                arrayAttributes = entryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
                if (arrayAttributes.Length > 0)
                {
                    var companyAttribute = (AssemblyCompanyAttribute)arrayAttributes[0];
                    ApplicationCompany = companyAttribute.Company;
                }

                // Get the Version information.
                InstalledVersion = entryAssembly.GetName().Version;
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }


        #endregion Private Methods

        #region Public API Deployment

        /// <summary>
        ///     Gives the updater function access to do a check for update on a background thread and notify the form with an event
        /// </summary>
        /// <param name="owner">Form that should own the update window</param>
        /// <param name="url">Url of the app cast describing the latest version</param>
        /// <param name="silent">True to suppress dialog boxes when the check for update is run.</param>
        /// <param name="useProxy">True if the custom proxy settings should be used</param>
        public static void Update(IWin32Window owner, string url, bool silent, bool useProxy)
        {
            // Order matters: assembly info first, then the shared settings, then a worker wired to
            // the handlers, and the worker starts last.
            GetEntryAssemblyVersionInfo();

            AppCastURL = url;
            parentForm = owner;
            RunSilent = silent;
            UseProxy = useProxy;

            // A new worker is made for each call. Cancellation and progress are enabled because
            // CheckForUpdate polls for cancellation and reports 10 and 40.
            backgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = true, WorkerReportsProgress = true };

            backgroundWorker.DoWork += CheckForUpdate;
            backgroundWorker.RunWorkerCompleted += CheckForUpdateRunWorkerCompleted;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;

            if (!RunSilent)
            {
                // The proxy form appears only when a proxy is requested and none is set. Cancel
                // returns before the worker starts, so no check runs.
                if (UseProxy &&
                    ProxySettings == null &&
                    DialogResult.Cancel == PromptForProxy())
                    return;
               
                var progressDialog = new ProgressDialog(Resources.updateTitle, Resources.checkingForUpdate);
                progressDialog.OnCancel += progressDialog_OnCancel;

                // The dialog subscribes to the shared static events, through which both the worker
                // and the completion handler report.
                UpdateProgress += progressDialog.OnProgressChanged;
                CheckForUpdateCompleted += progressDialog.OnProgressCompleted;

                progressDialog.Show(parentForm);
            }

            // Starts CheckForUpdate on a thread-pool thread, and the method returns at once.
            backgroundWorker.RunWorkerAsync();
        }

        #endregion


        #region ClickOnce API Deployment

        /// <summary>
        ///     Use ClickOnce Deployment API, To enable updates through ClickOnce
        ///     go to project properties publish tab and enable updates, determining how
        ///     often the application should update itself. Provide the ApplicationDeployment.
        /// </summary>
        /// <param name="owner">Form that should own the update window</param>
        /// <param name="silent">True to suppress dialog boxes when the check for update is run.</param>
        /// <param name="useProxy">True if the DefaultProxy and User Credentials should be used</param>
        /// <param name="applicationDeployment">Application Deployment for example ApplicationDeployment.CurrentDeployment</param>
#pragma warning disable 1591
        public static void Update
#pragma warning restore 1591
            (IWin32Window owner, bool silent, bool useProxy, ApplicationDeployment applicationDeployment)
        {
            // The ClickOnce counterpart of the app cast Update. The caller supplies the
            // deployment, for example ApplicationDeployment.CurrentDeployment.
            GetEntryAssemblyVersionInfo();

            parentForm = owner;
            RunSilent = silent;

            UseProxy = useProxy;

            // Stored for the handlers and for retries, which all act on this deployment.
            ApplicationDeployment = applicationDeployment;
            // remove handlers if user calls update multiple times
            ApplicationDeployment.CheckForUpdateProgressChanged -= applicationDeployment_CheckForUpdateProgressChanged;
            ApplicationDeployment.CheckForUpdateCompleted -= applicationDeployment_CheckForUpdateCompleted;

            // Attached before the check starts, so no progress or completion is missed.
            ApplicationDeployment.CheckForUpdateProgressChanged += applicationDeployment_CheckForUpdateProgressChanged;
            ApplicationDeployment.CheckForUpdateCompleted += applicationDeployment_CheckForUpdateCompleted;

            if (!RunSilent)
            {
                if (UseProxy && ProxySettings == null)
                {
                    if (DialogResult.Cancel == PromptForProxy())
                        return;
                }

                var progressDialog = new ProgressDialog(Resources.updateTitle, Resources.checkingForUpdate);
                progressDialog.OnCancel += applicationDeploymentProgressDialog_OnCancel;

                UpdateProgress += progressDialog.OnProgressChanged;
                CheckForUpdateCompleted += progressDialog.OnProgressCompleted;

                progressDialog.Show(parentForm);
            }
            // The ClickOnce check uses the process-wide default proxy, so the custom proxy is
            // applied globally before the check starts.
            if (UseProxy)
                WebRequest.DefaultWebProxy = ProxySettings;
            // Starts the asynchronous check. Its progress and result come back through the
            // handlers attached above.
            ApplicationDeployment.CheckForUpdateAsync();
        }

        #endregion ClickOnce API Deployment
    }
}
