using Microsoft.Office.Core;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;

using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.Office.Addins.OutlookAddin
{
	/// <summary>
	/// Opens pages of the web server either inside the mail client's embedded explorer or, as a
	/// fallback, in a separate wrapper form.
	/// </summary>
	internal class OutlookEmbededExplorerHelper
	{
		internal static void GoToUrl(string url, System.Action updateRibbonsFolderViewsGroupsCallback, bool addWebServerAdress = true, bool forceToOpenFolderInNewWindow = false)
		{
			if (addWebServerAdress)
				url = string.Concat(ApplicationSettings.WebServerAddress, "/", url);
			// The URL is cut to at most 255 characters after the server address is prepended, so a
			// long relative path loses its tail rather than failing.
			url = url.Substring(0, Math.Min(url.Length, 255));

			// The setting or the caller's flag skips every embedded-explorer attempt and goes
			// straight to the separate window.
			if (ApplicationSettings.OpenActiveXOutsideOutlook || forceToOpenFolderInNewWindow)
			{
				ActiveXWrapperForm.OpenForm(OutlookApplicationManager.Instance, url, forceToOpenFolderInNewWindow);
				return;
			}

			CommandBarComboBox addressBox = GetAddressBoxControl();
			try
			{
				if (addressBox == null)
				{
					// the embedded explorer is not present, let's try to open it. The only way how to open it is to change the AD web view address
					using (var folder = OutlookApplicationManager.Instance.GetPrimaryMailboxIpmRootFolder())
					{
						// usage of empty web view address causes exception, therefore we always read the old address
						var oldWebViewAddress = folder.WebViewUrl;

						string outlookTodayUrl = null;
						bool resetOutlookTodayUrl = false;
						try
						{
							// The Outlook Today page is pointed at a blank page while the root
							// folder is shown, and the finally block restores it only if this call
							// reported that it changed it.
							resetOutlookTodayUrl = OfficeUtils.TrySetOutlookTodayUrl(String.Format("res://{0}\\OutlookAddinShim.dll/blank.htm", ApplicationSettings.InstallPath), out outlookTodayUrl);

							folder.WebViewOn = true;
							folder.DisplayInActiveExplorer();
							// The URL cannot be set yet because the explorer is still loading; a
							// timer applies it later.
							SetEmbeddedExplorerUrlWhenLoaded(url, updateRibbonsFolderViewsGroupsCallback);
						}
						finally
						{
							if (resetOutlookTodayUrl)
								OfficeUtils.TrySetOutlookTodayUrl(outlookTodayUrl, out outlookTodayUrl);
						}
					}
				}
				else
				{
					// With the address box present, navigation is just typing the URL and
					// executing the control.
					addressBox.Text = url;
					addressBox.Execute();
				}
			}
			catch (COMException e)
			{
				Logger.LogWarning(String.Format("Unable to open URL '{0}' inside Outlook", url), e);
				// Any COM failure on the embedded path falls back to the separate window with the
				// same URL.
				ActiveXWrapperForm.OpenForm(OutlookApplicationManager.Instance, url, false);
			}
			finally
			{
				// Releases the address box on every path, including when it is null.
				InteropUtils.ReleaseComObject(addressBox);
			}
		}

		internal static CommandBarComboBox GetAddressBoxControl()
		{
			//Address box is not supported any more - the exceptions below are caused by that
			if (OutlookApplicationManager.Instance.OutlookVersionType >= OfficeVersionType.Office2013)
			{
				return null;
			}

			Explorer activeExplorer = null;
			CommandBars commandBars = null;
			try
			{
				//need to detect whether the add-in was initialized in the context of another explorer window
				activeExplorer = OutlookApplicationManager.Instance.GetActiveExplorer();
				if (activeExplorer == null)
				{
					return null;
				}
				commandBars = activeExplorer.CommandBars;
				if (commandBars == null)
				{
					return null;
				}
				// Control id 1740 is looked up on the active explorer's command bars; the cast
				// assumes the found control is a combo box.
				return (CommandBarComboBox)commandBars.FindControl(Type.Missing, 1740, Type.Missing);
			}
			finally
			{
				InteropUtils.ReleaseComObject(commandBars);
				InteropUtils.ReleaseComObject(activeExplorer);
			}
		}

		private static void SetEmbeddedExplorerUrlWhenLoaded(string url, System.Action updateRibbonsFolderViewsGroupsCallback)
		{
			var switcher = new EmbeddedExplorerUrlSwitcher(OutlookApplicationManager.Instance);

			// A single 500 ms tick; the timer disables and disposes itself on the first tick, so
			// there is no retry if the explorer is not loaded yet.
			var tmr = new Timer
				          {
					          Enabled = true,
					          Interval = 500
				          };
			tmr.Tick += delegate(object sender, EventArgs e)
				            {
					            tmr.Enabled = false;
					            tmr.Dispose();

					            // When the explorer is not loaded, the URL is never applied and
					            // the callback is not called.
					            if (!switcher.IsExplorerLoaded())
									return;

					            // switching without timer doesn't work :(
					            switcher.SetUrl(url);
					            updateRibbonsFolderViewsGroupsCallback();
				            };
		}
	}
}
