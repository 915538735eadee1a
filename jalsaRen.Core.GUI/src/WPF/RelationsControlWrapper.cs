/*
 * Exposes the relation tabs of an ItemDetailWindow's DXTabControl through IRelationsControl. The
 * current folder, relation and add-permission properties read from the selected tab when it is a
 * RelationGridTabDescriptor; otherwise they are null, or false for the Can properties. Data is
 * refreshed three ways: UpdateData on demand, link-finished events limited to the linked child
 * table, and a RefreshCheckTimer whose DataChanged event refreshes tabs that are not selected.
 * Dispose stops the timer and disposes its container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.WPF
{
    internal class RelationsControlWrapper : IRelationsControl
    {
        public event EventHandler FolderNameChanged;

        private readonly DXTabControl relationsTabControl;
        private readonly ItemDetailWindow itemDetailWindow;
        private readonly Container components;
        private readonly RefreshCheckTimer refreshCheckTimer;

        public RelationsControlWrapper(ItemDetailWindow itemDetailWindow)
        {
            if (itemDetailWindow == null)
            {
                throw new ArgumentNullException(nameof(itemDetailWindow));
            }

            // nameof on a member access gives only the last name, so the exception reports
            // "RelationItems".
            if (itemDetailWindow.RelationItems == null)
            {
                throw new ArgumentNullException(nameof(itemDetailWindow.RelationItems));
            }

            if (itemDetailWindow.TabControl == null)
            {
                throw new ArgumentNullException(nameof(itemDetailWindow.TabControl));
            }

            this.itemDetailWindow = itemDetailWindow;
            RelationItems = itemDetailWindow.RelationItems;
            relationsTabControl = itemDetailWindow.TabControl;
            components = new Container();
            refreshCheckTimer = new RefreshCheckTimer(components);
            // The timer is started immediately, so OnDataChanged can fire as soon as construction
            // finishes.
            refreshCheckTimer.EnableChangesChecking = true;
            refreshCheckTimer.Enabled = true;
            refreshCheckTimer.DataChanged += OnDataChanged;

            // FolderNameChanged is raised on every selection change, even when the new tab has the
            // same folder, and the wrapper is the sender.
            relationsTabControl.SelectionChanged += (sender, e) =>
            {
                FolderNameChanged?.Invoke(this, System.EventArgs.Empty);
            };

            this.itemDetailWindow.LinkWithFinished += OnAddLinkFinished;
            this.itemDetailWindow.AfterLinkWithNew += OnAddLinkFinished;
        }
        
        public RelationItems RelationItems { get; }

        public string CurrentFolderName => ActiveTabControl?.FolderName;

        public RelationItem CurrentRelationInfo => ActiveTabControl?.Relation;

        public string AddNewRelationType => ActiveTabControl?.Relation.AddNewRelationRelationType;

        public string AddExistingRelationType => ActiveTabControl?.Relation.AddExistRelationRelationType;

        public string Filter => CurrentRelationInfo.Filter;

        public bool CanAddNew => ActiveTabControl?.Relation.AddNewRelation ?? false;

        public bool CanAddExisting => ActiveTabControl?.Relation.AddExistRelation ?? false;

        public IEnumerable<IPrintableTabPage> PrintableTabPages => relationsTabControl.Items.OfType<RelationGridTabDescriptor>();

        /// <summary>
        /// Null when no tab is selected or the selected tab is of another descriptor type.
        /// </summary>
        private RelationGridTabDescriptor ActiveTabControl => relationsTabControl.SelectedItem as RelationGridTabDescriptor;

        public void Initialize(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent)
        {
        }

        public void UpdateData(string folderName = null)
        {
            foreach (var tabPage in relationsTabControl.Items.OfType<DataGridTabDescriptorBase>())
            {
                // A null or empty folderName refreshes every data-grid tab; otherwise only tabs
                // reporting that they are affected by that folder are refreshed.
                if (string.IsNullOrEmpty(folderName) || tabPage.IsPageDataAffectedByFolder(folderName))
                {
                    tabPage.UpdateData();
                }
            }
        }

        public bool CanDropData(DataObjectWrapper dataObjectWrapper)
        {
            return GetGridTabPagesAllowingDataDrop(dataObjectWrapper).Any();
        }

        public void DropData(DataObjectWrapper dataObjectWrapper)
        {
            // The data goes only to the first accepting tab in the comparer's order, and nothing
            // happens when no tab accepts it.
            GetGridTabPagesAllowingDataDrop(dataObjectWrapper).FirstOrDefault()?.OnDropData(dataObjectWrapper);
        }

        public void RefreshLicenseRestrictions()
        {
            foreach (var element in relationsTabControl.Items.OfType<IFunctionalityRestrictingElement>())
            {
                element.RefreshLicenceFunctionalityRestriction();
            }
        }

        public IRelationGridTabPage GetRelationGridTabDescriptor(Predicate<RelationItem> predicate)
        {
            // Returns the first tab in tab order whose relation matches, or null when none does.
            return relationsTabControl.Items
                .OfType<IRelationGridTabPage>()
                .FirstOrDefault(x => predicate(x.Relation));
        }

        public void Dispose()
        {
            if (refreshCheckTimer != null)
            {
                refreshCheckTimer.Stop();
                refreshCheckTimer.Dispose();
            }

            if (components != null)
            {
                components.Dispose();
            }
        }

        private IOrderedEnumerable<RelationGridTabDescriptor> GetGridTabPagesAllowingDataDrop(DataObjectWrapper dataObjectWrapper)
        {
            // OrderBy is stable, so tabs the comparer ranks equal keep their tab order.
            return relationsTabControl.Items
                .OfType<RelationGridTabDescriptor>()
                .Where(x => x.IsDropDataSupported(dataObjectWrapper))
                .OrderBy(x => x.Relation, new RelationItemsDropDataSortComparer());
        }

        /// <summary>
        /// Both LinkWithFinished and AfterLinkWithNew end here, refreshing only tabs affected by
        /// the linked child table.
        /// </summary>
        private void OnAddLinkFinished(object sender, LinkEventArgs args)
        {
            UpdateData(args.ChildTableName);
        }

        private void OnDataChanged(object sender, CancelEventArgs e)
        {
            foreach (var tabPage in relationsTabControl.Items.OfType<DataGridTabDescriptorBase>())
            {
                // The selected tab is left as it is, and only the others are refreshed. The cancel
                // flag in the event args is never set.
                if (!tabPage.IsSelected)
                {
                    tabPage.UpdateData();
                }
            }
        }
    }
}
