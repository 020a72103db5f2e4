namespace Drametix.Common
{
    /// <summary>
    /// The update settings: where the application looks for updates and whether it does so at start-up
    /// </summary>
    public class Update
    {
        /// <summary>
        /// Gets or sets whether updates are checked at start-up
        /// </summary>
        public bool UpdateAtStartUp { get; set; }

        /// <summary>
        /// Gets or sets the URL of the update description (app-cast)
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the port of the update server
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets the user name for the update server
        /// </summary>
        public string Username { get; private set; }

        /// <summary>
        /// Gets the password for the update server
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// Sets the credentials for the update server
        /// </summary>
        public void SetCredential(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }
}
