using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.Net;
using jalsaRen.Core.Resources;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    /// <summary>
    /// Contains functionality related to sign in to jalsaRen-CRM.
    /// </summary>
    public class SignInHelper
    {
        /// <summary>
        /// Control used for marshalling prompts to the UI thread and as the owner of message boxes.
        /// </summary>
        private Control parent;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignInHelper"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parent"/> is null.</exception>
        public SignInHelper(Control parent)
        {
            if (parent == null)
                throw new ArgumentNullException(nameof(parent));

            this.parent = parent;
        }

        /// <summary>
        /// Checks the connection by requesting OData service.
        /// </summary>
        /// <param name="webServiceUrl">The web service URL.</param>
        /// <returns>True when te connection is available, false otherwise.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="webServiceUrl"/> is null or empty.</exception>
        public bool CheckConnection(string webServiceUrl)
        {
            if (string.IsNullOrEmpty(webServiceUrl))
                throw new ArgumentNullException(nameof(webServiceUrl));

            try
            {
                // Requests the OpenID discovery document only to see whether the server answers.
                HttpWebRequest request = WebRequestHelper.Create(UrlBuilder.Combine(webServiceUrl, "auth/.well-known/openid-configuration"));
                if (request == null)
                    return false;

                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // If the owning window is closing, no prompt can be shown, so the check reports
                // success and does not block shutdown.
                if (parent.IsDisposed || parent.Disposing)
                    return true;

                // An authentication error still proves that the server is reachable.
                if (Utility.IsAuthenticationException(ex))
                    return true;

                // For an untrusted certificate the user decides; on acceptance its public key is
                // stored so later connections trust it.
                if (ex.InnerException is UntrustedCertificateException certificateException)
                {
                    if (!CanAuthorizeUntrustedCertificate(new Uri(webServiceUrl).Host, certificateException.CertificatePublicKey))
                        return false;

                    ApplicationSettings.TrustedCertificatePublicKey = certificateException.CertificatePublicKey;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Changes the user account password.
        /// </summary>
        /// <param name="webServiceUrl">The web service URL.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="oldPassword">The old password.</param>
        /// <param name="newPassword">The new password.</param>
        /// <param name="processFailedMessage">When the process fails, provides the problem description message.</param>
        /// <returns>
        ///   <c>true</c> if the password was changed, <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="webServiceUrl"/> is null or empty.
        /// or
        /// <paramref name="userName"/> is null or empty.
        /// or
        /// <paramref name="oldPassword"/> is null or empty.
        /// or
        /// <paramref name="newPassword"/> is null or empty.
        /// </exception>
        public bool ChangeUserAccountPassword(string webServiceUrl, string userName, string oldPassword, string newPassword, out string processFailedMessage)
        {
            if (string.IsNullOrEmpty(webServiceUrl))
                throw new ArgumentNullException(nameof(webServiceUrl));
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentNullException(nameof(userName));
            if (string.IsNullOrEmpty(oldPassword))
                throw new ArgumentNullException(nameof(oldPassword));
            if (string.IsNullOrEmpty(newPassword))
                throw new ArgumentNullException(nameof(newPassword));

            // Both passwords are sent only in encrypted form; the result processor supplies the
            // failure message.
            if (!PasswordDialog.ProcessChangeUserPasswordResult(Connection.ChangeUserPassword(webServiceUrl, userName, Security.Encrypt(oldPassword), Security.Encrypt(newPassword)), out processFailedMessage))
                return false;

            return true;
        }

        /// <summary>
        /// Asks a user if can authorize an untrusted certificate.
        /// </summary>
        /// <param name="server">The server address.</param>
        /// <param name="publicKey">The public key.</param>
        /// <returns>True if can authorize an untrusted certificate, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="server"/> is null or empty.
        /// or
        /// <paramref name="publicKey"/> is null or empty.
        /// </exception>
        public bool CanAuthorizeUntrustedCertificate(string server, string publicKey)
        {
            if (string.IsNullOrEmpty(server))
                throw new ArgumentNullException(nameof(server));
            if (string.IsNullOrEmpty(publicKey))
                throw new ArgumentNullException(nameof(publicKey));

            bool result = false;
            // Runs the prompt through the parent's invoke so the dialog is shown on the UI thread
            // even when called from a worker thread.
            parent.SafeInvoke(() =>
            {
                // Splits the key into 70-character lines; the ceiling division gives, for example,
                // 3 lines of 70, 70 and 10 for a 150-character key.
                string publicKeyMultiline = string.Join(Environment.NewLine, Enumerable.Range(0, (publicKey.Length + 69) / 70).Select(i => publicKey.Substring(i * 70, Math.Min(70, publicKey.Length - i * 70))));
                publicKeyMultiline = Environment.NewLine + Environment.NewLine + "PublicKey=" + Environment.NewLine + publicKeyMultiline;
                // The resource text receives the server through {0}; the key is appended after
                // formatting, so braces in the key are not parsed as placeholders.
                result = MessageBoxHelper.Ask(parent, string.Format(CachedResourceStringManager.Instance.GetResourceString("PromptUntrustedCertificateAuthorization") + publicKeyMultiline, server), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
            });
            return result;
        }
    }
}
