/*
 * Packs the application log into a gzip file in the temp folder and opens a new mail addressed to
 * the support address with that file attached. If compression reports failure, it returns with no
 * mail and no message. A COMException that IsModalWindowDisplayedException recognises leads to the
 * mail being sent directly, followed by a confirmation. Any other failure is logged and shown as
 * an error. The mail item is disposed in every case once it has been created.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Helpers
{
	public static class SendLogByEmailHelper
	{
		public static void CreateAndDisplayMailWithErrorLog()
		{
			MailItem mailItemToTarget = null;

			try
			{
				// A random numeric suffix such as Log4821.txt.gz keeps repeated sends from
				// colliding on one temp file name.
				string zipFileName = Path.Combine(
					Path.GetTempPath(),
					string.Format("Log{0}.txt.gz", StaticRandom.Next(1000, 9999)));

				var fileManager = new ZipFileManager();
				bool zipFileCreated = fileManager.CompressFileUsingGZip(ApplicationSettings.LogPath, zipFileName);

				if (zipFileCreated == false)
					return;

				mailItemToTarget = OutlookApplicationManager.Instance.CreateEmail();
				mailItemToTarget["To"] = ApplicationSettings.SupportMail;
				// The subject uses the stored user name, or the current mail profile user when
				// that setting is null.
				mailItemToTarget["Subject"] = string.Format(ResourceManager.GetResourceString("MESSAGE_LOG_SUBJECT"), (ApplicationSettings.UserName ?? OutlookApplicationManager.Instance.CurrentUserName));
				mailItemToTarget["Body"] = ResourceManager.GetResourceString("MESSAGE_LOG_BODY");

				mailItemToTarget.AddAttachment(zipFileName);
				mailItemToTarget.Display();
			}
			catch (COMException ex)
			{
				if (ex.IsModalWindowDisplayedException())
				{
					// State after MailItem.Display was called with modal window
					mailItemToTarget.Send();
					MessageBoxHelper.Inform(ResourceManager.GetResourceString("MESSAGE_ERROR_MAIL_SEND_OK"), MessageBoxButtons.OK);
				}
				else
					OnError(ex);
			}
			catch (Exception ex)
			{
				OnError(ex);
			}
			finally
			{
				// The null check covers failures that happen before CreateEmail returns.
				if (mailItemToTarget != null)
					mailItemToTarget.Dispose();
			}
		}

		private static void OnError(Exception ex)
		{
			Logger.LogError("Unable to send error log", ex);
			// Reads the text through the cached lookup for this assembly instead of
			// ResourceManager.
			MessageBoxHelper.Error(GetResourceString("MESSAGE_UNABLE_TO_SEND_LOG"));
		}

		private static string GetResourceString(string resourceName)
		{
			return StaticCachedResourceStringManager.GetResourceString(typeof(SendLogByEmailHelper).Assembly, resourceName);
		}
	}
}
