/*
 * Hosts the relation grid tabs of the tasks add-in and ties them to the window that owns the task
 * item. Initialize must run first, because the add-permission properties, page creation and the
 * action handlers all read the parent control it stores. Each relation item from the tasks
 * relation definitions becomes an OutlookGridTabPage, and the hub page is styled the same way.
 * ExecuteAction is the single entry for relation commands: it either reports whether adding is
 * allowed or builds link arguments from the selected tab's relation and hands them to the parent
 * control.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraTab.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Office.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
    [ComVisible(false)]
    internal class OutlookGridTabControl : jalsaRenGridTabControl
    {
        /// <summary>
        /// Assigned only in Initialize; every property and handler below dereferences it, so it is
        /// null until then.
        /// </summary>
        private IItemParentControl itemParentControl;

        /// <summary>
        /// Null when nothing is selected or when the selected page is not an OutlookGridTabPage,
        /// such as the hub page.
        /// </summary>
        protected OutlookGridTabPage CurrentTabPage
        {
            get { return SelectedTabPage as OutlookGridTabPage; }
        }

        public override bool CanAddNew
        {
            // Both sides must agree: if the parent control forbids relations, this is false
            // whatever the base class allows.
            get { return this.itemParentControl.CanAddRelation && base.CanAddNew; }
        }

        public override bool CanAddExisting
        {
            get { return this.itemParentControl.CanAddRelation && base.CanAddExisting; }
        }

        #region Initialization

        public void Initialize(IUserLicenseLocalItemStore itemStore, IItemParentControl itemParentControl)
        {
            // Stored before the base initialization so that any page built afterwards by
            // CreateGridTabPage gets a non-null parent control.
            this.itemParentControl = itemParentControl;
            base.Initialize(itemStore, this.itemParentControl);
            this.barAndDockingController.SetClassicStyle();
        }

        protected override RelationItems GetRelationItemsDefinition()
        {
            return TasksRelationItemsProvider.RelationItems;
        }

        protected override jalsaRenGridTabPageBase CreateGridTabPage(RelationItem item)
        {
            // The page takes the shared bar manager, which it passes on to its data grid.
            OutlookGridTabPage page = new OutlookGridTabPage(ItemStore, itemParentControl, barManager, item);
            ClassicStyleController.SetClassicStyle(page.Appearance, page.LookAndFeel);
            // With this flag set, the page's CreateDataGrid also forces the classic look onto the
            // grid.
            page.UseClassicStyle = true;
            return page;
        }

        protected override HubGridTabPage CreateHubGridTabPage()
        {
            HubGridTabPage page = base.CreateHubGridTabPage();
            ClassicStyleController.SetClassicStyle(page.Appearance, page.LookAndFeel);
            page.UseClassicStyle = true;
            return page;
        }

        #endregion

        protected override void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e)
        {
            base.OnSelectedPageChanged(sender, e);
            // Runs after the base has processed the switch, so the parent refreshes its ribbon and
            // status bar against the new selection.
            itemParentControl.RefreshRibbonControlsAndStatusBar();
        }

        #region Actions handling

        /// <summary>
        /// The two add actions return null and the two query actions return a boxed bool; any other
        /// action throws NotImplementedException.
        /// </summary>
        public object ExecuteAction(jalsaRenActions action, ItemBase item, Hashtable parameters)
        {
            switch (action)
            {
                case jalsaRenActions.AddExistingRelation:
                    AddExistingRelation();
                    break;

                case jalsaRenActions.AddNewRelation:
                    AddNewRelation(item);
                    break;

                case jalsaRenActions.CanAddNewRelation:
                    return CanAddNew;

                case jalsaRenActions.CanAddExistingRelation:
                    return CanAddExisting;

                default:
                    throw new NotImplementedException();
            }

            return null;
        }

        private void AddNewRelation(ItemBase item)
        {
            // With no Outlook relation tab selected there is no relation to link against, so the
            // command does nothing.
            if (CurrentTabPage == null)
            {
                return;
            }

            LinkEventArgs args = GetLinkEventArgs(CurrentTabPage.Relation.AddNewRelationRelationType);
            // The parent control carries out the creation; this control does not reload its grid
            // here.
            this.itemParentControl.OnLinkWithNew(item, args);
        }

        private void AddExistingRelation()
        {
            if (CurrentTabPage == null)
            {
                return;
            }

            LinkEventArgs args = GetLinkEventArgs(CurrentTabPage.Relation.AddExistRelationRelationType);
            // The grid is reloaded only when the parent reports that a link was made.
            if (this.itemParentControl.OnLinkWithExisting(args))
            {
                UpdateData();
            }
        }

        /// <summary>
        /// Callers must first check that CurrentTabPage is not null, because the table name, filter
        /// and relation type all come from its relation.
        /// </summary>
        private LinkEventArgs GetLinkEventArgs(string relationType)
        {
            return new LinkEventArgs(itemParentControl,
                CurrentTabPage.Relation.TableName,
                relationType,
                CurrentTabPage.Relation.Filter);
        }

        #endregion
    }
}
