using System.Threading;

namespace Drametix.Windows.Forms
{
    /// <summary>
    /// Shows a start-up splash form on its own thread, so it stays responsive while the
    /// application initializes, and closes it when the main form is ready.
    /// </summary>
    public static class SplashFormController
    {
        private static ISplashForm splashForm;

        /// <summary>
        /// Shows the splash form on a separate UI thread.
        /// </summary>
        /// <param name="splash">The splash form; it must be a <see cref="System.Windows.Forms.Form"/>.</param>
        /// <param name="topMost">Whether the splash stays above all other windows.</param>
        public static void Show(ISplashForm splash, bool topMost)
        {
            if (splashForm != null)
                return;

            System.Windows.Forms.Form form = (System.Windows.Forms.Form)splash;
            form.TopMost = topMost;
            splashForm = splash;

            Thread splashThread = new Thread(delegate()
            {
                System.Windows.Forms.Application.Run(form);
            });
            splashThread.IsBackground = true;
            splashThread.SetApartmentState(ApartmentState.STA);
            splashThread.Start();

            // Wait until the window exists, so its Invoke works for the callers.
            while (!form.IsHandleCreated && splashThread.IsAlive)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Closes the splash form and brings the owner to the front.
        /// </summary>
        /// <param name="owner">The form that takes over from the splash.</param>
        public static void Close(System.Windows.Forms.Form owner)
        {
            ISplashForm splash = splashForm;
            splashForm = null;

            if (splash != null && !((System.Windows.Forms.Form)splash).IsDisposed)
            {
                try
                {
                    splash.Invoke(new System.Windows.Forms.MethodInvoker(splash.Close), null);
                }
                catch (System.InvalidOperationException)
                {
                    // The splash window was already closed by the user.
                }
            }

            if (owner != null)
                owner.Activate();
        }
    }
}
