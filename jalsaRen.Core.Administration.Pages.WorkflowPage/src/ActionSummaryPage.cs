/*
 * Builds a read-only text summary of the workflow action held in the wizard's DataStore and shows
 * it on the wizard's last page. Load writes a header naming the action type, then calls
 * PrintActionInfo, which switches on the type and appends " - label value" lines whose labels come
 * from this assembly's resources. For relation checks, FormatConditions prints either one related
 * field with its expected value or a tab-indented list of parsed conditions. Validate always
 * succeeds and Save and CommitChanges do nothing, so the page never changes the action.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Interfaces;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml;
using jalsaRen.Core.Xml.Actions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Action = jalsaRen.Core.Xml.Actions.Action;


namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class ActionSummaryPage : WizardPage, IFinalPage, ISuppressValueChangeCheckOnChildControls
	{
        /// <summary>
        /// Read-only memo (set in InitializeComponent); Load replaces its whole text each time it
        /// runs.
        /// </summary>
        private MemoEdit txtSummary;
        private System.ComponentModel.Container components = null;

        public ActionSummaryPage()
            : base()
        {
            InitializeComponent();
        }

        public override string HelpUrl
    	{
    		get { return null; }
    	}

        public override string PageName
        {
            get { return "ActionSummaryPage"; }
        }

        public override string HeaderText
        {
            get { return GetResourceString("ActionSummaryHeaderText"); }
        }

        public override string WizardTitleText
        {
            // The null-conditional gives a null title while DataStore holds no action yet.
            get { return CurrentAction?.Name; }
        }

        /// <summary>
        /// Public and static so a summary can be built for any action without a page instance; the
        /// action must not be null because its Type is read at once. Types with no case here, such
        /// as AreEqual, LockItem, LockForm and SetItemOwner, give an empty string.
        /// </summary>
        public static string PrintActionInfo(Action action)
        {
            StringBuilder s = new StringBuilder();

            switch (action.Type)
            {
                case Action.ActionTypeWriteJournalEntry:
                    s.Append(" - " + GetResourceString("SummaryJournalTitle") + " " + action.JournalEntrySubject);
                    s.AppendLine();
                    
                    string JournalType = null;
                    // When the stored journal type has no entry in the lookup table, JournalType
                    // stays null and the label is printed with nothing after it.
                    if (ActionJournalEntryPage.JournalTypes.ContainsKey(action.JournalEntryType))
                    {
                        JournalType = ActionJournalEntryPage.JournalTypes[action.JournalEntryType] as string;
                    }
                    s.Append(" - " + GetResourceString("SummaryJournalType") + " " + JournalType);
                    s.AppendLine();
                    break;
                case Action.ActionTypeCheckPresenceOfRelation:
					s.Append(" - " + GetResourceString("SummaryRelatedTable") + " " + action.RelatedTable);
                    // An empty or null relation type is shown as the localized "any relation type"
                    // text rather than as a blank.
                    s.AppendLine( " - " + GetResourceString("SummaryRelationType") + " " + (String.IsNullOrEmpty(action.RelationType) ? GetResourceString("AnyRelationType") : action.RelationType));
					s.AppendLine(" - " + GetResourceString("SummaryFieldToBeChecked") + " " + FormatConditions(action));
                    s.AppendLine();
                    break;
                case Action.ActionTypeDatabaseFieldIsNotEmpty:
                    s.Append(" - " + GetResourceString("SummaryDatabaseFieldName") + " " + action.FieldName);
                    s.AppendLine();
                    break;
                case Action.ActionTypeSendEmail:
                    s.AppendLine(" - " + GetResourceString("SummaryEmailTemplateName") + " " + action.EmailBody);
                    s.AppendLine();
                    break;
                case Action.ActionTypeSetFieldValue:
                    s.AppendLine(" - " + GetResourceString("SummaryFieldToBeUpdated") + " " + action.DatabaseFieldToUpdate);
                    s.AppendLine();
                    s.AppendLine(" - " + GetResourceString("SummaryFieldNewValue") + " " + action.NewValue);
                    s.AppendLine();
                    break;
                case Action.ActionTypeCreateRelation:
                    s.Append(" - " + GetResourceString("SummaryModule") + " " + action.CreateRelationModule);
                    s.AppendLine(" - " + GetResourceString("SummaryName") + " " + action.CreateRelationName);
                    s.AppendLine(string.Format(" - {0} {1}", GetResourceString("SummaryCreateItemCopy"), action.CreateCopy));
                    s.AppendLine();
                    break;
                case Action.ActionTypeCreateTask:
                    s.Append(" - " + GetResourceString("SummaryTaskSubject") + " " + action.TaskSubject);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskFrom") + " " + action.TaskFrom);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskTo") + " " + action.TaskTo);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskDueDate") + " " + action.TaskDueDate);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskPriority") + " " + action.TaskPriority);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskSuperiorItem") + " " + action.TaskSuperiorItem);
                    s.AppendLine(" - " + GetResourceString("SummaryTaskRelations") + " " + action.TaskRelations);
                    s.AppendLine();
                    break;
            }
            return s.ToString();
        }

		/// <summary>
		/// A single related field takes precedence: when RelatedField is set, RelatedConditions is
		/// never parsed. Otherwise each parsed pair goes on its own tab-indented line after a
		/// leading line break; for example, pairs A→1 and B→2 give "\tA=1" and "\tB=2".
		/// </summary>
		private static string FormatConditions(Action action)
		{
		    StringBuilder s = new StringBuilder();

			if (!String.IsNullOrEmpty(action.RelatedField))
			{
				s.Append(" - " + GetResourceString("SummaryRelatedField") + " " + action.RelatedField);
				s.AppendLine(" - " + GetResourceString("SummaryExpectedValue") + " " + action.RelatedFieldValue);
				s.AppendLine();
				return s.ToString();
			}

			IDictionary<string,string> conditions = new KeyValueSequenceBuilder().ParseKeyValueSequence(action.RelatedConditions);
			
			// A null parse result yields an empty string, so the caller prints the label with no
			// conditions after it.
			if (conditions == null)
				return string.Empty;

			s.AppendLine();

			foreach (string key in conditions.Keys)
			{
				s.AppendFormat("\t{0}={1}", key, conditions[key]);
				s.AppendLine();
			}

			return s.ToString();
		}

        /// <summary>
        /// Static so the static summary methods can use it; keys are resolved against the assembly
        /// that contains this page.
        /// </summary>
        private static string GetResourceString(string resourceKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(typeof(ActionSummaryPage).Assembly, resourceKey);
        }

        public override void Load()
        {
            StringBuilder s = new StringBuilder();
            // With no action there is nothing to describe, and the memo keeps whatever text it
            // already had.
            if (DataStore.Action == null)
                return;

            // The header label is followed by a line break, then the raw type string (not a
            // translated name) after " - ", then the parameters label and PrintActionInfo's lines.
            s.Append(GetResourceString("SummaryActionName") + " " + Environment.NewLine + " - " + DataStore.Action.Type);
            s.AppendLine();
            s.Append(GetResourceString("SummaryActionParameters"));
            s.AppendLine(PrintActionInfo(DataStore.Action));

            txtSummary.Text = s.ToString();
        }

        /// <summary>
        /// Always true, so this last page never blocks finishing the wizard.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }

        public override void Save()
        {}
        public void CommitChanges()
        { }

        /// <summary>
        /// Frees the designer container, when one exists, before the base control is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.txtSummary = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtSummary
            // 
            this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSummary.EditValue = "";
            this.txtSummary.Location = new System.Drawing.Point(0, 0);
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.Properties.ReadOnly = true;
            this.txtSummary.Size = new System.Drawing.Size(484, 307);
            this.txtSummary.TabIndex = 0;
            // 
            // ActionSummaryPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtSummary);
            this.Name = "ActionSummaryPage";
            this.Size = new System.Drawing.Size(484, 307);
            ((System.ComponentModel.ISupportInitialize)(this.txtSummary.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
