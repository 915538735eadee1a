/*
 * Runs the wizard that adds or edits one workflow action of the Before or After kind. The
 * constructor builds the page sequence: a selection page offering the type list for that kind,
 * then either one editor page per type (when adding) or only the page for the existing action's
 * type, preloaded (when editing), and finally ActionSummaryPage. Every page shares the action
 * through DataStore.Action, which CurrentAction exposes. The Import and Export items of a split
 * button save and load the action as an XML ActionTemplate. Import checks the template's type
 * against the allowed list and the current action, then reloads every page in workflowPages.
 */
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.Actions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	public class ActionWizard : WizardForm
	{
		#region Privates
		/// <summary>
		/// The Before/After kind passed to the constructor; import uses it again to decide which
		/// template types are allowed.
		/// </summary>
		private ActionType currentActionType;
		private jalsaRen.Core.GUI.Common.Lang.LangSplitButton btnImportExportAction;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraBars.PopupMenu cmTemplate;
		private DevExpress.XtraBars.BarButtonItem mniImport;
		private DevExpress.XtraBars.BarButtonItem mniExport;

        /// <summary>
        /// Type names offered on the selection page for Before actions; imports of any other type
        /// are rejected.
        /// </summary>
        private readonly IList<string> IActionTypeBefore = new List<string>{
		                                                        Action.ActionTypeAreEqual,
                                                               	Action.ActionTypeCheckPresenceOfRelation,
		                                                        Action.ActionTypeDatabaseFieldIsNotEmpty,
		                                                        Action.ActionTypeSetFieldValue
		                                                    }.AsReadOnly();

        /// <summary>
        /// Type names offered for After actions; same role as the Before list.
        /// </summary>
        private readonly IList<string> IActionTypeAfter = new List<string>{
                                                                Action.ActionTypeCreateRelation,
                                                                Action.ActionTypeCreateTask,
                                                               	Action.ActionTypeLockForm,
		                                                        Action.ActionTypeLockItem,
		                                                        Action.ActionTypeSendEmail,
                                                                Action.ActionTypeSetItemOwner,
		                                                        Action.ActionTypeWriteJournalEntry
		                                                    }.AsReadOnly();

		public Action CurrentAction
		{
			get { return DataStore.Action; }
		}
        #endregion
        /// <summary>
        /// Only builds the controls; it adds no pages and sets no action kind.
        /// </summary>
        [Obsolete]
        public ActionWizard()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Passing a null action means "add"; otherwise the given action is edited in place.
		/// </summary>
		public ActionWizard(IAdministrationInterface administrationInterface, Action action, ActionType actionType) : base(administrationInterface)
		{
			// Without an item store the constructor returns before InitializeComponent, leaving
			// the form with no controls and no pages.
			if (administrationInterface.ItemStore == null)
				return;

			currentActionType = actionType;	

			InitializeComponent();
            // The designer captions "Import" and "Export" serve as resource keys here, so this
            // must run after InitializeComponent.
            this.mniImport.Caption = this.GetResourceString(mniImport.Caption);
            this.mniExport.Caption = this.GetResourceString(mniExport.Caption);
            Icon = administrationInterface.GetCurrentModuleIcon();

			// GetActionTypes throws for ActionType.Undefined, so the constructor fails for that
			// kind.
			WizardPage actionSelectPage = new ActionSelectPage(action == null, GetActionTypes(actionType));
			AddPage(actionSelectPage, WizardPageType.FirstPage);
		    
            // In add mode every editor page for the kind is added, even though only the one
            // matching the chosen type is relevant.
            if (action == null)//switch pages for add action
            {
                switch (actionType)
                {
                    case ActionType.Before:
                        AddPage(new ActionAreEqualPage(), WizardPageType.NormalPage);
                        AddPage(new ActionRelationPage(), WizardPageType.NormalPage);
                        AddPage(new ActionDbFieldPage(), WizardPageType.NormalPage);
                        AddPage(new ActionSetFieldValuePage(), WizardPageType.NormalPage);
                        break;
                    case ActionType.After:
                        AddPage(new ActionJournalEntryPage(), WizardPageType.NormalPage);
                        AddPage(new ActionSendMailPage(), WizardPageType.NormalPage);
                        AddPage(new ActionLockItemPage(), WizardPageType.NormalPage);
                        AddPage(new ActionCreateTaskPage(), WizardPageType.NormalPage);
                        AddPage(new ActionSetItemOwner(), WizardPageType.NormalPage);
                        AddPage(new ActionCreateRelation(), WizardPageType.NormalPage);
                        break;
                }
            }
            else//edit action
            {
                // The action is stored before the page is created so that the page's Load reads
                // its values from DataStore.
                DataStore.Action = action;
                var page = CreatePageFromAction(action);

                // A null page (LockForm, or a type with no case) leaves only the selection and
                // summary pages.
                if (page != null)
                {
                    // The title is captured before and written back after, so whatever adding the
                    // page and switching CurrentPage do to Text does not last.
                    var title = Text;

                    AddPage(page, WizardPageType.NormalPage);

                    // Initialize runs before Load, both with value-changed events suppressed, so
                    // filling the controls from the action is not reported as an edit.
                    SuppressValueChangedEvent(delegate
                    {
                        page.Initialize();
                        page.Load();
                    });

                    // Editing still opens on the selection page, with the editor page already
                    // loaded behind it.
                    CurrentPage = actionSelectPage;
                    Text = title;
                }
            }

			// The summary page is always added last, in both add and edit mode.
			AddPage(new ActionSummaryPage(), WizardPageType.LastPage);            
        }

        /// <summary>
        /// Maps a stored type string to a fresh editor page; LockForm and any unknown type return
        /// null because they have no editor page.
        /// </summary>
        private WizardPage CreatePageFromAction(Action action)
        {
            switch (action.Type)
            {
                case Action.ActionTypeWriteJournalEntry:
                    return new ActionJournalEntryPage();
                case Action.ActionTypeCheckPresenceOfRelation:
                    return new ActionRelationPage();
                case Action.ActionTypeDatabaseFieldIsNotEmpty:
                    return new ActionDbFieldPage();
                case Action.ActionTypeSendEmail:
                    return new ActionSendMailPage();
                case Action.ActionTypeAreEqual:
                    return new ActionAreEqualPage();
                case Action.ActionTypeLockForm:
                    return null;
                case Action.ActionTypeLockItem:
                    return new ActionLockItemPage();
                case Action.ActionTypeSetFieldValue:
                    return new ActionSetFieldValuePage();
                case Action.ActionTypeSetItemOwner:
                    return new ActionSetItemOwner();
                case Action.ActionTypeCreateTask:
                    return new ActionCreateTaskPage();
                case Action.ActionTypeCreateRelation:
                    return new ActionCreateRelation();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the shared read-only list for the kind; Undefined or any other value throws
        /// NotImplementedException.
        /// </summary>
        private IList<string> GetActionTypes(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Before:
                    return IActionTypeBefore;
                case ActionType.After:
                    return IActionTypeAfter;
                case ActionType.Undefined:
                default:
                    throw new NotImplementedException("ActionType is undefined.");
            }
        }

        protected override void DisplayPage(jalsaRen.Core.Administration.Wizard.WizardPage wizardPage)
		{
			base.DisplayPage(wizardPage);
            // The template button is hidden on the summary page and shown on every other page.
            this.btnImportExportAction.Visible = !(CurrentPage is ActionSummaryPage);
        }

		private void ExportActionDialog()
		{
			// Nothing is exported unless the current page passes validation; the error message is
			// shown by that helper.
			if (!ValidateCurrentPageWithErrorMessageOutput())
				return;

			using (SaveFileDialog s = new SaveFileDialog())
			{
				s.Filter = this.GetResourceString("XmlDocumentsFilter") + " (*.xml)|*.xml";
				if (s.ShowDialog() == DialogResult.OK)
				{
					// The current page saves its controls into the action first, so the template
					// holds the latest edits rather than the last saved state.
					CurrentPage.Save();

					ActionTemplate t = new ActionTemplate(CurrentAction);
					t.Save(s.FileName);
				}
			}
		}
		private void ImportActionDialog()
		{
			using (OpenFileDialog s = new OpenFileDialog())
			{
				s.Filter = this.GetResourceString("XmlDocumentsFilter") + " (*.xml)|*.xml";
				if (s.ShowDialog() == DialogResult.OK)
				{
					// Captured before loading so that an existing action can be confirmed, checked
					// for type and overwritten.
					var curAction = CurrentAction;

                    if (curAction != null)
                    {
                        // The user is asked only when an action already exists; any answer other
                        // than No continues the import.
                        var userAnswer = MessageBoxHelper.Ask(this.GetResourceString("PromptReplaceActionWithTemplateAction"), this, MessageBoxDefaultButton.Button1, MessageBoxIcon.Question);

                        if (userAnswer == DialogResult.No)
                            return;
                    }

                    Action action = ActionTemplate.Load(s.FileName).Action;
                    IList<string> actionTypes = GetActionTypes(currentActionType);
				    // The template's type must belong to this wizard's kind; the message uses
				    // lower-cased translated names for both the action and the kind.
				    if (actionTypes.Contains(action.Type) == false)
				    {
                        string actionType = GetActionTypeTranslated(currentActionType).ToLower();
                        string actionName = GetActionNameTranslated(action.Type).ToLower();
                        MessageBoxHelper.Show(string.Format(this.GetResourceString("InformCouldNotUseAction"), actionName, actionType), this);
				        return;
				    }
								
					// With an existing action the type must also match exactly (string.Compare is
					// case-sensitive here), because editor pages for other types may be absent.
					if (curAction != null && string.Compare(action.Type, curAction.Type) != 0)
					{
						MessageBoxHelper.Show(this.GetResourceString("WarnWrongTypeLoadedFromTemplate"), this);
						return;
					}

					// A new action is adopted as is; an existing one receives the template's
					// values through CopyTo, so the instance already in DataStore is kept.
					if (curAction == null)
						DataStore.Action = action;
					else
						action.CopyTo(curAction);

                    // Every known page is reloaded from the updated action; pages the user has not
                    // visited yet are initialized first so that Load has controls to fill.
                    foreach (var workflowPage in workflowPages.Values)
                    {
                        SuppressValueChangedEvent(delegate
                        {
                            if (!workflowPage.IsInitialized)
                                workflowPage.Initialize();

                            workflowPage.Load();
                        });
                    }

                    // Refreshes the title, which WizardTitleText pages build from the action's
                    // name.
                    UpdateWizardTitle();
                }
			}
		}
        /// <summary>
        /// Builds the resource key by prefixing "Action" to the type string; for example, a type
        /// string X gives the key "ActionX".
        /// </summary>
        private string GetActionNameTranslated(string actionType)
        {
            return this.GetResourceString("Action" + actionType);
        }

		/// <summary>
		/// Undefined or any unlisted value throws InvalidOperationException, naming the enum value
		/// in the message.
		/// </summary>
		private string GetActionTypeTranslated(ActionType actionType)
		{
            switch (actionType)
			{
				case ActionType.After:
                    return this.GetResourceString("ActionsAfter");
				case ActionType.Before:
                    return this.GetResourceString("ActionsBefore");
				default:
					throw new InvalidOperationException(Enum.GetName(typeof(ActionType), actionType) + " is unknown action type");
			}
		}

		#region Events
		private void btnExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ExportActionDialog();
		}

        private void btnImport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			ImportActionDialog();
		}
		#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionWizard));
            this.btnImportExportAction = new jalsaRen.Core.GUI.Common.Lang.LangSplitButton();
            this.cmTemplate = new DevExpress.XtraBars.PopupMenu(this.components);
            this.mniImport = new DevExpress.XtraBars.BarButtonItem();
            this.mniExport = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.cmTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // btnImportExportAction
            // 
            this.btnImportExportAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImportExportAction.Location = new System.Drawing.Point(12, 380);
            this.btnImportExportAction.MinimalCountOfMenuItems = 2;
            this.btnImportExportAction.Name = "btnImportExportAction";
            this.btnImportExportAction.Size = new System.Drawing.Size(108, 23);
            this.btnImportExportAction.SplitMenuStrip = this.cmTemplate;
            this.btnImportExportAction.TabIndex = 1;
            this.btnImportExportAction.Text = "Template";
            this.btnImportExportAction.Translate = "Template";
            this.btnImportExportAction.UseSplitSectionForDropDown = false;
            // 
            // cmTemplate
            // 
            this.cmTemplate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mniImport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mniExport)});
            this.cmTemplate.Manager = this.barManager;
            this.cmTemplate.Name = "cmTemplate";
            // 
            // mniImport
            // 
            this.mniImport.Caption = "Import";
            this.mniImport.Id = 0;
            this.mniImport.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I));
            this.mniImport.Name = "mniImport";
            this.mniImport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnImport_ItemClick);
            // 
            // mniExport
            // 
            this.mniExport.Caption = "Export";
            this.mniExport.Id = 1;
            this.mniExport.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E));
            this.mniExport.Name = "mniExport";
            this.mniExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExport_ItemClick);
            // 
            // ActionWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.btnImportExportAction);
            this.Controls.SetChildIndex(this.btnImportExportAction, 0);
            this.ClientSize = new System.Drawing.Size(484, 415);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(496, 447);
            this.Name = "ActionWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WorkflowActionWizard";
            this.Translate = "WorkflowActionWizard";
            ((System.ComponentModel.ISupportInitialize)(this.cmTemplate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
