/*
 * A task lookup bound to the Tasks table that works together with a separate superior-item lookup.
 * When its popup opens, it narrows the popup grid's first column to the tasks related through
 * "TASKPARENT" to the item chosen in the superior lookup. When the user picks a task while the
 * superior lookup is empty, it fills that lookup with the task's top-level project. The superior
 * lookup must be assigned through SuperiorItemRelationTextBox before the popup opens or a value is
 * chosen, since both handlers use it without a null check.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Filtering;
using jalsaRen.Core.Interfaces;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections.Generic;
using jalsaRen.Core.GUI.RepositoryItems;
using jalsaRen.Core.Extensions;

namespace EFWorkReport.Controls
{
    public class TaskSingleRelationTextBox : jalsaRenSingleRelationTextBox
    {
        private jalsaRenMultiObjectLookup superiorItemRelationTextBox;

        /// <summary>
        /// Fixes the table, relation type, layout and permission keys for tasks, and wires the two
        /// handlers that keep this box and the superior lookup in step.
        /// </summary>
        public TaskSingleRelationTextBox()
        {
            DisplayMember = "FileAs";
            base.LayoutFolderName = "WorkReports";
            base.LayoutKey = "Task";
            base.PermissionKey = "Task";
            base.RelationType = "TASK";
            TableName = "Tasks";
            Popup += (sender, e) => SetRelatedItemsFilter();
            EditValueChangedByUser += OnEditValueChangedByUser;
        }

        /// <summary>
        /// Hidden keeps the designer from writing these properties into form code, so the values
        /// set in the constructor are not overridden there.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string DisplayMember
        {
            get => base.DisplayMember;
            set => base.DisplayMember = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string LayoutFolderName
        {
            get => base.LayoutFolderName;
            set => base.LayoutFolderName = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string LayoutKey
        {
            get => base.LayoutKey;
            set => base.LayoutKey = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string PermissionKey
        {
            get => base.PermissionKey;
            set => base.PermissionKey = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string RelationType
        {
            get => base.RelationType;
            set => base.RelationType = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string TableName
        {
            get => base.TableName;
            set => base.TableName = value;
        }

        /// <summary>
        /// Write-once link to the superior lookup: a null assigned before any control is ignored,
        /// and any later assignment throws.
        /// </summary>
        public jalsaRenMultiObjectLookup SuperiorItemRelationTextBox
        {
            get => superiorItemRelationTextBox;
            set
            {
                if (superiorItemRelationTextBox != null)
                {
                    throw new InvalidOperationException("The control was already set");
                }

                if (value != null)
                {
                    superiorItemRelationTextBox = value;
                }
            }
        }

        /// <summary>
        /// Устанавливает фильтр для вложенного (последнего) задания
        /// Если известен верхнеуровневый проект, то использует его (его подзадачи)
        /// Иначе использует результаты стандартного фильтра
        /// </summary>
        private void SetRelatedItemsFilter()
        {
            // The first popup column carries the filter, and its standard criteria are kept as the
            // active filter string, or an empty string when there are none.
            GridColumn currentColumn = Properties.PopupView.Columns.First();
            CriteriaOperator standardFilter = Properties.PopupView.ActiveFilter.GetCriteria(currentColumn);
            Properties.PopupView.ActiveFilterString = (standardFilter?.ToString()) ?? string.Empty;
            // Stays null when no superior item is selected or it has no related tasks, and is then
            // passed on as null.
            HashSet<Guid> rawtaskIdentificators = null;
            if (superiorItemRelationTextBox.SelectedItemGuid.HasValue)
            {
                RelationsManager relationsManager = new RelationsManager(ItemStore);
                Guid[] taskIdentificators = relationsManager.GetRelatedItemIdentifiers(superiorItemRelationTextBox.SelectedItemGuid.Value, "TASKPARENT", "Tasks", null);
                if (!taskIdentificators.IsEmpty())
                {
                    rawtaskIdentificators = new HashSet<Guid>();
                    rawtaskIdentificators.UnionWith(taskIdentificators);
                    // Adds the current selection so it stays visible even when it is not a child
                    // of the superior item, e.g. children {A, B} with C selected gives {A, B, C}.
                    if (this.SelectedItemGuid.HasValue)
                    {
                        if (!rawtaskIdentificators.Contains(this.SelectedItemGuid.Value))
                        {
                            rawtaskIdentificators.Add(this.SelectedItemGuid.Value);
                        }
                    }
                }
            }
            // The superior lookup's text and the collected identifiers are combined into the
            // criteria placed on the first column.
            var taskFilter = new ItemIdentifierFilterBuilder().BuildTasksOfSuperiorItemFilter(superiorItemRelationTextBox.Text,
                                                                                                                             rawtaskIdentificators?.ToArray());
            currentColumn.FilterInfo = taskFilter;
        }
        
        private void OnEditValueChangedByUser(object sender, jalsaRen.Core.GUI.EventArgs.ChangedEventArgs e)
        {
            // Returns when nothing is selected or the superior lookup already has a value, so an
            // existing superior choice is never replaced.
            if (EditValue == null
                || superiorItemRelationTextBox.IsFilled)
            {
                return;
            }

            // Assumes a non-null EditValue is always a task Guid, and the cast throws otherwise.
            Guid selectedTaskGuid = (Guid)EditValue;
            TasksHelper tasksHelper = new TasksHelper(ItemStore);
            ItemIdentificator projectIdentificator = tasksHelper.GetTopLevelProjectItemIdentificator(selectedTaskGuid);

            superiorItemRelationTextBox.SetValue(projectIdentificator);
        }
    }
}
