/*
 * Supplies cart-specific subclasses for a relation grid tab, an outlook form layout, an
 * additional-fields control and a grid view. The tab page counts related records through a cart
 * grid data provider keyed on the parent container's item GUID. The layout control reaches through
 * its layout container to the in-memory child-item container, both to initialize its user-fields
 * control and to find the layout item that hosts it. The grid view resolves an item's owner by
 * loading the item from the store.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using ZalteVel.Utils;

namespace ZalteVel.Controls
{
    #region CartGridTabPage
    /// <summary>
    /// Relation tab page whose record count comes from a cart-specific data provider rather than
    /// the base counting.
    /// </summary>
    internal class CartGridTabPage : jalsaRenGridTabPage
    {
        public CartGridTabPage(IUserLicenseLocalItemStore itemStore, jalsaRen.Core.GUI.Interfaces.IRelationGridParent relationGridParent, jalsaRen.Core.Xml.Base.RelationItem relationItem)
            : base(relationItem, relationGridParent, itemStore)
        {
        }

        protected override int GetRelatedRecordsCount()
        {
            // RelationGridParent must implement ILinkableDataItemContainer; the cast throws
            // InvalidCastException otherwise, and its ItemGuid scopes the count to the parent
            // item.
            jalsaRen.Core.Data.RelatedGridDataProvider dataProvider = new ZalteVel.Controls.Grids.DataProviders.CartGridDataProvider(
                ItemStore, TableView, ((ILinkableDataItemContainer)RelationGridParent).ItemGuid, Relation, false);

            return dataProvider.GetCountRelatedItems();
        }
    }
    #endregion CartGridTabPage

    #region CartsOutlookFormLayoutControl
    internal class CartsOutlookFormLayoutControl : jalsaRenOutlookFormLayoutControl
    {
        /// <summary>
        /// Hides the base member so callers get the detail container type; the cast throws if the
        /// underlying layoutContainer is any other type.
        /// </summary>
        new private ZalteVel.Layout.ItemDetailContainerBase LayoutContainer
        {
            get
            {
                return (ZalteVel.Layout.ItemDetailContainerBase)base.layoutContainer;
            }
        }

        /// <summary>
        /// The passed layout item is ignored; the user-fields control inside the in-memory
        /// child-item container is initialized instead.
        /// </summary>
        protected override void OnInitializeGeneralAdditionalFields(DevExpress.XtraLayout.LayoutControlItem generalCustomFieldsLayoutItem)
        {
            ((jalsaRenAdditionalFieldsControl)LayoutContainer.ItemContainerWithInMemoryChildItems.afcUserFields).InitializeControls();
        }

        /// <summary>
        /// Ignores the supplied item collection and looks up the layout item hosting the child-item
        /// container directly in the layout control.
        /// </summary>
        protected override DevExpress.XtraLayout.LayoutControlItem GetGeneralCustomFieldsControlRelatedLayoutItem(DevExpress.XtraLayout.Utils.BaseItemCollection baseLayoutItems)
        {
            return ((DevExpress.XtraLayout.LayoutControl)LayoutContainer.LayoutControl).GetItemByControl(LayoutContainer.ItemContainerWithInMemoryChildItems);
        }
    }
    #endregion CartsOutlookFormLayoutControl

    #region GoodsInCartAllAdditionalFieldsControl
    class GoodsInCartAllAdditionalFieldsControl : jalsaRenGeneralAdditionalFieldsControl
    {
        protected override AdditionalFieldsControlType AdditionalFieldsType
        {
            get { return AdditionalFieldsControlType.Regular; }
        }

        /// <summary>
        /// Returning false means child controls are not skipped.
        /// </summary>
        public override bool SkipChildControls
        {
            get { return false; }
        }
    }
    #endregion GoodsInCartAllAdditionalFieldsControl

    #region GoodsInCartGridView
    class GoodsInCartGridView : jalsaRenGridView
    {
        /// <summary>
        /// The folder name is not used; the item is loaded from the table named by the view
        /// definition, and a missing item throws instead of yielding an empty GUID.
        /// </summary>
        protected override Guid GetItemOwnerGuid(Guid itemGuid, string folderName)
        {
            OutlookItem rowItem = ((IItemStore)this.ItemStore).LoadItem(itemGuid, this.ViewDefinition.TableName);
            if (rowItem == null)
            {
                throw new InvalidOperationException(string.Format("Could not load item with ItemID = '{0}'", itemGuid));
            }

            return rowItem.OwnerGuid;
        }
    }
    #endregion GoodsInCartGridView
}
