/*
 * Adds a "save to jalsaRen" command to Excel and guards saves of workbooks that sit under the
 * application's documents folder. OnConnection hooks Excel's before-save event. On Office 2003 it
 * also adds a disabled command-bar button, while later versions serve the button through the
 * ribbon callbacks below. A one-second timer polls until the database is ready and the agent is
 * running, then enables the 2003 button or invalidates the ribbon control so Excel asks GetEnabled
 * again. Both buttons and the before-save prompt end in ImportDocument. While ImportDocument runs,
 * its importingDocument flag lets the before-save handler pass saves through without prompting.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Microsoft.Office.Interop.Excel;

using DevExpress.XtraEditors;

using jalsaRen.Core.DocumentStub;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Office.Interop.Extensibility;
using jalsaRen.Core.Office.Interop.Ribbon;
using jalsaRen.Core.Resources;
using jalsaRen.Core.OutlookAccess;

using jalsaRenResources = jalsaRen.Core.Office.jalsaRenResources;

using Image = System.Drawing.Image;
using Timer = System.Windows.Forms.Timer;

namespace jalsaRen.Core.Office.Addins.ExcelAddin
{
	[Guid("8346AA18-895A-41A1-83B9-758049BE6347")]
	[ProgId("jalsaRenExcelAddin.Connect")]
	[ComVisible(true)]
	public class Connect : Component, IDTExtensibility2, IRibbonExtensibility
	{
		/// <summary>
		/// Runs once, before the first use of Connect, so the domain setup is done before Excel
		/// calls any COM entry point.
		/// </summary>
		static Connect()
		{
			new DomainSetupHelper().SetUp(true, true);
		}

		/// <summary>
		/// Stays null until StartButtonStateUpdater runs from OnConnection; DisposeTimer checks for
		/// that null.
		/// </summary>
		private Timer tmrRefresh;

		private IContainer components = null;

		/// <summary>
		/// Shared by the Office 2003 command-bar button and the ribbon callbacks, which compare
		/// control.Tag with it to know the request is for the save button.
		/// </summary>
		private const string SAVE_BUTTON_TAG = "jalsaRen.Excel.SaveToeWay";

		private IRibbonUI ribbon;
		private Microsoft.Office.Core.CommandBarButton saveButton;
		private Microsoft.Office.Interop.Excel.Application application;
		private bool importingDocument;
		/// <summary>
		/// Becomes true only on the Office 2003 path of the timer tick; the ribbon path never sets
		/// it.
		/// </summary>
		private bool saveButtonEnabled;
		private readonly NavigationControlsBuilder navigationControlsBuilder = new NavigationControlsBuilder(true);

		/// <summary>
		/// The timer belongs to the components container and fires every 1000 ms. Each call creates
		/// a new container and timer, so it is meant to run once.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
			this.tmrRefresh.Interval = 1000;
			this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
		}

		private void StartButtonStateUpdater()
		{
			InitializeComponent();
			this.tmrRefresh.Start();
		}

		private void DisposeTimer()
		{
			if (tmrRefresh == null)
				return;
			this.tmrRefresh.Stop();
			this.tmrRefresh.Dispose();
		}

		private void tmrRefresh_Tick(object sender, EventArgs e)
		{
			try
			{
				// Once the 2003 button is enabled there is nothing left to poll, so the timer
				// stops itself on the next tick.
				if (saveButtonEnabled)
				{
					DisposeTimer();
					return;
				}

				var tmpEnabled = WindowManager.IsDatabaseReadyAndIsAgentRunning();
				if (!tmpEnabled)
					return;

				// The chained assignment sets the button and the flag together, so the following
				// tick disposes the timer. The ribbon path leaves the flag false, so invalidation
				// repeats every second.
				if (OfficeUtils.GetOfficeVersionType(application.Version) == OfficeVersionType.Office2003)
					saveButton.Enabled = saveButtonEnabled = tmpEnabled;
				else if (ribbon != null)
					ribbon.InvalidateControl("Save2eWayButton");
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to update Save button state", ex);
				// Any failure stops polling for good, and the button keeps whatever state it had.
				DisposeTimer();
			}
		}

		private void Application_WorkbookBeforeSave(Workbook Wb, bool SaveAsUI, ref bool Cancel)
		{
			try
			{
				// FullName is read by late binding; a null or empty result skips the check.
				var fullName = (string)Library.InvokeExcelMember(Wb, "FullName", System.Reflection.BindingFlags.GetProperty);
				if (String.IsNullOrEmpty(fullName))
					return;
				// Saves made through the Save As dialog, and saves made while an import is in
				// progress, go through to Excel unchanged.
				if (SaveAsUI)
					return;
				if (importingDocument)
					return;
				// A workbook under the documents folder is a copy of a stored document. Answering
				// Yes imports it; either answer sets Cancel, so Excel never writes the file
				// itself.
				if (fullName.StartsWith(ApplicationSettings.DocumentsFolderPath))
				{				       
				       XtraMessageBoxArgs args = new XtraMessageBoxArgs
				       {
							Caption = ApplicationSettings.ApplicationName,
							Text = GetResourceString("EXCEL_SAVE_WARNING"),
							Buttons = new System.Windows.Forms.DialogResult[] {System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.Cancel},
							Icon = DevExpress.XtraEditors.Internal.XtraMessageHelper.MessageBoxIconToIcon(System.Windows.Forms.MessageBoxIcon.Question)
				       };

				       if (XtraMessageBox.Show(args) == System.Windows.Forms.DialogResult.Yes)				   
						ImportDocument(Wb);
					Cancel = true;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Error in Application_WorkbookBeforeSave event", ex);
			}
		}

		private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.Exception);
		}

		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
		}

		private void saveButton_Click(Microsoft.Office.Core.CommandBarButton Ctrl, ref bool CancelDefault)
		{
			try
			{
				ImportDocument();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unhandled exception in the saveButton_Click method", ex);
			}
		}

		/// <summary>
		/// From the buttons workbookToSave is null and the active workbook is saved; from the
		/// before-save handler the event's Wb is passed in. Only the workbook fetched here is
		/// released, because the caller owns Wb.
		/// </summary>
		private void ImportDocument(Workbook workbookToSave = null)
		{
			if (AddinsHelper.IsProtectedViewActive(application))
			{
				MessageBoxHelper.Inform(GetResourceString("ProtectedViewIsActive"), System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}

			Workbook workbook = null;
			Workbooks workbooks = null;
			try
			{
				workbooks = application.Workbooks;
				if (workbooks.Count == 0)
				{
					MessageBoxHelper.Inform(GetResourceString("MESSAGE_NO_DOCUMENT_OPENED"), System.Windows.Forms.MessageBoxButtons.OK);
					return;
				}

				// Set before SaveDocument so that any before-save event raised during the import
				// is let through.
				importingDocument = true;
				if (workbookToSave == null)
					workbook = application.ActiveWorkbook;
				using (var documentStub = new DocumentStub.DocumentStub("ImportFromExcel"))
				{
					documentStub.SaveDocument(workbookToSave ?? workbook);
				}
			}
			finally
			{
				// Reset in finally so that a failed import does not leave later saves unguarded.
				importingDocument = false;
				InteropUtils.ReleaseComObject(workbook);
				InteropUtils.ReleaseComObject(workbooks);
			}
		}

		private string GetResourceString(string resourceName)
		{
			return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), resourceName);
		}

		#region IDTExtensibility2

		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			try
			{
				// Exceptions that nothing else catches are dumped through ErrorForm instead of
				// going unreported.
				AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
				System.Windows.Forms.Application.ThreadException += Application_ThreadException;

				this.application = (Microsoft.Office.Interop.Excel.Application)application;
				this.application.WorkbookBeforeSave += Application_WorkbookBeforeSave;

				// Office 2003 has no ribbon: the save button goes on the standard command bar.
				if (OfficeUtils.GetOfficeVersionType(this.application.Version) == OfficeVersionType.Office2003)
				{
					// The button starts disabled and is enabled only by the timer, once the
					// database and agent are ready.
					saveButton = navigationControlsBuilder.CreateButton(this.application.CommandBars["Standard"], SAVE_BUTTON_TAG, "SaveToeWay");
					saveButton.Caption = GetResourceString("EXCEL_SAVE_TO_JALSAREN");
					saveButton.Enabled = false;
					saveButton.Click += saveButton_Click;
				}

				// Started for every Office version: on 2003 it enables the button, on later
				// versions it invalidates the ribbon control.
				StartButtonStateUpdater();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to connect the Excel add-in", ex);
			}
		}

		public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
		{
		}

		public void OnAddInsUpdate(ref Array custom)
		{
		}

		public void OnStartupComplete(ref Array custom)
		{
		}

		/// <summary>
		/// Only the builder is disposed here; the timer is disposed by its own tick or by a tick
		/// failure.
		/// </summary>
		public void OnBeginShutdown(ref Array custom)
		{
			if (navigationControlsBuilder != null)
				navigationControlsBuilder.Dispose();
		}

		#endregion IDTExtensibility2

		#region IRibbonExtensibility

		public void RibbonOnLoad(IRibbonUI ribbon)
		{
			try
			{
				this.ribbon = ribbon;
			}
			catch (System.Exception ex)
			{
				Logger.LogError("Problem loading ribbon", ex);
			}
		}

		public string GetCustomUI(string ribbonId)
		{
			try
			{
				// Only the workbook ribbon gets the custom XML; any other ribbon id gets null and
				// no customisation.
				if (ribbonId == "Microsoft.Excel.Workbook")
					return jalsaRenResources.LoadStringFromResource(GetType(), "AddinRibbon.xml");
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogError("Problem executing GetCustomUI method", ex);
				return null;
			}
		}

		public stdole.IPictureDisp GetImage(IRibbonControl control)
		{
			try
			{
				System.Drawing.Image image = null;
				if (control.Tag == SAVE_BUTTON_TAG)
					image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("SaveToeWay", jalsaRen.Resources.IconSizes.Size32);
				else
					return null;

				return ImageConverter.ImageToIPicture(image);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get image", ex);
				return null;
			}
		}

		public string GetLabel(IRibbonControl control)
		{
			try
			{
				if (control.Tag == SAVE_BUTTON_TAG)
					return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "EXCEL_SAVE_TO_JALSAREN");
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get label", ex);
				return null;
			}
		}

		public string GetSupertip(IRibbonControl control)
		{
			try
			{
				if (control.Tag == SAVE_BUTTON_TAG)
				{
					LicenseRestriction restriction;
					// With a restricted licence the supertip shows the restriction text with a
					// more-info hyperlink hint instead of the normal description.
					if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.Documents, out restriction))
					{
						return restriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.Hyperlink);
					}
                    return StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "EXCEL_SAVE_TO_JALSAREN_SUPERTIP");
				}
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get supertip", ex);
				return null;
			}
		}

		public void Save2eWayButton_Click(IRibbonControl control)
		{
			try
			{
				// When this returns true nothing is imported.
				if (UserLicenseLocalHelper.Instance.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.Documents))
					return;

				ImportDocument();
			}
			catch (Exception ex)
			{
				ErrorForm.DumpException("Unable to import Excel document", ex);
			}
		}

		/// <summary>
		/// Excel calls this when it loads the control and again after each InvalidateControl from
		/// the timer.
		/// </summary>
		public bool GetEnabled(IRibbonControl control)
		{
			try
			{
				return WindowManager.IsDatabaseReadyAndIsAgentRunning();
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get enabled state", ex);
				return false;
			}
		}

		public bool GetVisible(IRibbonControl control)
		{
			try
			{
				// The button is hidden only when the documents functionality is restricted and
				// restricted features are set not to be shown.
				if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence &&
					UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.Documents))
					return false;
				return true;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get visible state", ex);
				return false;
			}
		}

		public bool GetShowImage(IRibbonControl control)
		{
			return true;
		}

		#region addin's groups

		public bool jalsaRenGroup_GetVisible(IRibbonControl control)
		{
			try
			{
				// Before the database and agent are ready, the group is visible only if
				// "Documents" is among the modules allowed on an incomplete configuration.
				if (!WindowManager.IsDatabaseReadyAndIsAgentRunning())
					return AddinsHelper.ModulesAccessibleOnUncompleteConfiguration.Contains("Documents");
				return AddinsHelper.IsModuleAccessible("Documents", false);
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to get jalsaRenGroup visible state", ex);
				return false;
			}
		}

		public string jalsaRenGroup_GetLabel(IRibbonControl control)
		{
			return "jalsaRen-CRM";
		}

		#endregion addin's groups

		#endregion IRibbonExtensibility
	}
}
