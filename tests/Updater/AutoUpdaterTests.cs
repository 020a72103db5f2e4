/*
 * Tests AutoUpdater's silent update check, which runs on a private static BackgroundWorker.
 * CheckSilently installs a synchronization context that holds back the worker's posts. It reads
 * the worker by reflection and hooks onto its completion, then releases the posts and waits for
 * the completion's Error or bool Result. CheckAgainst serves a given app-cast text over HTTP on a
 * free loopback port. Other tests set AutoUpdater's static fields and WebRequest.DefaultWebProxy.
 * Those are process-wide, so each test restores them in a finally block.
 */
using System;
using System.ComponentModel;
using System.Deployment.Application;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Drametix;
using Xunit;

namespace Tests.Updater
{
    /// <summary>
    /// The silent update check (start-up): against an app-cast served on 127.0.0.1, and through ClickOnce.
    /// </summary>
    public class AutoUpdaterTests
    {
        /// <summary>
        /// Holds the worker's posts back until the test has hooked onto the worker, then runs them on the pool.
        /// </summary>
        private class GatedContext : SynchronizationContext
        {
            /// <summary>
            /// Once set, the event stays open, so posts queued before and after it all go through.
            /// </summary>
            public readonly ManualResetEventSlim Open = new ManualResetEventSlim();

            public override void Post(SendOrPostCallback d, object state)
            {
                // Each callback waits on a pool thread until Open is set, so completion cannot run
                // before the test has hooked onto the worker.
                ThreadPool.QueueUserWorkItem(_ => { Open.Wait(); d(state); });
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port; stopping releases it for the caller to
            // bind or to leave unanswered.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs AutoUpdater.Update silently and returns what its check completed with, once AutoUpdater's
        /// own completion handler has run (it would block here if it opened a window).
        /// </summary>
        private static RunWorkerCompletedEventArgs CheckSilently(string url, bool useProxy = false)
        {
            var context = new GatedContext();
            var previous = SynchronizationContext.Current;
            bool completedRaised = false;
            // The flag shows AutoUpdater's public completion event was raised, asserted after the
            // wait.
            AutoUpdater.CheckForUpdateCompletedEventHandler onCompleted = () => completedRaised = true;
            AutoUpdater.CheckForUpdateCompleted += onCompleted;
            // A BackgroundWorker takes the current synchronization context when it starts, so
            // GatedContext must be in place before Update.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                AutoUpdater.Update(null, url, true, useProxy);
                var worker = (BackgroundWorker)typeof(AutoUpdater)
                    .GetField("backgroundWorker", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                RunWorkerCompletedEventArgs result = null;
                var done = new ManualResetEventSlim();
                worker.RunWorkerCompleted += (s, e) => { result = e; done.Set(); };
                // The gate opens only after the handler above is attached, so no completion can
                // slip past it.
                context.Open.Set();
                // The 30-second limit turns a hang into a failing assertion.
                Assert.True(done.Wait(30000), "the check did not complete");
                Assert.True(completedRaised);
                return result;
            }
            finally
            {
                // The previous context and the event handler are restored even when an assertion
                // fails.
                SynchronizationContext.SetSynchronizationContext(previous);
                AutoUpdater.CheckForUpdateCompleted -= onCompleted;
            }
        }

        private static RunWorkerCompletedEventArgs CheckAgainst(string appCast)
        {
            var listener = new HttpListener();
            // HttpListener prefixes must end with "/", and any path under this one gets the same
            // body.
            string url = String.Format("http://127.0.0.1:{0}/", FreePort());
            listener.Prefixes.Add(url);
            listener.Start();
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is closed, which ends the serving task.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    byte[] body = Encoding.UTF8.GetBytes(appCast);
                    context.Response.ContentType = "text/xml";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                return CheckSilently(url + "appcast.xml");
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public void AppCastOfTheInstalledVersionOffersNoUpdate()
        {
            // AutoUpdater reads the entry assembly's version; a test host may have none, and then
            // AutoUpdater keeps the version it held.
            Version installed = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 2, 3, 4);
            // Setting InstalledVersion to the same version the app-cast offers means the check
            // finds nothing newer.
            typeof(AutoUpdater).GetField("InstalledVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, installed);
            var result = CheckAgainst(String.Format(
                "<item><version>{0}</version><title>Tool</title><changelog></changelog><url>http://127.0.0.1/setup.exe</url></item>", installed));

            Assert.Null(result.Error);
            // A finished check with no update gives no Error and a false Result.
            Assert.False((bool)result.Result);
        }

        [Fact]
        public void MalformedAppCastOrNothingListeningCompletesWithTheError()
        {
            // The cut-off XML must fail with an XmlException or a type derived from it.
            var malformed = CheckAgainst("<item><version>9.9.9.9</version><title>Tool");
            Assert.IsAssignableFrom<XmlException>(malformed.Error);

            // A newly chosen free port has no listener, so the connection is refused.
            var unreachable = CheckSilently(String.Format("http://127.0.0.1:{0}/appcast.xml", FreePort()));
            Assert.IsType<WebException>(unreachable.Error);
        }

        [Fact]
        public void ProxyOptionOnSendsTheCheckThroughTheProxy()
        {
            IWebProxy previous = WebRequest.DefaultWebProxy;
            AutoUpdater.ProxySettings = new CustomWebProxy("127.0.0.1", FreePort());
            try
            {
                // Nothing listens on the proxy's port; without the proxy the host name would not resolve.
                var error = (WebException)CheckSilently("http://updates.invalid/appcast.xml", true).Error;
                // ConnectFailure comes from the dead proxy port, not from the host name.
                Assert.Equal(WebExceptionStatus.ConnectFailure, error.Status);
            }
            finally
            {
                // Both are process-wide, so they are reset for later tests whatever the check
                // changed.
                AutoUpdater.ProxySettings = null;
                WebRequest.DefaultWebProxy = previous;
            }
        }

        [Fact]
        public void ClickOnceCheckWithProxyOptionOffKeepsTheDefaultProxy()
        {
            IWebProxy previous = WebRequest.DefaultWebProxy;
            var system = new WebProxy();
            // A fresh WebProxy instance is installed so that Assert.Same can tell it apart from
            // any other proxy.
            WebRequest.DefaultWebProxy = system;
            AutoUpdater.ProxySettings = null;
            // The true argument lets Activator call the type's non-public constructor.
            var deployment = (ApplicationDeployment)Activator.CreateInstance(typeof(ApplicationDeployment), true);
            try
            {
                // The stand-in is not network deployed: its check throws once AutoUpdater has started it.
                Assert.Throws<InvalidDeploymentException>(() => AutoUpdater.Update(null, true, false, deployment));
                // Even though Update threw, the default proxy must still be the same instance
                // installed above.
                Assert.Same(system, WebRequest.DefaultWebProxy);
            }
            finally
            {
                WebRequest.DefaultWebProxy = previous;
            }
        }
    }
}
