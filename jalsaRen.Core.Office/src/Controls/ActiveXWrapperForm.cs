/*
 * Hosts CRM content in a standalone ribbon window driven by URLs, outside the Outlook window.
 * OpenForm keeps a static list of open windows and reuses the one whose current URL matches unless
 * a new window is forced. The constructor builds the ribbon from an embedded ribbon XML
 * description, and OnShown then navigates to the starting URL through GoToUrl. GoToUrl either runs
 * an export or print action on the current grid or swaps in a new content control chosen from the
 * URL path. Each navigation sets CurrentUrl, which invalidates ribbon items and clears the
 * application menu so that its next popup rebuilds it for the new content.
 */
namespace jalsaRen.Core.Office.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	
	using DevExpress.Skins;
	using DevExpress.Utils;
	using DevExpress.Utils.Menu;
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Ribbon;

	using jalsaRen.Core.Data;
	using jalsaRen.Core.Extensions;
	using jalsaRen.Core.GUI;
	using jalsaRen.Core.GUI.Base;
	using jalsaRen.Core.GUI.Bars.Ribbon;
	using jalsaRen.Core.GUI.Common;
	using jalsaRen.Core.GUI.Common.Helpers;
	using jalsaRen.Core.GUI.Extensions;
	using jalsaRen.Core.GUI.Forms;
	using jalsaRen.Core.GUI.Grid;
	using jalsaRen.Core.GUI.Interfaces;
	using jalsaRen.Core.GUI.Reports;
	using jalsaRen.Core.Interfaces;
	using jalsaRen.Core.Modules;
	using jalsaRen.Core.Net;
	using jalsaRen.Core.OutlookAccess.Interfaces;
	using jalsaRen.Core.Office.Addins;
	using jalsaRen.Core.Office.Addins.OutlookAddin;
	using jalsaRen.Core.Office.Controls.RibbonItems;
	using jalsaRen.Core.Office.Interfaces;
	using jalsaRen.Core.Office.Xml;
	using jalsaRen.Core.Office.Xml.Interfaces;
	using jalsaRen.Core.Office.Xml.Extensions;

	public partial class ActiveXWrapperForm : RibbonFormBase, IRibbonActionHandler, IModulesRibbonForm
	{
		/// <summary>
		/// Resolves labels, tooltips, images and state of the XML-defined ribbon items; created in
		/// the constructor before the ribbon is built, because every ribbon item receives it.
		/// </summary>
		private readonly OutlookAddinRibbonHelper ribbonHelper;
		
		/// <summary>
		/// Shared by every instance; OpenForm adds each window it creates and the FormClosed
		/// handler removes it, so the list holds only windows that are still open.
		/// </summary>
		private static readonly List<ActiveXWrapperForm> _openForms = new List<ActiveXWrapperForm>();

		/// <summary>
		/// The single control filling the form below the ribbon; CreateContent replaces and
		/// disposes it on each navigation, and the export actions and application menu read it.
		/// </summary>
		private Control contentControl;

		private string currentUrl;
		private BarButtonItem closeBarButtonItem;
		/// <summary>
		/// Set only when the ribbon XML contains the combo box with the quick-steps search id; the
		/// full-text search page syncs its text with the query.
		/// </summary>
		private InvalidateableComboBoxEditItem fulltextSearchComboBoxEditItem;

		public ActiveXWrapperForm(IOutlookApplication outlookApplication, string url)
			: this()
		{
			if (outlookApplication == null)
			{
				throw new ArgumentNullException("outlookApplication");
			}

			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentNullException("url");
			}

			// Assigns the field rather than the property, so RefreshRibbon does not run before the
			// ribbon content exists.
			this.currentUrl = url;
			ribbonHelper = new OutlookAddinRibbonHelper(outlookApplication, this);
			if (DesignMode) return;
			SuspendLayout();
			ribbonControl.BeginInit();
			try
			{
				// Image sizes must be set before any item adds its images, and the close button is
				// created before the XML items.
				GUI.Common.Design.DisplayWaitCursor(() =>
					{
						InitializeRibbonImageCollections();
						CreateApplicationMenu();
						CreateRiboonContent();
					});
			}
			finally
			{
				ribbonControl.EndInit();
				ResumeLayout(false);
				PerformLayout();
			}
		}

		/// <summary>
		/// Lookup compares against each window's current URL, which changes as the window
		/// navigates, so a window is reused only while it still shows exactly this URL.
		/// </summary>
		public static void OpenForm(IOutlookApplication outlookApplication, string url, bool forceNewWindow)
		{
			if (outlookApplication == null)
			{
				throw new ArgumentNullException("outlookApplication");
			}
			
			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentNullException("url");
			}
			
			ActiveXWrapperForm form = null;
			if (!forceNewWindow)
			{
				form = _openForms.FirstOrDefault(x => x.CurrentUrl == url);
			}

			if (form == null)
			{
				form = new ActiveXWrapperForm(outlookApplication, url);
				// Keeps the static list in step with the open windows so a closed form is never
				// returned by the lookup.
				form.FormClosed += (sender, args) => _openForms.Remove((ActiveXWrapperForm)sender);
				_openForms.Add(form);
			}

			form.DisplayWindowToForeground();
		}

		protected ActiveXWrapperForm()
			: base(true)
		{
			InitializeComponent();
			Text = ApplicationSettings.ApplicationName;
		}

		/// <summary>
		/// Setting the property also refreshes the ribbon, so every navigation re-evaluates item
		/// state.
		/// </summary>
		private string CurrentUrl
		{
			get
			{
				return this.currentUrl;
			}
			set
			{
				this.currentUrl = value;
				RefreshRibbon();
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// The stored URL is already absolute, so the web server address is not prepended
			// again.
			GoToUrl(CurrentUrl, false);
		}

		public string GetCurrentUrl()
		{
			return this.CurrentUrl;
		}

		/// <summary>
		/// Accepts only the id "TabeWay" and does nothing for it; any other id throws.
		/// </summary>
		public void ActivateTab(string tabId)
		{
			if (tabId != "TabeWay")
			{
				throw new NotImplementedException();
			}
		}
		
		public void GoToUrl(string url, bool addWebServerAdress = true)
		{
			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentNullException("url");
			}

			if (addWebServerAdress)
			{
				// For example "Leads?x=1" becomes the configured server address plus "/Leads?x=1".
				url = ApplicationSettings.WebServerAddress + "/" + url;
			}
			SuspendLayout();
			try
			{
				// Set before the action check, so an action URL also becomes the current URL and
				// triggers a ribbon refresh.
				CurrentUrl = url;
				UrlBuilder urlBuilder = new UrlBuilder(url);
				ParameterCollection parameters = new ParameterCollection(urlBuilder.Query);
				string action = parameters["action"];
				if (action != null)
				{
					// Actions work on the content already shown and do not replace it.
					PerformAction(action);
					return;
				}

				// The path keeps its leading slash, so Substring(1) turns "/Leads" into the folder
				// name "Leads".
				CreateContent(url, urlBuilder, urlBuilder.Path.Substring(1));
			}
			finally
			{
				ResumeLayout();
			}
		}

		private void PerformAction(string action)
		{
			// Matching is case-insensitive; each known action runs only when the content is a
			// FolderGridBase and otherwise does nothing, while an unknown action throws.
			switch (action.ToLower())
			{
				case "xlsexport":
					FolderGridBase grid = contentControl as FolderGridBase;
					if (grid == null) return;
					grid.XlsExport();
					break;
					
				case "xlstemplateexport":
					FolderGridBase gridForTemplate = contentControl as FolderGridBase;
					if (gridForTemplate == null) return;
					gridForTemplate.XlsTemplateExport();
					break;
					
				case "xmlexport":
					FolderGridBase gridForXml = contentControl as FolderGridBase;
					if (gridForXml == null) return;
					gridForXml.XmlExport();
					break;
					
				case "print":
					FolderGridBase gridForPrint = contentControl as FolderGridBase;
					if (gridForPrint == null) return;
					gridForPrint.BulkPrint(false);
					break;
					
				default:
					throw new InvalidOperationException("'" + action + "' is unknown action type");
			}
		}

		private void CreateContent(string url, UrlBuilder urlBuilder, string folderName)
		{
			Control oldContentControl = contentControl;
			// Title and icon are resolved first; an unsupported folder name makes GetWindowText
			// throw before the old content is touched.
			this.Text = GetWindowText(folderName);
			this.Icon = GetWindowIcon(folderName);
			GUI.Common.Design.DisplayWaitCursor(() =>
				{
					// Until the database is ready the URL is shown in a web browser; once it
					// becomes ready, the next browser navigation is redirected into the native
					// content path.
					if (!ApplicationSettings.IsDatabaseReady)
					{
						WebBrowser browser;
						contentControl = browser = new WebBrowser { Url = new Uri(url) };
						browser.DocumentCompleted += (sender, e) => this.Text = browser.DocumentTitle;
						browser.Navigating += (sender, e) =>
							{
								if (!ApplicationSettings.IsDatabaseReady) return;
								// Cancels the browser navigation and reissues it through GoToUrl;
								// BeginInvoke runs it after the event handler returns, so the
								// browser is not replaced from inside its own event.
								e.Cancel = true;
								string targetUrl = e.Url.AbsoluteUri;
								BeginInvoke((MethodInvoker)(() => GoToUrl(targetUrl, false)));
							};
						return;
					}

					switch (folderName)
					{
						case "jalsaRenFulltextSearch":
						{
							var searchValue = GetFullTextSearcheQueryParameterValue(url);
							// Compares with the last searched value so the combo text and its item
							// list are updated only when the query actually changed.
							bool filtersHasChange = !Equals(this.fulltextSearchComboBoxEditItem.LastSearchedValue, searchValue);
							if (filtersHasChange)
							{
								this.fulltextSearchComboBoxEditItem.EditValue = searchValue;
								this.fulltextSearchComboBoxEditItem.LastSearchedValue = searchValue;
							}

							contentControl = new jalsaRenFullTextSearchOutlookGrid();
							((jalsaRenFullTextSearchOutlookGrid)contentControl).InitializeGrid(FormManager.Instance.ItemStore, searchValue);
							((jalsaRenFullTextSearchOutlookGrid)contentControl).LoadData();

							// Returns from the lambda only, so the new grid is still docked and
							// added below while LoadComboItems is skipped.
							if (!filtersHasChange) return;

							fulltextSearchComboBoxEditItem.LoadComboItems();
							break;
						}
						case "jalsaRenReports":
							contentControl = new ReportsControl();
							((ReportsControl)contentControl).Initialize(FormManager.Instance.ItemStore);
							break;
						case "jalsaRenToday":
							contentControl = new HubViewGrid
							{
								NoItemsInfoText = null,
								ShowNavigator = true
							};
							((HubViewGrid)contentControl).InitGrid(FormManager.Instance.ItemStore, null);
							((HubViewGrid)contentControl).LoadDataAsync();
							break;
						default:
							// Any other folder name is treated as a module folder whose grid is
							// built from the name and the URL query.
							this.contentControl = new OutlookGridBuilder(FormManager.Instance.ItemStore).CreateGrid(folderName, urlBuilder.Query);
							((FolderGridBase)contentControl).LoadData();
							break;
					}
				});

			contentControl.Dock = DockStyle.Fill;
			// The new control is added before the old one is removed and disposed, so the form
			// never has no content between the two steps.
			Controls.Add(contentControl);

			if (oldContentControl != null)
			{
				Controls.Remove(oldContentControl);
				oldContentControl.Dispose();
			}
			
			contentControl.Focus();
		}

		public void RefreshRibbon()
		{
			// Cleared links make the next OnBeforeApplicationMenuPopup rebuild the menu for the
			// current content.
			ApplicationMenu.ClearLinks();

			foreach (var invalidateableItem in GetAllInvalidateableItems(this.ribbonControl))
			{
				invalidateableItem.Invalidate();
			}

			foreach (var menuItemLink in ApplicationMenu.ItemLinks.Where(x => x.Item is IInvalidateableItem))
			{
				menuItemLink.Invalidate();
			}
		}

		/// <summary>
		/// Passes the enabled and visible delegates into the base class fields; a null delegate is
		/// stored as null.
		/// </summary>
		private class ApplicationMenuBarButtonItem : InvalidateableBarButtonItem
		{
			internal ApplicationMenuBarButtonItem(BarManager barManager, Func<bool> enabledHanlder = null, Func<bool> visibleHanlder = null) : base(barManager)
			{
				this.getEnabled = enabledHanlder;
				this.getVisible = visibleHanlder;
			}
		}
		
		private void InitializeRibbonImageCollections()
		{
			if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
			{
				// For example a scale factor of 1.5 gives 48-pixel large and 24-pixel small
				// images; the cast truncates any fraction.
				int bigImagesSize = (int)(32 * DpiProvider.Default.DpiScaleFactor);
				int smallImagesSize = (int)(16 * DpiProvider.Default.DpiScaleFactor);

				this.largeImageCollection.ImageSize = new Size(bigImagesSize, bigImagesSize);
				this.imageCollection.ImageSize = new Size(smallImagesSize, smallImagesSize);
			}
		}

		private void CreateApplicationMenu()
		{
			if (string.IsNullOrEmpty(ribbonControl.ApplicationButtonText))
			{
				this.ribbonControl.ApplicationButtonText = GUI.ResourceManager.GetResourceString("MG_File");
			}
			// The close button is created once and cached in the field, so the popup handler can
			// reattach the same item on each rebuild.
			this.ApplicationMenu.AddItem(this.closeBarButtonItem ?? (this.closeBarButtonItem = CreateCloseBarButton()));
		}

		private void CreateRiboonContent()
		{
			// The ribbon definition is the same XML used for the Outlook add-in, with the GTD
			// panel inserted at its start before deserializing.
			string ribbonXml = jalsaRenResources.LoadStringFromResource(typeof(Connect), "AddinOutlookRibbon.xml");
			AddinsHelper.AddGtdPanel(ref ribbonXml, AddinsHelper.GtdSeparatorPosition.AtTheBegining, false);

			using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(ribbonXml)))
			{
				var customUI = (CustomUI)new XmlSerializer(typeof(CustomUI)).Deserialize(stream);
				foreach (RibbonTab ribbonTab in customUI.Ribbon.Tabs)
				{
					RibbonPage ribbonPage = new RibbonPage();
					if (!string.IsNullOrEmpty(ribbonTab.GetLabel))
					{
						ribbonPage.Text = LabeledRibbonObjectExtensions.GetLabel(ribbonTab, ribbonHelper);
					}

					ribbonControl.Pages.Add(ribbonPage);
					foreach (RibbonGroup ribbonGroup in ribbonTab.Groups)
					{
						InvalidateableRibbonPageGroup ribbonPageGroup = new InvalidateableRibbonPageGroup(ribbonGroup, ribbonHelper);
						ribbonPage.Groups.Add(ribbonPageGroup);
						// Reset for each group, so a separator never carries over into the next
						// group.
						bool beginGroup = false;
						foreach (RibbonObject ribbonObject in ribbonGroup.Controls)
						{
							CreateRibbonControl(ribbonObject, ribbonPageGroup, ref beginGroup);
						}
					}
				}
			}

			// Runs after all pages exist so the saved ribbon state can be applied to them.
			base.LoadRibbonStateFromRegistry(ribbonControl);
		}

		private void CreateRibbonControl(
			RibbonObject ribbonObject, RibbonPageGroup ribbonGroup, ref bool beginGroup)
		{
			BarItem barItem;
			// Checks run in this order and the first matching type wins; a type matching none of
			// them throws.
			if (ribbonObject is RibbonToggleButton)
			{
				barItem = new InvalidateableBarToggleButtonItem(
					ribbonControl.Manager, (RibbonToggleButton)ribbonObject, ribbonHelper);
			}
			else if (ribbonObject is RibbonButton)
			{
				barItem = new InvalidateableBarButtonItem(ribbonControl.Manager, (RibbonButton)ribbonObject, ribbonHelper);
			}
			else if (ribbonObject is RibbonDynamicMenu)
			{
				barItem = new InvalidateableDropDownBarButtonItem(
					ribbonControl.Manager, (RibbonDynamicMenu)ribbonObject, ribbonHelper);
			}
			else if (ribbonObject is RibbonComboBox)
			{
				var invalidateableComboBoxEditItem = new InvalidateableComboBoxEditItem(
					ribbonControl.Manager, (RibbonComboBox)ribbonObject, ribbonHelper);
				if (((RibbonComboBox)ribbonObject).Id == "jalsaRen_QuickSteps_Search")
				{
					this.fulltextSearchComboBoxEditItem = invalidateableComboBoxEditItem;
				}
				barItem = invalidateableComboBoxEditItem;
			}
			else if (ribbonObject is RibbonSeparator)
			{
				// A separator creates no item; it only marks the next item link to begin a new
				// visual group, and consecutive separators yield a single break.
				beginGroup = true;
				return;
			}
			else
			{
				throw new NotImplementedException();
			}
			var labeled = ribbonObject as LabeledRibbonObject;
			if (labeled != null && !string.IsNullOrEmpty(labeled.GetLabel))
			{
				barItem.Caption = LabeledRibbonObjectExtensions.GetLabel(labeled, ribbonHelper);
			}

			var original = ribbonObject as Xml.RibbonControl;
			if (original != null)
			{
				barItem.SuperTip = original.GetSuperTip(ribbonHelper);
				// RibbonStyle is set before SetImage because AssignImageToItem adds a 32-pixel
				// image only for items with the Large flag.
				barItem.RibbonStyle = original.Size == Xml.Enumerations.RibbonControlSize.Small
					? RibbonItemStyles.SmallWithText : RibbonItemStyles.Large;
				SetImage(original, barItem);
			}

			ribbonGroup.ItemLinks.Add(barItem, beginGroup);
			// Consumed by this item, so only the first item after a separator starts a group.
			beginGroup = false;
		}

		private BarButtonItem CreateCloseBarButton()
		{
			// Close button
			BarButtonItem result = new BarButtonItem
			{
				Caption = GUI.ResourceManager.GetResourceString("MI_Close"),
				Description = GUI.ResourceManager.GetResourceString("MI_Close_TOOLTIP"),
				RibbonStyle = RibbonItemStyles.Large,
			};

			// Caption, description and large style must be set first, because the supertip copies
			// the caption and description and the image step reads the style.
			this.CreateBarButtonSuperTipFromCaptionAndDescription(result);
			this.AssignImageToItem(result, "Close");
			// Closing removes the form from the open-forms list through the FormClosed handler
			// OpenForm attaches.
			result.ItemClick += (sender, e) => this.Close();
			return result;
		}

		private void CreateBarButtonSuperTipFromCaptionAndDescription(BarButtonItem closeBarButtonItem)
		{
			closeBarButtonItem.SuperTip = new SuperToolTip();
			var args = new SuperToolTipSetupArgs();
			args.Title.Text = closeBarButtonItem.Caption;
			args.Contents.Text = closeBarButtonItem.Description;
			closeBarButtonItem.SuperTip.Setup(args);
		}

		private void SetImage(IImageRibbonObject ribbonObject, BarItem barItem)
		{
			string imageResourceName = ribbonObject.GetImageResourceName(ribbonHelper);
			if (string.IsNullOrEmpty(imageResourceName))
			{
				return;
			}

			AssignImageToItem(barItem, imageResourceName);
		}

		private void AssignImageToItem(BarItem barItem, string imageResourceName)
		{
			// Every call adds a new bitmap and stores the index that Add returns, so repeated
			// calls for the same name add duplicate images.
			barItem.ImageIndex = imageCollection.Images.Add(jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(imageResourceName, jalsaRen.Resources.IconSizes.Size16));
			if (!barItem.RibbonStyle.HasFlag(RibbonItemStyles.Large))
			{
				return;
			}
			barItem.LargeImageIndex = largeImageCollection.Images.Add(jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(imageResourceName, jalsaRen.Resources.IconSizes.Size32));
		}

		private string GetFullTextSearcheQueryParameterValue(string url)
		{
			// Uri.Query includes the leading "?", so "?q=abc" splits into "?q" and "abc" and
			// Substring(1) yields the key "q".
			var query = new Uri(url).Query;
			if (query.Split('&').Length != 1)
			{
				// Requires exactly one parameter; a query such as "?q=a&x=1" is rejected.
				throw new InvalidOperationException("Full text search query should have just one parameter");
			}

			if (query.Split('=').Length != 2 || query.Split('=')[0].Substring(1) != "q")
			{
				throw new InvalidOperationException("Could not parse full text search query parameter");
			}

			var valueEncoded = query.Split('=')[1];
			// The value is URL-decoded, then escaped for use inside an SQL query.
			return jalsaRen.Core.Utility.EscapeStringForSQLQuery(Uri.UnescapeDataString(valueEncoded ?? string.Empty));
		}

		/// <summary>
		/// Yields lazily, a group before its item links, and only groups or items that implement
		/// IInvalidateableItem.
		/// </summary>
		private IEnumerable<IInvalidateableItem> GetAllInvalidateableItems(DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl)
		{
			foreach (RibbonPage tab in ribbonControl.Pages)
			{
				foreach (RibbonPageGroup group in tab.Groups)
				{
					var invalidateableGroup = group as IInvalidateableItem;
					if (invalidateableGroup != null)
					{
						yield return invalidateableGroup;
					}
					foreach (BarItemLink barItemLink in group.ItemLinks)
					{
						var ribbonButton = barItemLink.Item as IInvalidateableItem;
						if (ribbonButton != null)
						{
							yield return ribbonButton;
						}
					}
				}
			}
		}

		private string GetNewItemDescription(string folderName)
		{
			switch (folderName)
			{
				case "Leads":
					return this.GetResourceString("SUPERTIP_NEW_LEAD");
				case "Projects":
					return this.GetResourceString("SUPERTIP_NEW_PROJECT");
				case "Companies":
					return this.GetResourceString("SUPERTIP_NEW_COMPANY");
				case "Contacts":
					return this.GetResourceString("SUPERTIP_NEW_CONTACT");
				case "Tasks":
					return this.GetResourceString("SUPERTIP_NEW_TASK");
				case "Documents":
					return this.GetResourceString("SUPERTIP_NEW_DOCUMENT");
				case "Emails":
					return this.GetResourceString("SUPERTIP_NEW_EMAIL");
				case "WorkReports":
					return this.GetResourceString("SUPERTIP_NEW_WORK_REPORT");
				case "Carts":
					return this.GetResourceString("SUPERTIP_NEW_CART");
				case "Goods":
					return this.GetResourceString("SUPERTIP_NEW_GOOD");
				case "SalePrices":
					return this.GetResourceString("SUPERTIP_NEW_SALE_PRICE");
				case "Journal":
				case "Marketing":
					// Both keys are built by upper-casing the folder name, e.g.
					// "SUPERTIP_NEW_JOURNAL"; any table not listed makes the menu popup throw.
					return this.GetResourceString("SUPERTIP_NEW_" + folderName.ToUpper());
				default:
					throw new InvalidOperationException("'" + folderName + "' is not supported");
			}
		}

		private string GetWindowText(string folderName)
		{
			// Known module folders get the module's friendly name; the three built-in pages use
			// fixed resource titles and any other name throws.
			if (ObjectTypeItem.IsFolderNameCorrect(folderName))
			{
				return ApplicationSettings.ApplicationTitle + @" - " + ModuleManager.GetModuleFriendlyName(folderName);
			}

			switch (folderName)
			{
				case "jalsaRenToday":
					return ApplicationSettings.ApplicationTitle + @" - " + this.GetResourceString("HTMLPAGE_TODAY_TITLE");
				
				case "jalsaRenReports":
					return ApplicationSettings.ApplicationTitle + @" - " + this.GetResourceString("HTMLPAGE_REPORTS_TITLE");

				case "jalsaRenFulltextSearch":
					return ApplicationSettings.ApplicationTitle + @" - " + this.GetResourceString("HTMLPAGE_FULLTEXTSEARCH_TITLE");
				default:
					throw new NotImplementedException();
			}
		}

		private Icon GetWindowIcon(string folderName)
		{
			if (ObjectTypeItem.IsFolderNameCorrect(folderName))
			{
				return jalsaRen.Resources.ResourceManager.Instance.GetIcon(folderName);
			}

			switch (folderName)
			{
				case "jalsaRenReports":
					return jalsaRen.Resources.ResourceManager.Instance.GetIcon("Reports");
				case "jalsaRenToday":
					return jalsaRen.Resources.ResourceManager.Instance.GetIcon("Hub");
				default:
					// Unlike GetWindowText, unknown names fall back to the base window icon
					// instead of throwing.
					return base.GetWindowIcon();
			}
		}

		private void OnBeforeApplicationMenuPopup(object sender, CancelEventArgs e)
		{
			// A non-empty menu was built earlier for the current content, so only its item states
			// are re-evaluated.
			if (!ApplicationMenu.ItemLinks.IsEmpty())
			{
				foreach (var menuLink in ApplicationMenu.ItemLinks)
				{
					var invalidateableItem = ((BarButtonItemLink)menuLink).Item as IInvalidateableItem;
					if (invalidateableItem is null)
					{
						continue;
					}
					
					invalidateableItem.Invalidate();
				}
				return;
			}
			
			Control control = this.contentControl;
			var dataGrid = control as IDataGrid;
			if (dataGrid != null)
			{
				if (dataGrid.IsCustomMenuSupported)
				{
					DXMenuItem newButton = dataGrid.CreateNewMenuItem();
					if (newButton != null)
					{
						// The Users table never gets a new-item button, even when the grid offers
						// one.
						if (dataGrid.TableName != "Users")
						{
							// Enabled state is re-checked against the user's permission to create
							// items in the grid's module.
							ApplicationMenuBarButtonItem newButtonBarItem = 
								new ApplicationMenuBarButtonItem(ribbonControl.Manager, () => PermissionsManager.Create(FormManager.Instance.ItemStore).CanCreateItemsInModule(dataGrid.TableName))
							{
								Caption = newButton.Caption,
								Enabled = newButton.Enabled,
								Description = GetNewItemDescription(dataGrid.TableName),
								RibbonStyle = RibbonItemStyles.Large
							};
							newButtonBarItem.ItemClick +=
							(itemClickSender, itemClickArgs) => GUI.Common.Design.DisplayWaitCursor(() => WindowManager.NewWindow(dataGrid.TableName));
							CreateBarButtonSuperTipFromCaptionAndDescription(newButtonBarItem);
							AssignImageToItem(newButtonBarItem, "NewRecord");
							ApplicationMenu.ItemLinks.Add(newButtonBarItem);
						}
					}
					
					DXMenuItem bulkPrintItem = dataGrid.CreateBulkPrintMenuItem();
					if (bulkPrintItem != null)
					{
						// Enabled only while all rows can be exported and visible only while the
						// grid shows at least one row.
						ApplicationMenuBarButtonItem bulkPrintBarItem = new ApplicationMenuBarButtonItem(ribbonControl.Manager,
							() => dataGrid.CanExportAllRows(),
							() => dataGrid.VisibleRowsCount != 0)
						{
							Caption = bulkPrintItem.Caption,
							Description = this.GetResourceString("BulkPrintSupertip"),
							RibbonStyle = RibbonItemStyles.Large
						};
						bulkPrintBarItem.ItemClick += (itemClickSender, itemClickArgs) => dataGrid.BulkPrint(false);
						CreateBarButtonSuperTipFromCaptionAndDescription(bulkPrintBarItem);
						AssignImageToItem(bulkPrintBarItem, "BulkPrint");
						ApplicationMenu.ItemLinks.Add(bulkPrintBarItem);
					}
				}
			}

			// The cached close button is added last with a group break separating it from the grid
			// commands.
			ApplicationMenu.ItemLinks.Add(closeBarButtonItem, true);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape closes the window, and returning true marks the key as handled.
			if (keyData == Keys.Escape)
			{
				this.Close();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
