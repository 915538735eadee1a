/*
 * Wraps enum-value items from an item store as report categories, giving each one's ID and its
 * "en" field as display text. GetCategoriesList runs one search against the store and wraps each
 * result in the order returned.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using jalsaRen;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.WSDataInterface;


namespace ReportsPage
{
    public class ReportCategory
    {
        public string ItemID
        {
            get
            {
                return _categoryItem.ItemID;
            }
        }

        private OutlookItem _categoryItem;

        /// <summary>
        /// The item is kept as given; ItemID and ToString read it on each call.
        /// </summary>
        public ReportCategory(OutlookItem categoryItem)
        {
            _categoryItem = categoryItem;
        }

        public override string ToString()
        {
            // Display text is the item's "en" field.
            return _categoryItem["en"].ToString();
        }


        public static List<ReportCategory> GetCategoriesList(AdministrationPage.jalsaRenWSManagementStore connection)
        {
            List<ReportCategory> categories = new List<ReportCategory>();

            String queryCommand = "EnumType IN ( Select ItemGUID from EWD_EnumTypes where EnumName='ReportCategory')";
            // The connection is cast to jalsaRenItemStore to reach SearchItems; the filter picks enum
            // values whose type is the one named ReportCategory.
            jalsaRen.Core.DataInterface.OutlookItem[] catItems = ((jalsaRen.Core.WSDataInterface.jalsaRenItemStore)connection).SearchItems(queryCommand, "EnumValues");

            // A null or empty search result yields an empty list, never null.
            if (catItems != null && catItems.Length > 0)
            {
                foreach (jalsaRen.Core.DataInterface.OutlookItem catItem in catItems)
                {
                    categories.Add(new ReportCategory(catItem));
                }
            }

            return categories;
        }
    }
}
