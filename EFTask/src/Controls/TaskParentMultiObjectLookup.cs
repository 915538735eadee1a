/*
 * A lookup that picks a task's superior item from Leads, Projects and Marketing, and also from
 * Tasks unless the loaded license restricts subtasks. It stores item IDs and shows FileAs. The
 * constructor fixes all configuration, and the property overrides hide it from designer
 * serialization. After the base saves relations, SaveRelations links the task's originating email
 * to the chosen item, or to a chosen task's top-level project. It then updates the task's
 * top-level project and level. GetTopLevelProjectItemGuid returns a non-task selection as is and
 * follows TOPLEVELPROJECT for a task.
 */
namespace EFTask.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using DevExpress.Xpo;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.FormsCommon.Controls;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.Licence;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.Licence.Restrictions;

    public class TaskParentMultiObjectLookup : SuperiorItemMultiObjectLookup
    {
        /// <summary>
        /// Stays null when subtasks aren't restricted; otherwise maps "Tasks" to the license
        /// restriction returned by GetRestrictedFolderNames.
        /// </summary>
        private Dictionary<string, LicenseRestriction> restrictedFolderNames;

        public TaskParentMultiObjectLookup()
        {
            this.PermissionKey = "SuperiorItem";
            this.RelationType = "TASKPARENT";

            this.LayoutFolderName = "Tasks";
            this.LayoutKey = "SuperiorItem";
            this.ToolTipResourceKey = "SuperiorItemToolTip";

            this.TableDefinitionXml = "SuperiorItemTableDefinition.xml";
            this.DisplayMember = "FileAs";
            // Values are item IDs.
            this.ValueMember = "ItemID";

            // True when the loaded license restricts the subtasks functionality;
            // licenseRestriction then describes that restriction.
            var restrictedProjectModule = UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksSubtasks, out var licenseRestriction);
            
            this.DatabaseObjectDescriptorType = restrictedProjectModule ? DatabaseObjectDescriptorType.TaskSuperiorItemDescriptor : DatabaseObjectDescriptorType.TaskSuperiorItemDescriptor;
            // Under the restriction Tasks is left out, so a task can't be chosen as a superior
            // item.
            this.DataTables = restrictedProjectModule
                              ? new[] { "Leads", "Projects", "Marketing" }
                              : new[] { "Leads", "Projects", "Marketing", "Tasks" };

            if (restrictedProjectModule)
            {
                this.restrictedFolderNames = new Dictionary<string, LicenseRestriction>
                {
                    ["Tasks"] = licenseRestriction
                };
            }
        }

        #region Properties

        #region Hide from designer

        /// <summary>
        /// Hidden so hosting forms don't write their own values in designer code over what the
        /// constructor sets.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string PermissionKey
        {
            get { return base.PermissionKey; }
            set { base.PermissionKey = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string RelationType
        {
            get { return base.RelationType; }
            set { base.RelationType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string DisplayMember
        {
            get { return base.DisplayMember; }
            set { base.DisplayMember = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string[] DataTables
        {
            get { return base.DataTables; }
            set { base.DataTables = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DatabaseObjectDescriptorType DatabaseObjectDescriptorType
        {
            get { return base.DatabaseObjectDescriptorType; }
            set { base.DatabaseObjectDescriptorType = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string LayoutKey
        {
            get { return base.LayoutKey; }
            set { base.LayoutKey = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string LayoutFolderName
        {
            get { return base.LayoutFolderName; }
            set { base.LayoutFolderName = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string TableDefinitionXml
        {
            get { return base.TableDefinitionXml; }
            set { base.TableDefinitionXml = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string ToolTipResourceKey
        {
            get { return base.ToolTipResourceKey; }
            set { base.ToolTipResourceKey = value; }
        }

        #endregion Hide from designer

        #endregion Properties

        #region Event handlers

        #region Overrides

        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            // The data source is cleared before the base load, so each loaded item starts from an
            // empty one.
            this.ClearDataSource();

            base.LoadItem(diItem, isUpdating);
        }

        protected override void SetDataSource(object dataSource)
        {
            // Listeners see the new source, cast to XPInstantFeedbackSource, before the base
            // applies it.
            this.DataSourceChanging?.Invoke(this, (XPInstantFeedbackSource)dataSource);

            base.SetDataSource(dataSource);
        }

        protected override Dictionary<string, LicenseRestriction> GetRestrictedFolderNames()
        {
            return this.restrictedFolderNames;
        }

        #endregion Overrides

        #endregion Event handlers

        /// <summary>
        /// Event raised before setting a DataSource.
        /// </summary>
        internal event EventHandler<XPInstantFeedbackSource> DataSourceChanging;

        /// <summary>
        /// Find a Project guid belonging to the Task selected as Superior Item.
        /// </summary>
        /// <returns>Related guid or null.</returns>
        internal Guid? GetTopLevelProjectItemGuid()
        {
            if (!this.SelectedItemGuid.HasValue)
            {
                // Nothing is selected.
                return null;
            }

            if (this.SelectedItemFolderName != "Tasks")
            {
                // A non-task selection is returned as is.
                return this.SelectedItemGuid;
            }

            var relationsManager = new RelationsManager(this.ItemStore);

            // For a task, the guid reached through its TOPLEVELPROJECT relation is returned, or
            // null if there is none.
            return relationsManager.GetSingleRelatedItemGuid(this.SelectedItemGuid.Value, "TOPLEVELPROJECT", null);
        }

        protected override void SaveRelations(OutlookItem item)
        {
            // Base relations are saved first, so the email link and top-level update below see the
            // new superior item.
            base.SaveRelations(item);

            // after all we need to create a relation between the selected item and email origin of this task
            this.CreateRelationBetweenEmailOriginAndSuperiorItem(item.ItemGuid);
            new TasksHelper(this.ItemStore).UpdateTopLevelProjectAndLevel(item.ItemGuid);
        }

        /// <summary>
        /// Create a relation of selected Superior item to email origin of this task.
        /// </summary>
        /// <param name="taskGuid"> Guid of the actual task. </param>
        private void CreateRelationBetweenEmailOriginAndSuperiorItem(Guid taskGuid)
        {
            var taskOrigin = new TasksHelper(this.ItemStore).GetEmailOrigin(taskGuid);

            // is it originated from an email?
            if (taskOrigin == null)
            {
                // The task did not come from an email.
                return;
            }

            var emailHelper = new EmailsHelper(this.ItemStore);

            // is email already related to a superior item of the same type?
            if (emailHelper.GetSuperiorItemIdentificator(taskOrigin.ItemGuid) != null)
            {
                // An email that already has a superior item keeps it.
                return;
            }

            // is selected Superior an Item which can contain an Email too?
            if (EmailsHelper.IsSuperiorItemFolder(this.SelectedItemFolderName))
            {
                // Folders that can hold an email get a direct link to it.
                emailHelper.CreateSuperiorItemRelation(this.SelectedItemGuid.Value, this.SelectedItemFolderName, taskOrigin.ItemGuid);
            }

            // try if we can create the relations accordingly to the selected Item -> find a related Project
            else if (this.SelectedItemFolderName == "Tasks")
            {
                // A chosen task passes the link on to its top-level project, if that task has one.
                var projectIdentificator = new TasksHelper(this.ItemStore).GetTopLevelProjectItemIdentificator(this.SelectedItemGuid.Value);

                if (projectIdentificator != null)
                {
                    emailHelper.CreateSuperiorItemRelation(projectIdentificator.ItemGuid, projectIdentificator.FolderName, taskOrigin.ItemGuid);
                }
            }
        }

    }
}
