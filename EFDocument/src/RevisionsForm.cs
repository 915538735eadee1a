/*
 * Dialog listing a document's revisions in a grid filled from DocumentRevisionsService, with a
 * context menu, double-click and the Delete key to open, activate or remove a revision. The row
 * matching the latest local revision from the last load is treated specially. Opening it opens the
 * current document, and it is never activated again or removed. A successful activation or removal
 * starts synchronization and waits in a cancellable dialog until ApplicationSettings.LastUpdate
 * changes; completion without cancel sets RevisionsUpdated. Activating, removing and opening older
 * revisions all require online mode.
 */
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Expressions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using Design = jalsaRen.Core.GUI.Common.Design;
using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Synchronization;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;

namespace EFDocument
{
    public class RevisionsForm : OutlookDialog
    {
        private readonly IDataItemDetailForm documentForm;
        private readonly DocumentRevisionsService documentRevisionsService;
        private DevExpress.XtraGrid.Menu.GridViewMenu gridMenu;
        private DevExpress.Utils.Menu.DXMenuItem openMenuItem;
        private DevExpress.Utils.Menu.DXMenuCheckItem activeMenuItem;
        private DevExpress.Utils.Menu.DXMenuItem removeMenuItem;

        /// <summary>
        /// Activation and deletion need both online mode and the cached server permission; opening
        /// needs only online mode.
        /// </summary>
        private bool CanActivateRevision => !ApplicationSettings.WorkOffline && documentRevisionsService.CanActivateRevision;
        private bool CanDeleteRevision => !ApplicationSettings.WorkOffline && documentRevisionsService.CanDeleteRevisions;
        private bool CanOpenRevision => !ApplicationSettings.WorkOffline;
        /// <summary>
        /// Set true only when a synchronization wait finishes without being cancelled, so the
        /// opener can tell after the dialog closes whether revisions changed.
        /// </summary>
        public bool RevisionsUpdated { get; private set; }
        
        public RevisionsForm(IDataItemDetailForm documentForm)
            : base(documentForm.ItemStore, documentForm.FormManager)
        {
            this.documentForm = documentForm;
            documentRevisionsService = new DocumentRevisionsService(documentForm.DataItem, ItemStore);

            InitializeComponent();

            this.gcMain.InitializeDataGrid(ItemStore);
            Assembly assembly = GetType().Assembly;
            // Grid columns come from the RevisionsHistory.xml table definition embedded in this
            // assembly, formatted against the same item store.
            TableDefinition xmlTableDefinition = TableDefinition.LoadTableDefinitionFromAssembly("RevisionsHistory.xml", assembly, new ExpressionValuesFormatterExtended(this.ItemStore, assembly));
            this.gvMain.CreateColumns(xmlTableDefinition.DefaultView, this.ItemStore, 0, null, false);
        }

        private void RevisionsForm_Load(object sender, System.EventArgs e)
        {
            Text = GetFormResourceString("RevisonsFormCaption");
            Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon("Documents");
            gcMain.FillGrid(false, false);
        }
        
        /// <summary>
        /// Hooked to the grid's ProvideData event in InitializeComponent. Each load also refreshes
        /// the latest revision that ContainsLatestLocalRevision compares against. If loading
        /// throws, the error is shown and the grid receives a null source.
        /// </summary>
        private void gcMain_LoadRevisionsData(object sender, DataLoadEventArgs e)
        {
            object dataSource = null;

            try
            {
                dataSource = this.documentRevisionsService.GetLocalRevisions();
            }
            catch (System.Exception ex)
            {
                ErrorForm.DumpException(this, "An exception occurred during loading of revisions.", ex);
            }
            
            e.DataSource = dataSource;
        }

        private void gvMain_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            try
            {
                var hitInfo = gvMain.CalcHitInfo(e.Point);
                // The menu appears only for clicks on a row cell, not on headers or empty space.
                if (!hitInfo.InRowCell) return;
                
                ExecuteIfRowFocused(dataRow =>
                {
                    CreateMenu();
                    gridMenu.Init(hitInfo.Column);
                    RefreshMenuAndShow(e.Point, dataRow);
                });
            }
            catch (System.Exception exc)
            {
                ErrorForm.DumpException(null, "Cannot display context menu", exc);
            }
        }
        
        private void gvMain_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the permission is checked here; RemoveRevision still refuses the latest
            // revision and asks for confirmation.
            if (e.KeyCode == Keys.Delete && CanDeleteRevision)
            {
                ExecuteIfRowFocused(RemoveRevision);
            }
        }

        private void gvMain_DoubleClick(object sender, System.EventArgs e)
        {
            MouseEventArgs mouseEventArgs = e as MouseEventArgs;
            // A double-click that carries no mouse position still opens the focused row; one with
            // a position opens it only when it lands on a row cell.
            if (mouseEventArgs == null || gvMain.CalcHitInfo(mouseEventArgs.Location).InRowCell)
            {
                ExecuteIfRowFocused(OpenRevision);
            }
        }

        private void CreateMenu()
        {
            // Built once and reused; RefreshMenuAndShow resets the items' enabled and checked
            // state before each display.
            if (gridMenu != null) return;

            gridMenu = new DevExpress.XtraGrid.Menu.GridViewMenu(gvMain);

            openMenuItem = new DevExpress.Utils.Menu.DXMenuItem(GetResourceCaption("RevisionsForm_OpenMenuItem"));
            openMenuItem.Click += (s, e) =>
            {
                ExecuteIfRowFocused(OpenRevision);
            };
            activeMenuItem = new DevExpress.Utils.Menu.DXMenuCheckItem(GetResourceCaption("RevisionsForm_ActiveMenuItem"), false);
            activeMenuItem.Click += (s, e) =>
            {
                ExecuteIfRowFocused(ActivateRevision);
            };
            // This initial check state is overwritten by RefreshMenuAndShow before the menu is
            // shown.
            activeMenuItem.Checked = true;
            removeMenuItem = new DevExpress.Utils.Menu.DXMenuItem(GetResourceCaption("RevisionsForm_RemoveMenuItem"));
            removeMenuItem.BeginGroup = true;
            removeMenuItem.Click += (s, e) =>
            {
                ExecuteIfRowFocused(RemoveRevision);
            };

            gridMenu.Items.Add(openMenuItem);
            gridMenu.Items.Add(activeMenuItem);
            gridMenu.Items.Add(removeMenuItem);
        }

        private void RefreshMenuAndShow(Point point, DataRowView dataRow)
        {
            // Example: rows 5, 4 and 3 are loaded. Right-clicking 5 shows Active checked and
            // Remove disabled. Right-clicking 3 shows Active unchecked and Remove enabled when
            // deletion is allowed.
            bool isLatest = ContainsLatestLocalRevision(dataRow);

            openMenuItem.Enabled = CanOpenRevision;
            activeMenuItem.Enabled = CanActivateRevision;
            removeMenuItem.Enabled = CanDeleteRevision && !isLatest;
            activeMenuItem.Checked = isLatest;

            gridMenu.Init(gvMain.CalcHitInfo(point).Column);
            gridMenu.Show(point);
        }

        /// <summary>
        /// Does nothing when no data row is focused, so handlers never receive a null row.
        /// </summary>
        private void ExecuteIfRowFocused(Action<DataRowView> action)
        {
            var dataRow = GetFocusedRow();
            if (dataRow == null) return;

            action(dataRow);
        }
        
        private void ActivateRevision(DataRowView dataRow)
        {
            // The latest revision counts as already active, so choosing the checked Active item on
            // it does nothing.
            if (ContainsLatestLocalRevision(dataRow))
            {
                return;
            }

            if (!CheckOnlineModeRequirenment()) return;
            
            bool activationPassed = false;
            Design.DisplayWaitCursor(() => activationPassed = documentRevisionsService.ActivateRevisionOnServer((int)dataRow["Revision"]));
            if (!activationPassed)
            {
                // Also reached when the edit permission is missing, because the service then
                // returns false without contacting the server.
                throw new InvalidOperationException("Revision activation process failed");
            }

            // Synchronization must finish before the document form refreshes, so the form reloads
            // the newly activated revision.
            new SynchronizationManager(this).SynchronizeAndWaitToFinish();

            Design.DisplayWaitCursor(() => documentForm.RefreshForm(false, false, false));
        }

        private void OpenRevision(DataRowView dataRow)
        {
            if (ContainsLatestLocalRevision(dataRow))
            {
                // Whether the local copy was missing or stale is captured before opening. A
                // successful open of such a copy then raises a data-update notification.
                bool isDocumentOutdated = !AttachmentUtility.LocalDocumentAttachmentExistsAndItIsUpToDate(ItemStore, documentForm.DataItem);
                bool openedSuccesfully = EFDocumentModule.OpenDocument(new jalsaRen.Core.GUI.Dialogs.ProgressBar(), documentForm.DataItem.ItemGuid, documentForm.ItemStore);
                if (openedSuccesfully && isDocumentOutdated)
                {
                    DataStorage.NotifyAboutDataUpdate();
                }
                return;
            }

            if (!CheckOnlineModeRequirenment()) return;

            var revision = (int)dataRow["Revision"];
            var currentDocument = documentForm.DataItem;
            // Each revision gets its own temp folder named from the document GUID and revision,
            // e.g. "<guid>_v3", holding the file under its FileAs name.
            var tempPath = Path.Combine(Path.GetTempPath(), currentDocument.ItemGuid + "_v" + revision);
            var documentPath = Path.Combine(tempPath, Convert.ToString(dataRow["FileAs"]));

            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            if (File.Exists(documentPath))
            {
                // A copy that is still open elsewhere is neither replaced nor reopened; the user
                // is told instead.
                if (FileSystem.IsFileUsedByAnotherProcess(documentPath))
                {
                    ShowInformationMessage("DOCUMENT_IS_OPENED");
                    return;
                }

                // A missing FileSize is treated as 0; a present value must be a long for the cast.
                long fileSize = dataRow["FileSize"] != null && dataRow["FileSize"] != DBNull.Value ? (long)dataRow["FileSize"] : 0;
                DateTime? fileLastWriteTime = dataRow["FileLastWriteTime"] as DateTime?;

                // An existing temp copy is reused only if it passes validation against the stored
                // size and last write time; otherwise it is deleted and downloaded again.
                if (AttachmentUtility.RevisionTempAttachmentExistsAndValid(ItemStore, currentDocument.ItemGuid, documentPath, revision, fileSize, fileLastWriteTime))
                {
                    FileCommander.OpenFile(documentPath, true);
                    return;
                }
                else
                {
                    AttachmentUtility.SecureDeleteFiles(documentPath);
                }
            }

            // Downloads the requested revision into documentPath and opens the file only when the
            // download succeeds.
            bool loadSucesfull = EFDocumentModule.LoadDocument(ItemStore, new jalsaRen.Core.GUI.Dialogs.ProgressBar(), currentDocument.ItemGuid, documentPath, revision, true);
            if (loadSucesfull)
            {
                FileCommander.OpenFile(documentPath, false);
            }
        }

        /// <summary>
        /// Shows a shared offline message and returns false when the application works offline.
        /// </summary>
        private static bool CheckOnlineModeRequirenment()
        {
            var onlyOfflineMode = ApplicationSettings.WorkOffline;
            if (onlyOfflineMode)
            {
                ShowInformationMessage("OperationCannotBeCompletedJalsarenIsOffline", true);
            }
            return !onlyOfflineMode;
        }

        private void RemoveRevision(DataRowView dataRow)
        {
            // The latest revision is never removed, which is also why its Remove menu item is
            // disabled.
            if (ContainsLatestLocalRevision(dataRow))
            {
                return;
            }

            if (!CanDeleteRevision)
            {
                MessageBoxHelper.Warn(this, ResourceManager.GetResourceString("ITEM_REMOVE_FORBIDDEN"));
                return;
            }

            var result = MessageBoxHelper.Ask(this, ResourceManager.GetResourceString("MESSAGE_PROMPT_REMOVE_ITEM"), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            bool revisionRemoved = false;
            if (result == DialogResult.Yes)
            {
                Design.DisplayWaitCursor(() => revisionRemoved = documentRevisionsService.DeleteRevisionOnTheServer((int)dataRow["Revision"]));
            }

            // Synchronization runs only when the server reported a removal, so a No answer or a
            // failed delete leaves the grid untouched.
            if (revisionRemoved)
            {
                new SynchronizationManager(this).SynchronizeAndWaitToFinish();
            }
        }

        /// <summary>
        /// Compares against the value recorded by the last grid load. Before any load, or after an
        /// empty one, it is -1, so no row matches.
        /// </summary>
        private bool ContainsLatestLocalRevision(DataRowView dataRow)
        {
            return ((int)dataRow["Revision"]) == documentRevisionsService.GetLatestLocalRevision();
        }

        private DataRowView GetFocusedRow()
        {
            int focusedRow = gvMain.FocusedRowHandle;
            // Returns null for no focus (-1) and for handles that are not data rows, such as group
            // rows.
            if (focusedRow == -1 || !gvMain.IsDataRow(focusedRow))
            {
                return null;
            }

            return gvMain.GetRow(focusedRow) as DataRowView;
        }

        private static void ShowInformationMessage(string captionKey, bool useSharedResources = false)
        {
            // Shared keys come from the shared resource set; others come from this assembly's
            // resources.
            var message = useSharedResources ? StaticCachedResourceStringManager.GetSharedResourceString(captionKey) : GetResourceCaption(captionKey);
            MessageBoxHelper.Inform(message, MessageBoxButtons.OK);
        }

        private static string GetResourceCaption(string key)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(RevisionsForm).Assembly, key);
        }

        /// <summary>
        /// Starts a synchronization and blocks the form behind a progress dialog until it is seen
        /// to complete.
        /// </summary>
        private class SynchronizationManager
        {
            private readonly RevisionsForm parentForm;

            public SynchronizationManager(RevisionsForm form)
            {
                parentForm = form;
            }

            public void SynchronizeAndWaitToFinish()
            {
                // LastUpdate is captured before synchronization starts. The loop polls every 500
                // ms and ends only when the value differs from the captured one.
                long lastUpdate = ApplicationSettings.LastUpdate;
                WindowManager.StartSynchronization();
                BackgroundWorkerProgressDialog.ProgressDoWorkAction action = (reporter) =>
                {
                    while (lastUpdate == ApplicationSettings.LastUpdate)
                    {
                        Thread.Sleep(500);
                    }
                };

                using (BackgroundWorkerProgressDialog dialog = new BackgroundWorkerProgressDialog(parentForm, action, arguments =>
                {
                    if (arguments.Cancelled)
                    { return; }

                    // Only a run that was not cancelled marks revisions as updated.
                    parentForm.RevisionsUpdated = true;
                }))
                {
                    dialog.ProgressText = StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetAssembly(typeof(RevisionsForm)), "WAITING_FOR_SYNCHRONIZATION");
                    dialog.SupportsCancellation = true;
                    dialog.Run();
                }
            }
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Designer layout. It wires the Load, ProvideData, PopupMenuShowing, KeyUp and DoubleClick
        /// handlers, and makes btnClose both the accept and the cancel button with an OK result.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager = new jalsaRen.Core.GUI.Bars.BarManager(this.components);
            this.styleController = new DevExpress.XtraEditors.StyleController(this.components);
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gvMain = new jalsaRen.Core.GUI.Base.GridViewBase();
            this.gcMain = new jalsaRen.Core.GUI.Grid.jalsaRenDataGrid();
            this.btnClose = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(498, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 343);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(498, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 343);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(498, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 343);
            // 
            // gvMain common properties
            // 
            this.gvMain.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gvMain.GridControl = this.gcMain;
            this.gvMain.Name = "gvMain";
            this.gvMain.OptionsBehavior.Editable = false;
            this.gvMain.OptionsLayout.Columns.AddNewColumns = false;
            this.gvMain.OptionsLayout.Columns.RemoveOldColumns = false;
            this.gvMain.OptionsView.ShowGroupPanel = false;
            this.gvMain.OptionsView.ShowIndicator = false;
            this.gvMain.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(gvMain_PopupMenuShowing);
            this.gvMain.KeyUp += new System.Windows.Forms.KeyEventHandler(gvMain_KeyUp);
            this.gvMain.DoubleClick += new System.EventHandler(gvMain_DoubleClick);
            // 
            // gcMain
            // 
            this.gcMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.gcMain.Location = new System.Drawing.Point(0, 0);
            this.gcMain.MainView = this.gvMain;
            this.gcMain.MenuManager = this.barManager;
            this.gcMain.Name = "gcMain";
            this.gcMain.ShowLoadingPanelOnAsyncDataLoading = false;
            this.gcMain.Size = new System.Drawing.Size(498, 305);
            this.gcMain.TabIndex = 0;
            this.gcMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gvMain });
            this.gcMain.ProvideData += gcMain_LoadRevisionsData;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(394, 313);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(98, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "RevisionsForm_CloseButton";
            this.btnClose.Translate = "RevisionsForm_CloseButton";
            // 
            // RevisionsForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(498, 343);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.gcMain);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "RevisionsForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Document revisions";
            this.Load += new System.EventHandler(this.RevisionsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private IContainer components;
        private DevExpress.XtraEditors.StyleController styleController;
        private jalsaRen.Core.GUI.Base.GridViewBase gvMain;
        private jalsaRen.Core.GUI.Grid.jalsaRenDataGrid gcMain;
        private jalsaRen.Core.GUI.Bars.BarManager barManager;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnClose;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
    }
}
