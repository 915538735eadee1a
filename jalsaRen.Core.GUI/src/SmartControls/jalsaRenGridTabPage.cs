/*
 * Shows one relation of the parent item as a tab page. Its grid is built by the module named in
 * the relation's ProjectName, and the page can be gated by a licence functionality. The
 * constructor resolves the table definition and parses the relation's restricting functionality
 * name. When one is given, it checks the loaded licence right away. CheckLicenseRestriction stores
 * any restriction in licenseRestriction, which decides the restricted flag, the lock caption
 * without a count, the tooltip and page visibility. RefreshLicenceFunctionalityRestriction runs
 * the same check again on demand.
 */
using DevExpress.Utils;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Resources;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI.SmartControls
{
    public class jalsaRenGridTabPage : jalsaRenGridTabPageBase, IFunctionalityRestrictingElement
    {
        /// <summary>
        /// Is not null when the page contains data from a functionality restricted relation
        /// </summary>
        private readonly Licence.Enumerations.Functionality? restrictingFunctionality = null;

        /// <summary>
        /// Null means the loaded licence does not restrict this page. It is set through the out
        /// parameter in CheckLicenseRestriction, and the caption, tooltip and restriction
        /// properties all read it.
        /// </summary>
        private jalsaRen.Core.Licence.Restrictions.LicenseRestriction licenseRestriction = null;

        public jalsaRenGridTabPage(RelationItem relation, IRelationGridParent relationGridParent, IUserLicenseLocalItemStore itemStore)
            : base(relationGridParent, itemStore)
        {
            // The relation is required because the table definition, settings key, icon and grid
            // are all derived from it.
            if (relation == null)
            {
                throw new ArgumentNullException(nameof(relation));
            }

            this.Relation = relation;
            this.TableDefinition = relation.GetTableDefinition(this.RelationGridParent);

            if (!string.IsNullOrEmpty(relation.RestrictingFunctionalityName))
            {
                // An unknown name throws InvalidOperationException and stops page construction.
                if (!Enum.TryParse(relation.RestrictingFunctionalityName, out Licence.Enumerations.Functionality restrictingFunctionality))
                {
                    throw new InvalidOperationException(relation.RestrictingFunctionalityName + " is unrecognized functionality name");
                }

                // The field is assigned before the check because CheckLicenseRestriction reads
                // restrictingFunctionality.Value.
                this.restrictingFunctionality = restrictingFunctionality;
                this.CheckLicenseRestriction();
            }
        }

        [Browsable(false)]
        public override RelationItem Relation { get; }

        protected TableDefinition TableDefinition { get; }

        protected TableView TableView
        {
            get
            {
                // The table definition must exist before a view can be chosen from it.
                if (this.TableDefinition == null)
                {
                    throw new InvalidOperationException("TableDefinition is not initialized.");
                }

                // An empty or missing view name selects the table's default view. Otherwise the
                // view is looked up by name in the table definition.
                if (string.IsNullOrEmpty(this.Relation?.TableViewName))
                {
                    return this.TableDefinition.DefaultView;
                }

                return this.TableDefinition[this.Relation.TableViewName];
            }
        }

        public override string UserSettingName
        {
            get
            {
                // Table and view names are joined with no separator. For example, table "Orders"
                // with view "Open" gives "OrdersOpen", and with no view gives "Orders".
                return this.Relation.TableName + this.Relation.TableViewName;
            }
        }

        public override bool IsFunctionalityRestrictedByLicence => this.licenseRestriction != null;

        internal override LicenseRestriction FunctionalityLicenceRestriction => this.licenseRestriction;

        protected override void InitializeTabIcons()
        {
            var parameters = new Hashtable
            {
                { "ItemStore", this.ItemStore },
                { "ParentOutlookForm", this.RelationGridParent },
                { "RelationItem", this.Relation }
            };

            // The module that owns the table may supply its own icon through the
            // "GetRelationGridTabIcon" functionality. The hashtable carries the item store, the
            // parent form and the relation.
            this.originalImage = (Image)(ImageWrapper)ModuleManager.GetSupportForFunctionality(this.Relation.TableName, "GetRelationGridTabIcon", parameters);

            // When the module supplies no image, the 12-pixel resource icon named after the table
            // is used.
            if (this.originalImage == null)
            {
                this.originalImage = ResourceManager.Instance.GetIconAsBitmap(this.Relation.TableName, IconSizes.Size12);
            }

            // The grayscale copy is always derived from whichever icon was chosen.
            this.grayScaleImage = Common.Design.MakeGrayscale(this.originalImage);
        }

        protected override IGridTabPageDataGrid CreateDataGrid()
        {
            // The module is found by the relation's ProjectName. A module that is not an
            // AssemblyBase<IFormModule> throws InvalidCastException on the cast. A parent that is
            // not an OutlookForm reaches CreateRelationGrid as null.
            IGridTabPageDataGrid grid =
                   ((AssemblyBase<IFormModule>)this.RelationGridParent.FormManager.GetAssemblyByModuleName(this.Relation.ProjectName)).Module
                   .CreateRelationGrid(this.RelationGridParent as OutlookForm, this.Relation, this.TableView);
            grid.Name = this.Relation.ProjectName;

            return grid;
        }

        protected override void SetPageCaptionAsync()
        {
            // A restricted page skips the record count and passes -1, because the override below
            // ignores the count and shows a lock.
            if (this.licenseRestriction != null)
            {
                this.SetPageCaption(-1);
                return;
            }
            base.SetPageCaptionAsync();
        }

        protected override void SetPageCaption(int count)
        {
            if (this.licenseRestriction != null)
            {
                // The restricted caption is the title plus a lock symbol, with no record count.
                this.Text = this.PageTitle + " 🔒";
                return;
            }

            base.SetPageCaption(count);
        }

        protected override int GetRelatedRecordsCount()
        {
            return RelationsHelper.GetRelatedRecordsCount(this.Relation, this.TableView, this.RelationGridParent);
        }

        public override void InitializePage()
        {
            base.InitializePage();

            // The header text comes from the relation through the helper, not from a resource
            // string.
            this.PageTitle = ItemDetailTabControlHelper.GetTabItemHeader(this.Relation, RelationGridParent as IRelationGridParent, this.RelationGridParent.FormManager);
            this.SetTabIcon(this.RelationGridParent.DataItemCreated);

            if (this.RelationGridParent.IsPrintOnly)
            {
                this.DisplayData(false);
            }
            else
            {
                this.SetPageCaption();
            }
        }

        public void RefreshLicenceFunctionalityRestriction()
        {
            // Pages without a restricting functionality never have a licence restriction, so there
            // is nothing to refresh.
            if (restrictingFunctionality == null)
            {
                return;
            }

            this.CheckLicenseRestriction();
        }

        private void CheckLicenseRestriction()
        {
            // There are three outcomes. If there is no restriction, the tooltip is cleared and the
            // page is shown. If there is a restriction and restricted features are set to be
            // shown, a tooltip explains it and PageVisible is left as it was. Otherwise the page
            // is hidden.
            if (!this.ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(restrictingFunctionality.Value, out licenseRestriction))
            {
                this.SuperTip = null;
                this.PageVisible = true;
            }
            else if (ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence)
            {
                this.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(this.licenseRestriction);
            }
            else
            {
                this.PageVisible = false;
            }

            // The caption is refreshed in every case, so the lock appears or disappears with the
            // new restriction state.
            this.SetPageCaptionAsync();
        }
    }
}
