using System;
using System.Net;

namespace Drametix
{
    /// <summary>
    /// Wraps a WebProxy so the credential setter can be ignored.
    /// </summary>
    public class CustomWebProxy : IWebProxy
    {
        WebProxy webProxy;

        /// <summary>
        /// Property indicating to use proxy or not
        /// </summary>
        public bool UseProxy { get; set; }

        /// <summary>
        /// Gets or sets the proxy URL
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the proxy port number
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets or sets the username for proxy authentication
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the password for proxy authentication
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the indication for proxy credential authentication
        /// </summary>
        public bool UseCredential { get; set; }

        public CustomWebProxy()
        {
            // With no address, GetProxy returns the destination itself, so requests go direct;
            // UseProxy, Url and Port are not read by this class.
            webProxy = new WebProxy();
            webProxy.UseDefaultCredentials = true;
        }

        public CustomWebProxy(string serverName, int port)
        {
            Url = serverName;
            Port = port;

            webProxy = new WebProxy(serverName, port);
            webProxy.UseDefaultCredentials = true;
        }

        #region IWebProxy Members

        public ICredentials Credentials
        {
            get
            {
                return webProxy.Credentials;
            }

            set
            {
                // Assigning Credentials has no effect; credentials reach the inner proxy only
                // through SetProxyCredential, so callers that set this property keep whatever it
                // already holds.
                return;
            }
        }

        public Uri GetProxy(Uri destination)
        {
            return webProxy.GetProxy(destination);
        }

        public bool IsBypassed(Uri host)
        {
            return webProxy.IsBypassed(host);
        }

        #endregion

        public bool BypassProxyOnLocal
        {
            get
            {
                return webProxy.BypassProxyOnLocal;
            }

            set
            {
                webProxy.BypassProxyOnLocal = value;
            }
        }

        /// <summary>
        /// Method to set the proxy authentication credentials
        /// </summary>

        public void SetProxyCredential(string username, string password, bool useCredential)
        {
            this.Username = username;
            this.Password = password;

            // When useCredential is false the name and password are stored but the inner proxy
            // keeps its current credentials, so an earlier explicit login stays active.
            if (!useCredential)
            {
                UseCredential = false;
                return;
            }

            UseCredential = true;
            // Default credentials must be turned off before assigning explicit ones, because
            // WebProxy resets Credentials whenever UseDefaultCredentials is set.
            webProxy.UseDefaultCredentials = false;
            webProxy.Credentials = new NetworkCredential(username, password);
        }
    }
}
