using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.GUI.Helpers
{
	/// <summary>
	/// Sign-in steps shared by the sign-in pages and dialogs: checking the web service address,
	/// accepting an untrusted server certificate and changing the account's password.
	/// </summary>
	public class SignInHelper
	{
		private readonly IWin32Window owner;

		public SignInHelper(IWin32Window owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// True when the address is a secure (https) address of a running web service.
		/// </summary>
		public bool CheckConnection(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || uri.Scheme != Uri.UriSchemeHttps)
			{
				return false;
			}
			return Connection.CheckWebService(url, out _);
		}

		/// <summary>
		/// Asks the user whether the server's certificate, which is not trusted, may be accepted.
		/// </summary>
		public bool CanAuthorizeUntrustedCertificate(string host, string publicKey)
		{
			string question = string.Format(ResourceManager.GetResourceString("UntrustedCertificateQuestion"), host, publicKey);
			return MessageBoxHelper.Ask(owner, question, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
		}

		public bool ChangeUserAccountPassword(string webServiceUrl, string userName, string oldPassword, string newPassword, out string errorText)
		{
			enReturnCode result = Connection.ChangeUserPassword(webServiceUrl, userName, Security.Encrypt(oldPassword), Security.Encrypt(newPassword));
			errorText = result == enReturnCode.rcSuccess ? null : ResourceManager.GetResourceString("PasswordChangeFailed");
			return errorText == null;
		}
	}
}
