/*
 * Runs a wizard form that imports rows from an Excel or CSV file: it maps file columns to target
 * fields, runs the import on a background worker, and then shows either a summary or a page for
 * correcting invalid data. Navigation goes through the CurrentDialogState setter, which swaps the
 * page in innerControlContainer through UpdateDialog and GetInnerControl and rebuilds the bottom
 * buttons from descriptors each page supplies. OnLoad must run first: a setup thread waits for
 * settings synchronization, builds the import fields provider and only then enters the
 * columns-mapping state. The mapping and progress pages are cached and reused, while invalid-data
 * and summary pages are created anew. The import result, field provider and worker are shared
 * between the UI thread and worker threads, and failures and completion are marshalled back to the
 * form.
 */
namespace jalsaRen.Core.GUI.DataImport
{
    using DevExpress.Utils;
    using DevExpress.Utils.Svg;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.FluentDesignSystem;
    using DevExpress.XtraBars.Navigation;
    using jalsaRen.Core.Collections;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.DataImporter;
    using jalsaRen.Core.DataImporter.Data;
    using jalsaRen.Core.DataImporter.ImportResults;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.DataImport.Controls;
    using jalsaRen.Core.GUI.DataImport.Interfaces;
    using jalsaRen.Core.GUI.DataImport.Pages;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Interfaces.DataImport;
    using jalsaRen.Core.Interfaces.DataImport.Interfaces;
    using jalsaRen.Core.Threading;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    using jalsaRen.Resources;

    public class DataImportDialog : FluentDesignFormBase
    {
        /// <summary>
        /// Unscaled gap in pixels between the two option checkboxes when both are shown; it is
        /// DPI-scaled before use in InnerPageInitializationCompleted.
        /// </summary>
        private const int CHECKBOXES_VERTICAL_PADDING = 4;

        /// <summary>
        /// Builds the fields provider and the importer; both creation calls happen off the UI
        /// thread (setup thread and import worker).
        /// </summary>
        private readonly IImportServicesFactory importServicesFactory;
        /// <summary>
        /// Owned by the dialog from construction on: Dispose disposes it, so the caller must not
        /// use this store after the dialog is disposed.
        /// </summary>
        private readonly IUserLicenseLocalItemStore itemStore;
        /// <summary>
        /// Created once per dialog from the file name and shared by the mapping page and the
        /// importer, which reads from it inside the worker.
        /// </summary>
        private readonly ExcelDataReader dataReader;
        private DialogState currentDialogState;
        /// <summary>
        /// Cached mapping page, created on first entry to ColumnsMapping and kept undisposed so the
        /// user's mappings survive a return from processing.
        /// </summary>
        private ColumnsMappingPage columnsMappingControl;
        /// <summary>
        /// Cached progress page; DisposeOfPreviousInnerControl clears it once no import worker is
        /// still running, so the next DataProcessing state builds a fresh one.
        /// </summary>
        private ImportProgressReportingPage importProgressReportingPage;
        /// <summary>
        /// Assigned on the setup thread started in OnLoad; until that thread reaches ColumnsMapping
        /// it is null, and members that read Fields directly depend on it being set.
        /// </summary>
        private IImportFieldsProvider importFieldsProvider;
        /// <summary>
        /// Written by the import worker and read in OnImportDataCompleted and by the summary page;
        /// reset to null at the start of every import.
        /// </summary>
        private IImportResult importResult;

        /// <summary>
        /// The chained constructor saves the window position only when neither a default size nor a
        /// default location is given, so explicit defaults are not overwritten by a saved position.
        /// </summary>
        public DataImportDialog(string fileName, IUserLicenseLocalItemStore itemStore, IImportServicesFactory importServicesFactory, Size? defaultWindowSize = null, Point? defaultWindowLocation = null)
            : this(defaultWindowSize == null && defaultWindowLocation == null)
        {
            // An empty file name is rejected as well as null, both reported as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (importServicesFactory == null)
            {
                throw new ArgumentNullException(nameof(importServicesFactory));
            }

            this.itemStore = itemStore;
            this.importServicesFactory = importServicesFactory;
            this.DefaultWindowSize = defaultWindowSize;
            this.DefaultWindowLocation = defaultWindowLocation;

            // The reader is created before the event is hooked, so access errors raised later
            // during reading reach OnDataReaderFileAccessError and the user can choose to retry.
            this.dataReader = this.CreateDataReader(fileName);
            this.dataReader.FileAccessError += this.OnDataReaderFileAccessError;
        }

        /// <summary>
        /// Builds the UI only; the public constructor adds the file reader and services. In the
        /// designer it stops after skin setup so no resources or event handlers are touched.
        /// </summary>
        protected DataImportDialog(bool savePosition = true)
            : base(savePosition)
        {
#pragma warning disable WFO5001
            this.InitializeComponent();
#pragma warning restore WFO5001
            this.SetImportDialogSkin();

            // DevExpress AccordionControl doesn't render header card correctly with AcrylicAccent enabled
            this.EnableAcrylicAccent = false;

            if (this.DesignMode) // do not initialize non-UI field and events in designer
            {
                return;
            }

            this.HeaderElement.Text = ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL");
            this.InfoTextElement.Text = ResourceManager.GetResourceString("ColumnsMappingHeader");

            // The SVG is drawn at 150x150 with full colorization;
            // OnAccordionControlCustomDrawElement centres it horizontally in its element.
            var excelIcon = ResourceManager.Instance.GetScalableBitmap("DataImportFromExcel");
            this.IconElement.ImageOptions.SvgImage = excelIcon.SvgImage;
            this.IconElement.ImageOptions.SvgImageSize = new Size(150, 150);
            this.IconElement.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;

            // Both handlers replace default accordion rendering and keep the info text element
            // sized so the icon fits below it.
            this.accordionControl.CustomDrawElement += this.OnAccordionControlCustomDrawElement;
            this.accordionControl.ClientSizeChanged += this.OnAccordionControlClientSizeChanged;
        }

        protected override Point? DefaultWindowLocation { get; }

        protected override Size? DefaultWindowSize { get; }

        protected override void OnLocationChanged(System.EventArgs e)
        {
            base.OnLocationChanged(e);
        }

        /// <summary>
        /// True only when some import field is a workflow field and the user left the ignore
        /// checkbox unchecked; read by ImportData to configure the importer.
        /// </summary>
        internal bool ProcessWorkflowActions => this.IsWorkflowSupported() && !this.chbIgnoreWorkflowActions.Checked;

        internal bool CreateCompanyWhileImportingContacts => this.chbCreateCompaniesAlongWithContacts.Checked;

        /// <summary>
        /// Assigning a state rebuilds the visible page at once; a failure while rebuilding is
        /// logged and the dialog falls back to the Finished state by assigning the setter again.
        /// </summary>
        internal DialogState CurrentDialogState
        {
            get
            {
                return this.currentDialogState;
            }

            set
            {
                this.currentDialogState = value;
                try
                {
                    // The page switch can be slow (page creation, cache purge), so it runs under
                    // the wait cursor.
                    GUI.Common.Design.DisplayWaitCursor(() =>
                {
                    this.UpdateDialog(value);
                });
                }
                catch (Exception e)
                {
                    Logger.LogError("Error occured during excel data import", e);
                    this.CurrentDialogState = DialogState.Finished;
                }
            }
        }

        /// <summary>
        /// Non-null only while an import runs; OnImportDataCompleted disposes it and sets it back
        /// to null, and cancel and Dispose abort it through this reference.
        /// </summary>
        internal StaBackgroudWorker ImportDataBackgroundWorker { get; private set; }

        /// <summary>
        /// Finds the single page among the container's controls; returns null when only the
        /// progress panel is present, and SingleOrDefault throws if two pages are present at once.
        /// </summary>
        private IDataImportDialogPage CurrentPage => this.innerControlContainer.Controls.OfType<IDataImportDialogPage>().SingleOrDefault();

        /// <summary>
        /// Picks the skin from the persisted visual style setting rather than the live one; Classic
        /// maps to the dark grey Office scheme, Modern to a named custom skin, and any other value
        /// throws NotImplementedException.
        /// </summary>
        private void SetImportDialogSkin()
        {
            // get values from settings as skin name is loaded asynchronously. To view changed skin you have to restart app.
            string skinName = ApplicationSettings.ApplicationVisualStyle switch
            {
                Core.Enums.ApplicationVisualStyle.Classic => Office2019.GetOfficeSkinName(Common.Enums.Office2016Schemes.DarkGrey),
                Core.Enums.ApplicationVisualStyle.Modern => "jalsaRen-CRM Office Modern White",
                _ => throw new NotImplementedException(),
            };

            // use custom skin, to overide transparancy theme color
            if (!FluentDesignFormCompatibleSkins.Skins.Contains(skinName))
            {
                // Registering the skin only once keeps the compatible-skins list free of
                // duplicates across repeated dialog openings.
                FluentDesignFormCompatibleSkins.Skins.Add(skinName);
            }

            this.LookAndFeel.UseDefaultLookAndFeel = false; // overide default look and feel applied by default when FluentDesignForm class is used
            this.LookAndFeel.SetSkinStyle(skinName); // change look and feel of this form to mainform
        }

        /// <summary>
        /// Marking every element handled replaces the control's own drawing entirely, so headers,
        /// text and the icon appear only as drawn here.
        /// </summary>
        private void OnAccordionControlCustomDrawElement(object sender, CustomDrawElementEventArgs e)
        {
            e.Handled = true;

            // Horizontal inset for text, DPI-scaled from 20 pixels at 96 DPI.
            float margin = DevExpressGuiHelper.GetDpiScaledSize(20f);

            switch (e.Element.Style)
            {
                case ElementStyle.Group:
                    {
                        var font = e.Appearance.Font;
                        var color = e.Appearance.ForeColor;

                        // Group text is drawn at the top edge of the element, shifted right by the
                        // margin from where the control would place it.
                        float x = e.ObjectInfo.TextBounds.X + margin;
                        float y = 0;

                        e.Cache.DrawString(e.Element.Text, font, e.Cache.GetSolidBrush(color), x, y);

                        break;
                    }

                case ElementStyle.Item:
                    {
                        if (e.Element.ImageOptions.SvgImage == null)
                        {
                            var font = e.Appearance.Font;
                            var color = e.Appearance.ForeColor;

                            // The text box is inset symmetrically: with TextBounds.X 10, margin 20
                            // and header width 300, the text starts at x 30 and is 300 - 60 = 240
                            // wide.
                            var bounds = new RectangleF(
                                e.ObjectInfo.TextBounds.X + margin,
                                e.ObjectInfo.HeaderBounds.Y,
                                e.ObjectInfo.HeaderBounds.Width - ((e.ObjectInfo.TextBounds.X + margin) * 2),
                                e.ObjectInfo.HeaderBounds.Height
                            );

                            e.Cache.DrawString(e.Element.Text, font, e.Cache.GetSolidBrush(color), bounds);
                        }
                        else
                        {
                            // Items with an SVG are centred horizontally: a header 300 wide and an
                            // image 150 wide give x = (300 - 150) / 2 = 75, keeping the image's
                            // own y and size.
                            var bounds = new Rectangle(
                                (e.ObjectInfo.HeaderBounds.Width - e.ObjectInfo.ImageBounds.Width) / 2,
                                e.ObjectInfo.ImageBounds.Y,
                                e.ObjectInfo.ImageBounds.Width,
                                e.ObjectInfo.ImageBounds.Height
                            );

                            e.Cache.DrawImage(e.ObjectInfo.Image, bounds);
                        }

                        break;
                    }
            }
        }

        private void OnAccordionControlClientSizeChanged(object sender, System.EventArgs e)
        {
            this.UpdateElementsHeight();
        }

        /// <summary>
        /// Sizes InfoTextElement so the elements fill the accordion's height. It sums the heights
        /// taken by InfoTextElement's offset and by IconElement, subtracts them and a scaled margin
        /// from the view height, and assigns the rest to InfoTextElement.Height.
        /// </summary>
        private void UpdateElementsHeight()
        {
            AccordionControlViewInfo viewInfo = this.accordionControl.GetViewInfo() as AccordionControlViewInfo;

            // No layout yet means no element bounds to measure, so the height stays as it is.
            if (viewInfo.ElementsInfo.Count == 0)
            {
                return;
            }

            int elementsHeight = 0;

            // due to rare and unpredictable issue staff members don't have distance between them which causes some of them intersecting. So approximation must be made.
            int approximationDistance = viewInfo.GetElementInfo(this.accordionControl.Elements[1]).HeaderBounds.Y - viewInfo.GetElementInfo(this.accordionControl.Elements[0]).HeaderBounds.Height;

            int i = -1;

            foreach (AccordionControlElement element in this.accordionControl.Elements)
            {
                i++;

                switch (element.Name)
                {
                    // Matching on element names relies on the designer setting Name to nameof(...)
                    // for these two elements; HeaderElement is counted only through the offset of
                    // InfoTextElement.
                    case nameof(this.InfoTextElement):
                        AccordionElementBaseViewInfo headerElement = viewInfo.GetElementInfo(element) as AccordionElementBaseViewInfo;
                        elementsHeight += headerElement.HeaderBounds.Y + approximationDistance;
                        break;

                    case nameof(this.IconElement):
                        AccordionElementBaseViewInfo accordionElement = viewInfo.GetElementInfo(element) as AccordionElementBaseViewInfo;
                        elementsHeight += approximationDistance + accordionElement.HeaderBounds.Height;
                        break;

                    default:
                        break;
                }
            }

            int margin = DevExpressGuiHelper.GetDpiScaledSize(30);

            // Example: view height 678, InfoTextElement at y 64, gap 4, IconElement header 160,
            // margin 30 give 678 - ((64 + 4) + (4 + 160)) - 30 = 416.
            int iconHeight = viewInfo.Bounds.Height - elementsHeight - margin;

            // there is an issue when form is display on a screen with different dpi than one currently used on UI. To fix it we need to recalculate value for icon height.
            if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
            {
                // Under a higher DPI scale the measured pixels are converted back to unscaled
                // units; with factor 1.5, 416 becomes 277 after rounding.
                iconHeight = Convert.ToInt32(iconHeight / DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);
            }

            this.InfoTextElement.Height = iconHeight;
        }

        /// <summary>
        /// The title follows the current page, falling back to the import menu caption while no
        /// page is shown.
        /// </summary>
        public override string GetWindowTitle()
        {
            return this.CurrentPage == null
                ? ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL")
                : this.CurrentPage.GetTitle();
        }

        protected override Icon GetWindowIcon()
        {
            return jalsaRen.Resources.ResourceManager.Instance.GetIcon("ImportXls");
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Applied here rather than in the constructor because the default size is only known
            // after the base constructor has run and the handle is being created.
            if (this.DefaultWindowSize != null)
            {
                this.Size = this.DefaultWindowSize.Value;
            }
        }

        /// <summary>
        /// Starts the setup work off the UI thread so the form can paint its progress panel while
        /// settings synchronize and the fields provider is built.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The delegate is multicast: each += appends a step, and invoking it runs the steps in
            // the order they were added, so waiting always comes before provider creation and the
            // switch to ColumnsMapping comes last.
            ThreadStart setupThreadStart = () => { };
            if (!ManagerThreadRunSynchronizeOptions())
            {
                setupThreadStart += () =>
                {
                    // Polls every 500 ms until application settings report synchronized; there is
                    // no timeout, so only aborting the thread ends the wait early.
                    while (!ManagerThreadRunSynchronizeOptions())
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                };
            }

            setupThreadStart += () =>
            {
                try
                {
                    this.importFieldsProvider = this.importServicesFactory.CreateImportFieldsProvider(this.itemStore);
                    // Seeds the company-creation checkbox with the stored global setting before
                    // the mapping page appears.
                    this.chbCreateCompaniesAlongWithContacts.PreferedValue = new GlobalSettingsManager(this.itemStore).CreateCompanyWhileImportingContactFromOutlook;
                }
                catch (ThreadAbortException taex)
                {
                    Logger.LogDebug("Thread is being aborted", taex);
                }
            };

            // The state change rebuilds controls, so it is marshalled to the UI thread with
            // Invoke.
            setupThreadStart += () => { this.Invoke((MethodInvoker)(() => { this.CurrentDialogState = DialogState.ColumnsMapping; })); };

            var thread = jalsaRen.Core.Threading.Thread.RunInNewThread(setupThreadStart);

            // Aborts the setup thread if the form closes or is disposed while it is still waiting
            // or building the provider; both events are hooked because either may come first.
            void AbortSetupThread(object sender, System.EventArgs args)
            {
                if (thread.IsAlive)
                {
                    thread.Abort();
                }
            }

            this.FormClosing += AbortSetupThread;
            this.Disposed += AbortSetupThread;
        }

        private ExcelDataReader CreateDataReader(string fileName)
        {
            // The extension test is case-insensitive through ToLower: "Data.CSV" gets a CSV
            // reader, while any other extension, or none, gets the Excel reader.
            if (Path.GetExtension(fileName).ToLower() == ".csv")
            {
                return new CsvDataReader(fileName);
            }

            return new ExcelDataReader(fileName);
        }

        /// <summary>
        /// Rebuilds all four buttons from the page's descriptors; clearing AcceptButton and
        /// CancelButton first means only the new page's accept and cancel kinds stay assigned.
        /// </summary>
        private void UpdateButtons(IDataImportDialogPage page)
        {
            // asigning button.DialogResult which is different from Ok to AcceptButton of form causes the form to close.
            this.AcceptButton = null;
            this.CancelButton = null;

            this.ConfigureButton(this.btnProcess, page.ProcessButton, this.OnProcessButtonClick);
            this.ConfigureButton(this.btnCancel, page.CancelButton, this.OnCancelButtonClick);
            this.ConfigureButton(this.barButtonItemBack, page.BackButton);
            this.ConfigureButton(this.btnSpecial, page.SpecialButton);
        }

        /// <summary>
        /// A null descriptor hides the button. Otherwise the translation key is stored on the
        /// button and its text resolved from it, Enabled comes from the descriptor, and old click
        /// handlers are removed so handlers from earlier pages never stack up.
        /// </summary>
        private void ConfigureButton(IImportDialogButton button, ImportDialogButtonDescriptor buttonDescriptor, EventHandler defaultClickEventHandler = null)
        {
            if (buttonDescriptor == null)
            {
                button.Visible = false;
                return;
            }

            button.Text = this.GetResourceString(button.Translate = buttonDescriptor.TranslationKey);

            button.Enabled = buttonDescriptor.Enabled;
            button.Visible = true;

            // DialogResult, accept and cancel roles exist only on DataImportDialogButton; the bar
            // item used as the back button gets text, state and click handler only.
            if (button is DataImportDialogButton dataImportDialogButton)
            {
                dataImportDialogButton.DialogResult = buttonDescriptor.DialogResult;
                dataImportDialogButton.Invalidate();

                if (buttonDescriptor.ButtonKind == ButtonKind.Accept)
                {
                    this.AcceptButton = dataImportDialogButton;
                }

                if (buttonDescriptor.ButtonKind == ButtonKind.Cancel)
                {
                    this.CancelButton = dataImportDialogButton;
                }
            }

            button.RemoveClickEventHandler();

            // The descriptor's own click handler wins over the default; the back and special
            // buttons have no default.
            button.Click += buttonDescriptor.ClickEventHandler ?? defaultClickEventHandler;
        }

        /// <summary>
        /// Swaps the visible page for the given state. The old page is removed first and the
        /// progress panel shown, layout is suspended while the new page and header are set up, and
        /// the new page is added to the container last; ResumeLayout runs even if any step throws.
        /// </summary>
        private void UpdateDialog(DialogState newDialogState)
        {
            try
            {
                this.DisposeOfPreviousInnerControl();
                this.Invalidate();

                this.SuspendLayout();

                var newInnerControl = this.GetInnerControl(newDialogState);

                this.SetWindowTitle();
                this.InfoTextElement.Text = newInnerControl.HeaderText;

                this.UpdateElementsHeight();

                // The page's info text color is applied to the normal and hovered states, and the
                // override is switched on only when the color is not Color.Empty, so an empty
                // color falls back to the skin's color.
                this.InfoTextElement.Appearance.Normal.Options.UseForeColor = (this.InfoTextElement.Appearance.Normal.ForeColor = newInnerControl.PageInfoTextColor) != Color.Empty;
                this.InfoTextElement.Appearance.Hovered.Options.UseForeColor = (this.InfoTextElement.Appearance.Hovered.ForeColor = newInnerControl.PageInfoTextColor) != Color.Empty;

                this.UpdateButtons(newInnerControl);
                // The process button stays disabled until the page reports that it is initialized,
                // at which point UpdateButtons applies the descriptor's Enabled value again.
                this.btnProcess.Enabled = false;

                // An initialized page is finished at once; otherwise finishing waits for its
                // InitializationCompleted event, and the progress panel stays visible until then.
                if (newInnerControl.IsInitialized)
                {
                    this.InnerPageInitializationCompleted(newInnerControl);
                }
                else
                {
                    newInnerControl.InitializationCompleted += this.OnInnerPageInitializationCompleted;
                }

                this.innerControlContainer.Controls.Add(newInnerControl);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Maps a state to its page. The mapping and progress pages are created once and then
        /// reused; the invalid-data and summary pages are new on every call; any other state throws
        /// NotImplementedException.
        /// </summary>
        private DataImportDialogPageBase GetInnerControl(DialogState newDialogState)
        {
            switch (newDialogState)
            {
                case DialogState.ColumnsMapping:
                    // Purging the provider's cache on every entry to mapping drops data left from
                    // an earlier import attempt.
                    this.importFieldsProvider?.PurgeCache();

                    this.btnProcess.Enabled = this.columnsMappingControl?.IsAnyExcelFieldMappedToJalsarenField() ?? false;

                    return this.columnsMappingControl ?? (this.columnsMappingControl = this.CreateColumnMappingsPage());

                case DialogState.DataProcessing:
                    return this.importProgressReportingPage ?? (this.importProgressReportingPage = new ImportProgressReportingPage());

                case DialogState.ErrorOccured:
                    return new InvalidDataPage();

                case DialogState.Finished:
                    // The summary page receives the result stored by the last import, or the
                    // substitute result set when the worker failed.
                    return new ImportSummaryPage(this.itemStore, this.importResult);

                default:
                    throw new NotImplementedException();
            }
        }

        private ColumnsMappingPage CreateColumnMappingsPage()
        {
            var colMapping = new ColumnsMappingPage(this.dataReader, this.importFieldsProvider, PermissionsManager.Create(this.itemStore));
            colMapping.MappingChanged += this.OnColumnsMappingChanged;

            return colMapping;
        }

        /// <summary>
        /// Shows the progress panel and removes every page from the container; the panel stays
        /// visible until the next page finishes initializing.
        /// </summary>
        private void DisposeOfPreviousInnerControl()
        {
            this.progressPanel.Visible = true;
            if (this.innerControlContainer.Controls.IsEmpty())
            {
                return;
            }

            // ToArray copies the pages first because the loop removes them from the same Controls
            // collection.
            foreach (Control currentInnerControl in this.innerControlContainer.Controls.OfType<IDataImportDialogPage>().ToArray())
            {
                this.innerControlContainer.Controls.Remove(currentInnerControl);

                if ((currentInnerControl is IDisposable) == false)
                {
                    continue;
                }

                // The mapping page is cached in columnsMappingControl and must survive, so it is
                // removed but never disposed.
                if (currentInnerControl is ColumnsMappingPage)
                {
                    continue;
                }

                if (currentInnerControl is ImportProgressReportingPage)
                {
                    // While the import worker is still running and not aborted, the progress page
                    // stays alive because the importer keeps reporting progress into it.
                    if (this.ImportDataBackgroundWorker?.IsBusy == true && this.ImportDataBackgroundWorker?.IsAborted == false)
                    {
                        continue;
                    }

                    // Clearing the cache means GetInnerControl builds a fresh progress page for
                    // the next import.
                    this.importProgressReportingPage = null;
                }

                (currentInnerControl as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// Starts the import on a background worker. CurrentPage must already be the progress page,
        /// because the worker is bound to it and the importer reports progress through it, so the
        /// caller switches to DataProcessing before calling this.
        /// </summary>
        internal void ImportData()
        {
            this.importResult = null;
            this.ImportDataBackgroundWorker = new StaBackgroudWorker(this.CurrentPage as Control) { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            this.ImportDataBackgroundWorker.DoWork += (sender, e) =>
            {
                // Field processors are released and mappings reapplied on every run, so a retry
                // after the invalid-data page starts from the latest mapping.
                this.ReleaseImportProcessorsOnImportFields(this.importFieldsProvider);
                this.UpdateImportFieldsMapping(this.importFieldsProvider);

                // The importer works on its own cached item store, disposed when the import
                // returns or throws.
                using (var itemStore = DataStorage.CreateCachedItemStore(true, null, null, "ImportFromExcel"))
                {
                    // The cast to IProgressReporter relies on CurrentPage being the progress page;
                    // the cast to Importer requires the factory to return that concrete type.
                    var importer = this.importServicesFactory.CreateImporter(itemStore, this.importFieldsProvider, new ImportBusinessObjectFactory(itemStore), (IProgressReporter)this.CurrentPage);
                    importer.ProcessWorkflowActions = this.ProcessWorkflowActions;
                    importer.CreateCompanyWhileImportingContacts = this.CreateCompanyWhileImportingContacts;
                    ((Importer)importer).ImportProcessFailed += this.OnImportProcessFailed;

                    // Runs on the worker thread; ImportProcessFailed may fire from inside this
                    // call, and its handler marshals back to the UI thread.
                    this.importResult = importer.Import(this.dataReader, this.columnsMappingControl.ExcelDataTableName);
                }
            };

            this.ImportDataBackgroundWorker.RunWorkerCompleted += this.OnImportDataCompleted;

            using (new SynchronizationSuspender()) // starting background work tries to use synchronized methods somethimes and results in system hanging, so we are manually suspending synchronization
            {
                this.ImportDataBackgroundWorker.RunWorkerAsync(null);
            }
        }

        /// <summary>
        /// Only leaving ColumnsMapping is checked: with unrecognized columns left, the user must
        /// answer Yes to go on, and then those columns are marked as not imported; any other answer
        /// keeps the dialog where it is.
        /// </summary>
        private bool ValidateTransitionToNewDialogState(DialogState currentDialogState)
        {
            if (currentDialogState == DialogState.ColumnsMapping && !this.columnsMappingControl.IsAllFieldsProcessed())
            {
                var answer = Common.MessageBoxHelper.Ask(this.GetResourceString("SomeOfTheFieldsAreUnrecognized"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (answer != DialogResult.Yes)
                {
                    return false;
                }

                this.columnsMappingControl.SetAllUnrecognizedFieldsToBeNotImported();
            }

            return true;
        }

        /// <summary>
        /// Copies the page's mapping onto every field by internal name; TryGetValue leaves its out
        /// value at the default when a name is missing, so unmapped fields have any earlier mapping
        /// cleared.
        /// </summary>
        private void UpdateImportFieldsMapping(IImportFieldsProvider importFieldsProvider)
        {
            var mappedFields = this.columnsMappingControl.GetMappedFields();

            foreach (var field in importFieldsProvider.Fields)
            {
                var fieldDefinition = (ImportFieldDefinition)field;
                mappedFields.TryGetValue(fieldDefinition.InternalName, out var mappedExcelField);
                fieldDefinition.MappedExcelField = mappedExcelField;
            }
        }

        /// <summary>
        /// Shows the explanation tooltip only when the company checkbox is visible, disabled, has
        /// tooltip text, is under the mouse, and no hint is already visible; each check returns
        /// early so the hint is not shown again on every mouse move.
        /// </summary>
        private void UpdateSettingsToolTipVisibility(Point mouseLocation)
        {
            if (!this.chbCreateCompaniesAlongWithContacts.Visible)
            {
                return;
            }

            if (this.chbCreateCompaniesAlongWithContacts.Enabled || string.IsNullOrEmpty(this.chbCreateCompaniesAlongWithContacts.ToolTip))
            {
                return;
            }

            if (this.ControlsPanel.GetChildAtPoint(mouseLocation) != this.chbCreateCompaniesAlongWithContacts)
            {
                return;
            }

            if (this.toolTipController.IsHintVisible)
            {
                return;
            }

            this.toolTipController.ShowHint(new ToolTipControlInfo(new object() /*this is needed, because toolTipController does not show hint if object is empty (default)*/, this.chbCreateCompaniesAlongWithContacts.ToolTip, ToolTipIconType.Hand));
        }

        /// <summary>
        /// Releases processors on every field, but only when at least one field has a processor;
        /// with none present nothing is touched.
        /// </summary>
        private void ReleaseImportProcessorsOnImportFields(IImportFieldsProvider importFieldsProvider)
        {
            static bool IsProcessorPresentOnCustomField(IImportFieldDefinition importFieldDefinition)
            {
                return ((ImportFieldDefinition)importFieldDefinition).Processor != null;
            }

            static void ReleaseImportProcessor(IImportFieldDefinition importFieldDefinition)
            {
                ((ImportFieldDefinition)importFieldDefinition).Release();
            }

            if (importFieldsProvider.Fields.Any(IsProcessorPresentOnCustomField))
            {
                importFieldsProvider.Fields.ForEach(ReleaseImportProcessor);
            }
        }

        /// <summary>
        /// Reads Fields directly, so it needs importFieldsProvider to have been created by the
        /// setup thread.
        /// </summary>
        private bool IsWorkflowSupported()
        {
            return this.importFieldsProvider.Fields.Any(x => x.IsWorkflowField);
        }

        /// <summary>
        /// Enables processing as soon as any column is mapped. For the Contacts folder, company
        /// creation is allowed only when the company field is mapped; otherwise the checkbox is
        /// disabled and its tooltip says why, and the null tooltip when mapped stops
        /// UpdateSettingsToolTipVisibility from showing a hint.
        /// </summary>
        private void OnColumnsMappingChanged(object sender, ColumnsMappingPage.MappingChangedArgs e)
        {
            this.btnProcess.Enabled = e.IsAnyFieldMapped;

            if (this.importFieldsProvider.FolderName == "Contacts")
            {
                var isCompanyMapped = this.columnsMappingControl?.IsContactsCompanyFieldMapped() ?? false;
                this.chbCreateCompaniesAlongWithContacts.Enabled = isCompanyMapped;
                this.chbCreateCompaniesAlongWithContacts.ToolTip = isCompanyMapped ? null : this.GetResourceString("InnactiveCreateCompanyAllongWithContactSettingToolTip");
            }
        }

        /// <summary>
        /// Tooltip handling applies only on the mapping page, where the option checkboxes can be
        /// shown.
        /// </summary>
        private void OnControlsPanelMouseMove(object sender, MouseEventArgs e)
        {
            if (this.CurrentDialogState != DialogState.ColumnsMapping)
            {
                return;
            }

            this.UpdateSettingsToolTipVisibility(e.Location);
        }

        /// <summary>
        /// Raised on the import worker thread, so the page switch is marshalled to the UI thread;
        /// switching to ErrorOccured creates a new InvalidDataPage, which then becomes CurrentPage
        /// and is loaded with the failure details.
        /// </summary>
        private void OnImportProcessFailed(object sender, ImportProcessFailedArgs e)
        {
            this.SafeInvoke((MethodInvoker)(() =>
            {
                this.CurrentDialogState = DialogState.ErrorOccured;

                InvalidDataPage page = (InvalidDataPage)this.CurrentPage;

                page.LoadImportProcessorResult(e, this.itemStore);
                page.InvalidDataEdited += (_, __) =>
                {
                    // After each edit the button label is recomputed: no records left on the
                    // invalid page gives TryAgain; zero importable records or a disabled button
                    // gives Import; otherwise, e.g. 5 importable records with the button enabled,
                    // PartialImport.
                    this.btnProcess.Enabled = page.IsImportReady(out int recordsAbleToImport, out bool anyRecordOnInvalidPage);
                    string translationKey = !anyRecordOnInvalidPage ? "TryAgain" :
                                            recordsAbleToImport == 0 || !this.btnProcess.Enabled ? "Import" : "PartialImport";
                    this.btnProcess.Text = this.GetResourceString(translationKey);
                    this.btnProcess.Invalidate();
                };
            }));
        }

        /// <summary>
        /// The worker is disposed and cleared first so no other member sees a finished worker. A
        /// closed form stops here, a cancelled run returns to mapping, and an exception is logged
        /// and replaced by a failed result so the summary page always has one.
        /// </summary>
        private void OnImportDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ImportDataBackgroundWorker.Dispose();
            this.ImportDataBackgroundWorker = null;

            if (this.IsDisposed || this.Disposing)
            {
                return;
            }

            if (e.Cancelled)
            {
                this.CurrentDialogState = DialogState.ColumnsMapping;
                return;
            }

            if (e.Error != null)
            {
                Logger.LogError("Unknown error occurred during import from Excel file.", e.Error);
                this.importResult = new UnknownReasonFailImportResult();
            }

            // Only a successful result notifies the rest of the application that data changed.
            if (this.importResult.Result)
            {
                DataStorage.NotifyAboutDataUpdate();
            }

            this.CurrentDialogState = DialogState.Finished;
        }

        /// <summary>
        /// Asks the user on the UI thread whether to retry opening the file; choosing Retry sets
        /// e.Retry so the reader can try again, and Cancel leaves it false.
        /// </summary>
        private void OnDataReaderFileAccessError(object sender, ExcelDataReader.FileAccessErrorArgs e)
        {
            this.SafeInvoke((MethodInvoker)(() =>
            {
                e.Retry = Common.MessageBoxHelper.Inform(this, this.GetResourceString("FileCannotBeOpened"), MessageBoxButtons.RetryCancel) == DialogResult.Retry;
            }));
        }

        private void OnInnerPageInitializationCompleted(object sender, System.EventArgs e)
        {
            this.InnerPageInitializationCompleted((DataImportDialogPageBase)sender);
        }

        /// <summary>
        /// Finishes showing a page: the buttons are rebuilt with the page's final state, the
        /// process button takes focus from another button when it is enabled, the option checkboxes
        /// are shown as needed, and the progress panel is hidden.
        /// </summary>
        private void InnerPageInitializationCompleted(DataImportDialogPageBase page)
        {
            this.UpdateButtons(page);

            if (this.ActiveControl is DevExpress.XtraEditors.BaseButton && this.ActiveControl != this.btnProcess && this.btnProcess.Enabled)
            {
                this.btnProcess.Focus();
            }

            this.chbIgnoreWorkflowActions.Visible = this.ShouldShowWorkflowCheckbox(page);
            this.chbCreateCompaniesAlongWithContacts.Visible = this.ShouldShowCreatingCompaniesWhenImportingContactsCheckbox(page);

            // if both visible, readjust checkbox positions
            if (this.chbIgnoreWorkflowActions.Visible && this.chbCreateCompaniesAlongWithContacts.Visible)
            {
                // Both checkboxes share one location, so they are moved apart: with heights 20 and
                // padding 4 each moves (20 + 4) / 2 = 12, the company checkbox up to y 10 and the
                // workflow checkbox down to y 34.
                int verticalPadding = DevExpressGuiHelper.GetDpiScaledSize(CHECKBOXES_VERTICAL_PADDING);

                this.chbCreateCompaniesAlongWithContacts.Top -= (this.chbCreateCompaniesAlongWithContacts.Height + verticalPadding) / 2;
                this.chbIgnoreWorkflowActions.Top += (this.chbIgnoreWorkflowActions.Height + verticalPadding) / 2;
            }

            this.progressPanel.Visible = false;
            page.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shown only on the mapping page, only when some field is a workflow field, and only for
        /// users in the admin group.
        /// </summary>
        private bool ShouldShowWorkflowCheckbox(DataImportDialogPageBase page)
        {
            if (!IsShowingMappingPage(page))
            {
                return false;
            }

            if (!this.IsWorkflowSupported())
            {
                return false;
            }

            return PermissionsManager.Create(this.itemStore).IsInAdminGroup;
        }

        /// <summary>
        /// Shown only on the mapping page and only when importing into the Contacts folder.
        /// </summary>
        private bool ShouldShowCreatingCompaniesWhenImportingContactsCheckbox(DataImportDialogPageBase page)
        {
            if (!IsShowingMappingPage(page))
            {
                return false;
            }

            return this.importFieldsProvider.FolderName == "Contacts";
        }

        private static bool IsShowingMappingPage(DataImportDialogPageBase page)
        {
            return page is ColumnsMappingPage;
        }

        /// <summary>
        /// Reports whether application settings have finished synchronizing; OnLoad polls it before
        /// building the fields provider.
        /// </summary>
        internal static bool ManagerThreadRunSynchronizeOptions()
        {
            return ApplicationSettings.Synchronized;
        }

        /// <summary>
        /// A button carrying a DialogResult is left to close the dialog through that result; only a
        /// button with DialogResult.None drives the wizard.
        /// </summary>
        private void OnProcessButtonClick(object sender, System.EventArgs e)
        {
            if (((DevExpress.XtraEditors.BaseButton)sender).DialogResult != DialogResult.None)
            {
                return;
            }

            if (!this.ValidateTransitionToNewDialogState(this.CurrentDialogState))
            {
                return;
            }

            if (this.CurrentDialogState == DialogState.ColumnsMapping)
            {
                // Relies on the enum order: ColumnsMapping + 1 is DataProcessing, and the state
                // must change before ImportData so the progress page is current when the worker is
                // created.
                this.CurrentDialogState = this.CurrentDialogState + 1;
                this.ImportData();
                return;
            }

            // Any other state reaching this handler throws NotImplementedException.
            throw new NotImplementedException();
        }

        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            if (((DevExpress.XtraEditors.BaseButton)sender).DialogResult != DialogResult.None)
            {
                return;
            }

            // Cancelling during processing aborts the worker and steps back one state, from
            // DataProcessing to ColumnsMapping; other states with DialogResult.None throw
            // NotImplementedException.
            if (this.CurrentDialogState == DialogState.DataProcessing)
            {
                this.ImportDataBackgroundWorker?.Abort();

                this.CurrentDialogState = this.CurrentDialogState - 1;

                return;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Besides designer components, aborts a still-running, non-aborted import worker and
        /// disposes the item store passed to the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                if (this.ImportDataBackgroundWorker?.IsBusy == true && !this.ImportDataBackgroundWorker.IsAborted)
                {
                    this.ImportDataBackgroundWorker.Abort();
                }

                if (this.itemStore != null)
                {
                    this.itemStore.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataImportDialog));
            this.accordionControl = new DevExpress.XtraBars.Navigation.AccordionControl();
            this.HeaderElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.InfoTextElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.IconElement = new DevExpress.XtraBars.Navigation.AccordionControlElement();
            this.fluentDesignFormControl = new jalsaRen.Core.GUI.DataImport.Controls.ExtendNavigationControlToFormTitleFluentDesignFormControl();
            this.barButtonItemBack = new jalsaRen.Core.GUI.DataImport.Controls.BackBarButtonItem();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.ControlsPanel = new DevExpress.XtraEditors.PanelControl();
            this.btnSpecial = new jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton();
            this.btnCancel = new jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton();
            this.btnProcess = new jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton();
            this.chbIgnoreWorkflowActions = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
            this.chbCreateCompaniesAlongWithContacts = new jalsaRen.Core.GUI.DataImport.Controls.CreateCompaniesAlongWithContactsCheckBox();
            this.innerControlContainer = new DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.mappingDataSet = new System.Data.DataSet();
            this.mappingTable = new System.Data.DataTable();
            this.excelFieldDataColumn = new System.Data.DataColumn();
            this.fieldDataColumn = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.toolTipController = new ImportSettingsToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlsPanel)).BeginInit();
            this.ControlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbIgnoreWorkflowActions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCreateCompaniesAlongWithContacts.Properties)).BeginInit();
            this.innerControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingTable)).BeginInit();
            this.SuspendLayout();
            // 
            // accordionControl
            // 
            this.accordionControl.Appearance.AccordionControl.BackColor = System.Drawing.Color.FromArgb(246, 244, 245);
            this.accordionControl.Appearance.AccordionControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.accordionControl.Appearance.AccordionControl.Options.UseBackColor = true;
            this.accordionControl.Appearance.AccordionControl.Options.UseFont = true;
            this.accordionControl.Appearance.Group.Disabled.Font = new System.Drawing.Font("Segoe UI Semibold", 20F, System.Drawing.FontStyle.Bold);
            this.accordionControl.Appearance.Group.Disabled.Options.UseFont = true;
            this.accordionControl.Appearance.Group.Hovered.Font = new System.Drawing.Font("Segoe UI Semibold", 20F, System.Drawing.FontStyle.Bold);
            this.accordionControl.Appearance.Group.Hovered.Options.UseFont = true;
            this.accordionControl.Appearance.Group.Normal.Font = new System.Drawing.Font("Segoe UI Semibold", 20F, System.Drawing.FontStyle.Bold);
            this.accordionControl.Appearance.Group.Normal.Options.UseFont = true;
            this.accordionControl.Appearance.Group.Pressed.Font = new System.Drawing.Font("Segoe UI Semibold", 20F, System.Drawing.FontStyle.Bold);
            this.accordionControl.Appearance.Group.Pressed.Options.UseFont = true;
            this.accordionControl.Appearance.Hint.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.accordionControl.Appearance.Hint.Options.UseFont = true;
            this.accordionControl.Appearance.Item.Disabled.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.accordionControl.Appearance.Item.Disabled.Options.UseFont = true;
            this.accordionControl.Appearance.Item.Hovered.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.accordionControl.Appearance.Item.Hovered.Options.UseFont = true;
            this.accordionControl.Appearance.Item.Normal.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.accordionControl.Appearance.Item.Normal.Options.UseFont = true;
            this.accordionControl.Appearance.Item.Pressed.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.accordionControl.Appearance.Item.Pressed.Options.UseFont = true;
            this.accordionControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.accordionControl.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[] {
            this.HeaderElement,
            this.InfoTextElement,
            this.IconElement});
            this.accordionControl.ExpandGroupOnHeaderClick = false;
            this.accordionControl.ExpandItemOnHeaderClick = false;
            this.accordionControl.Location = new System.Drawing.Point(0, 31);
            this.accordionControl.Margin = new System.Windows.Forms.Padding(17);
            this.accordionControl.Name = "accordionControl";
            this.accordionControl.OptionsMinimizing.NormalWidth = 341;
            this.accordionControl.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
            this.accordionControl.ShowGroupExpandButtons = false;
            this.accordionControl.ShowItemExpandButtons = false;
            this.accordionControl.ShowToolTips = false;
            this.accordionControl.Size = new System.Drawing.Size(300, 678);
            this.accordionControl.TabIndex = 1;
            // 
            // HeaderElement
            // 
            this.HeaderElement.Expanded = true;
            this.HeaderElement.Height = 60;
            this.HeaderElement.Name = "HeaderElement";
            this.HeaderElement.Text = "Import from Excel";
            // 
            // InfoTextElement
            // 
            this.InfoTextElement.Appearance.Normal.Options.UseTextOptions = true;
            this.InfoTextElement.Appearance.Normal.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.InfoTextElement.Height = 400;
            this.InfoTextElement.Name = nameof(this.InfoTextElement);
            this.InfoTextElement.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            // 
            // IconElement
            // 
            this.IconElement.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[] {
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
            new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text)});
            this.IconElement.Name = nameof(this.IconElement);
            this.IconElement.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
            // 
            // fluentDesignFormControl
            // 
            this.fluentDesignFormControl.FluentDesignForm = this;
            this.fluentDesignFormControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemBack});
            this.fluentDesignFormControl.Location = new System.Drawing.Point(0, 0);
            this.fluentDesignFormControl.Name = "fluentDesignFormControl";
            this.fluentDesignFormControl.Size = new System.Drawing.Size(1098, 31);
            this.fluentDesignFormControl.TabIndex = 2;
            this.fluentDesignFormControl.TabStop = false;
            this.fluentDesignFormControl.TitleItemLinks.Add(this.barButtonItemBack);
            // 
            // barButtonItemBack
            // 
            this.barButtonItemBack.Caption = "Back";
            this.barButtonItemBack.Id = 0;
            this.barButtonItemBack.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItemBack.ImageOptions.SvgImage")));
            this.barButtonItemBack.Name = "barButtonItemBack";
            this.barButtonItemBack.Text = "Back";
            this.barButtonItemBack.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.barButtonItemBack.Visible = false;
            // 
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.Appearance.Options.UseFont = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanel.Location = new System.Drawing.Point(24, 12);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(750, 598);
            this.progressPanel.TabIndex = 1;
            // 
            // ControlsPanel
            // 
            this.ControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ControlsPanel.Controls.Add(this.btnSpecial);
            this.ControlsPanel.Controls.Add(this.btnCancel);
            this.ControlsPanel.Controls.Add(this.btnProcess);
            this.ControlsPanel.Controls.Add(this.chbIgnoreWorkflowActions);
            this.ControlsPanel.Controls.Add(this.chbCreateCompaniesAlongWithContacts);
            this.ControlsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ControlsPanel.Location = new System.Drawing.Point(300, 641);
            this.ControlsPanel.Name = "ControlsPanel";
            this.ControlsPanel.Size = new System.Drawing.Size(798, 68);
            this.ControlsPanel.TabIndex = 2;
            this.ControlsPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlsPanelMouseMove);
            // 
            // btnSpecial
            // 
            this.btnSpecial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSpecial.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.btnSpecial.Appearance.Options.UseFont = true;
            this.btnSpecial.Enabled = false;
            this.btnSpecial.Location = new System.Drawing.Point(24, 16);
            this.btnSpecial.Margin = new System.Windows.Forms.Padding(4, 12, 4, 20);
            this.btnSpecial.Name = "btnSpecial";
            this.btnSpecial.Size = new System.Drawing.Size(160, 32);
            this.btnSpecial.TabIndex = 13;
            this.btnSpecial.Text = "Special";
            this.btnSpecial.Translate = "Special";
            this.btnSpecial.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(654, 16);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 4, 24, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 32);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // btnProcess
            // 
            this.btnProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProcess.Appearance.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.btnProcess.Appearance.Options.UseFont = true;
            this.btnProcess.Enabled = false;
            this.btnProcess.Location = new System.Drawing.Point(526, 16);
            this.btnProcess.Margin = new System.Windows.Forms.Padding(4, 12, 4, 20);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(120, 32);
            this.btnProcess.TabIndex = 11;
            this.btnProcess.Text = "Import";
            this.btnProcess.Translate = "Import";
            this.btnProcess.Click += new System.EventHandler(this.OnProcessButtonClick);
            // 
            // chbIgnoreWorkflowActions
            // 
            this.chbIgnoreWorkflowActions.Location = new System.Drawing.Point(24, 22);
            this.chbIgnoreWorkflowActions.Name = "chbIgnoreWorkflowActions";
            this.chbIgnoreWorkflowActions.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chbIgnoreWorkflowActions.Properties.Appearance.Options.UseFont = true;
            this.chbIgnoreWorkflowActions.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chbIgnoreWorkflowActions.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbIgnoreWorkflowActions.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chbIgnoreWorkflowActions.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbIgnoreWorkflowActions.Properties.AutoWidth = true;
            this.chbIgnoreWorkflowActions.Properties.Caption = "IgnoreWorkflowActions";
            this.chbIgnoreWorkflowActions.Size = new System.Drawing.Size(148, 20);
            this.chbIgnoreWorkflowActions.TabIndex = 14;
            this.chbIgnoreWorkflowActions.Translate = "IgnoreWorkflowActions";
            this.chbIgnoreWorkflowActions.Visible = false;
            // 
            // chbCreateCompaniesAlongWithContacts
            // 
            this.chbCreateCompaniesAlongWithContacts.Enabled = false;
            this.chbCreateCompaniesAlongWithContacts.Location = new System.Drawing.Point(24, 22);
            this.chbCreateCompaniesAlongWithContacts.Name = "chbCreateCompaniesAlongWithContacts";
            this.chbCreateCompaniesAlongWithContacts.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chbCreateCompaniesAlongWithContacts.Properties.Appearance.Options.UseFont = true;
            this.chbCreateCompaniesAlongWithContacts.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chbCreateCompaniesAlongWithContacts.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbCreateCompaniesAlongWithContacts.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chbCreateCompaniesAlongWithContacts.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbCreateCompaniesAlongWithContacts.Properties.AutoWidth = true;
            this.chbCreateCompaniesAlongWithContacts.Properties.Caption = "CreateCompaniesAlongWithContacts";
            this.chbCreateCompaniesAlongWithContacts.Size = new System.Drawing.Size(221, 20);
            this.chbCreateCompaniesAlongWithContacts.TabIndex = 15;
            this.chbCreateCompaniesAlongWithContacts.Translate = "CreateCompaniesAlongWithContacts";
            this.chbCreateCompaniesAlongWithContacts.Visible = false;
            // 
            // innerControlContainer
            // 
            this.innerControlContainer.Controls.Add(this.progressPanel);
            this.innerControlContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.innerControlContainer.Location = new System.Drawing.Point(300, 31);
            this.innerControlContainer.Name = "innerControlContainer";
            this.innerControlContainer.Padding = new System.Windows.Forms.Padding(24, 12, 24, 0);
            this.innerControlContainer.Size = new System.Drawing.Size(798, 610);
            this.innerControlContainer.TabIndex = 0;
            // 
            // bindingSource
            // 
            this.bindingSource.AllowNew = false;
            this.bindingSource.DataMember = "MappingTable";
            this.bindingSource.DataSource = this.mappingDataSet;
            // 
            // mappingDataSet
            // 
            this.mappingDataSet.DataSetName = "NewDataSet";
            this.mappingDataSet.Locale = new System.Globalization.CultureInfo("");
            this.mappingDataSet.Tables.AddRange(new System.Data.DataTable[] {
            this.mappingTable});
            // 
            // mappingTable
            // 
            this.mappingTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.excelFieldDataColumn,
            this.fieldDataColumn,
            this.dataColumn1});
            this.mappingTable.TableName = "MappingTable";
            // 
            // excelFieldDataColumn
            // 
            this.excelFieldDataColumn.ColumnName = "ExcelField";
            // 
            // fieldDataColumn
            // 
            this.fieldDataColumn.ColumnName = "Field";
            // 
            // dataColumn1
            // 
            this.dataColumn1.AllowDBNull = false;
            this.dataColumn1.ColumnName = "Processed";
            this.dataColumn1.DataType = typeof(bool);
            this.dataColumn1.DefaultValue = false;
            // 
            // DataImportDialog
            // 

            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1098, 709);
            this.ControlContainer = this.innerControlContainer;
            this.Controls.Add(this.innerControlContainer);
            this.Controls.Add(this.ControlsPanel);
            this.Controls.Add(this.accordionControl);
            this.Controls.Add(this.fluentDesignFormControl);
            this.FluentDesignFormControl = this.fluentDesignFormControl;
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.IconOptions.ShowIcon = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "DataImportDialog";
            this.NavigationControl = this.accordionControl;
            this.ShowText = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import from Excel";
            this.TransparencyKey = System.Drawing.Color.FromArgb(250, 250, 255);
            ((System.ComponentModel.ISupportInitialize)(this.accordionControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fluentDesignFormControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ControlsPanel)).EndInit();
            this.ControlsPanel.ResumeLayout(false);
            this.ControlsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chbIgnoreWorkflowActions.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chbCreateCompaniesAlongWithContacts.Properties)).EndInit();
            this.innerControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingTable)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Navigation.AccordionControl accordionControl;
        private jalsaRen.Core.GUI.DataImport.Controls.ExtendNavigationControlToFormTitleFluentDesignFormControl fluentDesignFormControl;
        private DevExpress.XtraBars.Navigation.AccordionControlElement HeaderElement;
        private DevExpress.XtraBars.Navigation.AccordionControlElement IconElement;
        private DevExpress.XtraBars.Navigation.AccordionControlElement InfoTextElement;
        /// <summary>
        /// Hosts the progress panel and at most one page at a time; CurrentPage looks up the page
        /// here.
        /// </summary>
        private DevExpress.XtraBars.FluentDesignSystem.FluentDesignFormContainer innerControlContainer;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private DevExpress.XtraEditors.PanelControl ControlsPanel;
        private jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton btnCancel;
        private jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton btnProcess;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Data.DataSet mappingDataSet;
        private System.Data.DataTable mappingTable;
        private System.Data.DataColumn excelFieldDataColumn;
        private System.Data.DataColumn fieldDataColumn;
        /// <summary>
        /// Boolean Processed column that never allows null and defaults to false.
        /// </summary>
        private System.Data.DataColumn dataColumn1;
        private jalsaRen.Core.GUI.DataImport.Controls.DataImportDialogButton btnSpecial;
        private jalsaRen.Core.GUI.Common.Lang.LangCheckBox chbIgnoreWorkflowActions;
        private jalsaRen.Core.GUI.DataImport.Controls.CreateCompaniesAlongWithContactsCheckBox chbCreateCompaniesAlongWithContacts;
        /// <summary>
        /// Derived controller used by UpdateSettingsToolTipVisibility, which needs to know whether
        /// a hint window is currently visible.
        /// </summary>
        private ImportSettingsToolTipController toolTipController;
        private jalsaRen.Core.GUI.DataImport.Controls.BackBarButtonItem barButtonItemBack;

#pragma warning disable SA1201
        /// <summary>
        /// The member order matters: the process and cancel handlers move between ColumnsMapping
        /// and DataProcessing by adding and subtracting 1.
        /// </summary>
        internal enum DialogState
        {
            ColumnsMapping,
            DataProcessing,
            Finished,
            ErrorOccured,
        }
#pragma warning restore SA1201

        private class ImportSettingsToolTipController : ToolTipController
        {
            public ImportSettingsToolTipController()
                : base()
            {
            }

            public ImportSettingsToolTipController(IContainer container)
                : base(container)
            {
            }

            /// <summary>
            /// Reports false when no tool window has been created yet, since ToolWindow is then
            /// null.
            /// </summary>
            internal bool IsHintVisible => this.ToolWindow?.Visible ?? false;
        }
    }
}
