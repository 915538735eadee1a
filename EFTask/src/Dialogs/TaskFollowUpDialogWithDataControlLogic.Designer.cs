namespace EFTask.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraLayout.Utils;
    using jalsaRen.Core;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common;
    using Design = jalsaRen.Core.GUI.Common.Design;
    using ResourceManager = jalsaRen.Core.GUI.ResourceManager;
    using jalsaRen.Core.GUI.Data;
    using jalsaRen.Core.GUI.Data.BusinessObjects;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Grid.Helpers;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Workflow;

    public class TaskFollowUpDialogWithDataControlLogic : TaskFollowUpDialog, IOutlookItemContainer, IResourcesProvider
    {
        private IContainer components = null;

        public TaskFollowUpDialogWithDataControlLogic(
            IUserLicenseLocalItemStore itemStore,
            ItemIdentificator[] itemIdentificators,
            bool? reminderActive = null) : base(itemStore, itemIdentificators, reminderActive)
        {
            this.InitializeControl(this);
        }

        #region IDataControl Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object this[string fieldName]
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool SkipChildControls
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IRelationsControl RelationsControl
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator
        {
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IDataItemContainer Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid ItemGuid
        {
            get { throw new NotSupportedException(); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FolderName
        {
            get { return "Tasks"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsNewItem
        {
            get { return false; }
        }

        public bool DataItemCreated
        {
            get { return true; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsLoadingControls { get; private set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ItemEditable
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsFormLocked
        {
            get { return false; }
        }

        public OutlookItem DataItem
        {
            get { throw new NotSupportedException(); }
        }

        public IDataItemDetailForm ParentItemDetailForm
        {
            get { throw new NotSupportedException(); }
        }

        public IFormManager FormManager
        {
            get { throw new NotSupportedException(); }
        }

        public IUserLicenseLocalItemStore ItemStore
        {
            get { return this.itemStore; }
        }

        Control.ControlCollection IDataItemContainer.Controls
        {
            get
            {
                return this.Controls;
            }
        }

        public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty => this.IsNewItem;

        #endregion

        #region abstract class GenericEditDialog Members

        public void SetControlValue(string field, object value, bool preventValueChanged)
        {
            throw new NotSupportedException();
        }

        public object GetControlValue(string field)
        {
            throw new NotSupportedException();
        }

        public void ShowHint(string toolTipText, Control control)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Overridden methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (this.DialogResult == DialogResult.OK)
            {
                e.Cancel = !this.SaveData();
            }
        }

        #endregion

        #region Protected methods

        protected virtual void InitializeControl(Control control)
        {
            foreach (var c in control.Controls.OfType<Control>())
            {
                if (c is IOutlookControl outlookControl)
                {
                    outlookControl.InitializeOutlookControl(this.ItemStore, this, this);
                }

                if (!(c is ISkipChildControls skipChildControls) ||
                    !skipChildControls.SkipChildControls)
                {
                    if (c.Controls.Count > 0)
                    {
                        InitializeControl(c);
                    }
                }
            }
        }

        #endregion

        #region Private methods

        protected override void LoadData()
        {
            var items = this.ItemStore.LoadItems(this.itemIdentificators);
            try
            {
                IsLoadingControls = true;

                if (items.Length == 1)
                {
                    this.LoadControl(this, items.First());
                }
                else
                {
                    var fieldControls = new List<IFieldControl>();
                    this.GetFieldControls(this, ref fieldControls);

                    var controlPermissions = new ControlPermissions(this.ItemStore);

                    foreach (var control in fieldControls)
                    {
                        if (!controlPermissions.IsFieldVisible("Tasks", control.Field))
                        {
                            this.GetLayoutControlItem(control as Control).Visibility = LayoutVisibility.Never;
                            control.IsEditAreaVisible = false;
                            continue;
                        }

                        if (control.Enabled == false)
                        {
                            continue;
                        }

                        if (items.Any(x => controlPermissions.GetControlPermissionType(x, control.Field, false) != ControlPermissionType.Enabled))
                        {
                            control.Enabled = false;
                        }
                        else if (items.Select(x => x[control.Field]).Distinct().Count() == 1)
                        {
                            control.LoadControl(this.ItemStore, items.First(), false, false);
                        }
                        else
                        {
                            switch (control.Field)
                            {
                                case "StartDate":
                                case "DueDate":
                                    control.SetControlValue(DateTime.Now);
                                    break;
                            }
                        }
                    }
                }
            }
            finally
            {
                IsLoadingControls = false;
            }
        }

        private void LoadControl(Control control, OutlookItem taskItem)
        {
            foreach (var c in control.Controls.OfType<Control>())
            {
                if (c is IOutlookControl outlookControl)
                {
                    var alwaysDisabled = c.Enabled == false;
                    outlookControl.LoadControl(this.ItemStore, taskItem, false, false);

                    if (alwaysDisabled)
                    {
                        c.Enabled = false;
                    }
                }
                if (!(c is ISkipChildControls skipChildControls) ||
                    !skipChildControls.SkipChildControls)
                {
                    if (c.Controls.Count > 0)
                    {
                        LoadControl(c, taskItem);
                    }
                }
            }
        }

        private bool SaveData()
        {
            var saved = true;
            Design.DisplayWaitCursor(new Action(() =>
            {
                foreach (var itemIdentificator in this.itemIdentificators)
                {
                    var taskItem = BusinessObjectsFactory.Create(itemIdentificator.ItemGuid, "Tasks", this.itemStore);
                    taskItem.LoadFromDatabaseAndInitialize();
                    if (!this.SaveControl(this, taskItem))
                    {
                        saved = false;
                        return;
                    }

                    var statusChanged = false;
                    if (!this.OnAfterSaveControls(taskItem, out statusChanged))
                    {
                        saved = false;
                        return;
                    }
                    this.SaveItemToDatabase(taskItem, ref statusChanged);

                    if (statusChanged)
                    {
                        BasicWorkflowManager.WorkflowStatusChanged(
                            this.itemStore,
                            taskItem,
                            this.itemStore.UserGuid,
                            taskItem.GetGuid("PrevStateEn"),
                            taskItem.GetGuid("StateEn").Value);
                    }
                }
            }));
            return saved;
        }

        protected bool SaveControl(Control control, OutlookItem taskItem)
        {
            foreach (var c in control.Controls.OfType<Control>())
            {
                if ((c == this.dteStartDate || c == this.dteDueDate) && c.Enabled == false)
                {
                    continue;
                }

                if (c is IOutlookControl outlookControl &&
                    outlookControl.SaveIntoItem(taskItem) == false)
                {
                    return false;
                }

                if (!(c is ISkipChildControls skipChildControls) ||
                    !skipChildControls.SkipChildControls)
                {
                    if (c.Controls.Count > 0 && !SaveControl(c, taskItem))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool OnAfterSaveControls(BusinessObject taskItem, out bool statusChanged)
        {
            statusChanged = false;

            if (this.dteStartDate.Enabled || this.dteDueDate.Enabled)
            {
                var complete = taskItem.GetBoolean("Complete").GetValueOrDefault();
                if (complete && !TaskItemHelper.ChangeTaskStatus(this.itemStore, taskItem, TaskItemHelper.TaskStatus.Completed, out statusChanged))
                {
                    Logger.LogWarning(string.Format("Cannot change status on task with ItemGUID = {0}", taskItem.ItemGuid));
                    MessageBoxHelper.Warn(ResourceManager.GetResourceString("INSUFFICIENT_PERMISSIONS_FOR_ACTION"));
                    return false;
                }
            }

            return true;
        }

        private void SaveItemToDatabase(BusinessObject taskItem, ref bool statusChanged)
        {
            try
            {
                this.ItemStore.SaveItem(this.ConvertToSimpleOutlookItem(taskItem));
            }
            catch (ItemConflictException)
            {
                taskItem = BusinessObjectsFactory.Create(taskItem.ItemGuid, "Tasks", this.itemStore);
                taskItem.LoadFromDatabaseAndInitialize();
                this.SaveControl(this, taskItem);

                OnAfterSaveControls(taskItem, out statusChanged);
                SaveItemToDatabase(taskItem, ref statusChanged);
            }
        }

        private OutlookItem ConvertToSimpleOutlookItem(BusinessObject taskItem)
        {
            var outlookItem = new OutlookItem(taskItem.ItemGuid, "Tasks", 0);
            taskItem.CopyTo(outlookItem);
            return outlookItem;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Text = "TaskFollowUpDialogWithDataControlLogic";
        }
        #endregion
        #endregion
    }
}
