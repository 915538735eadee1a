/*
 * Wraps store items that hold report category enum values, exposing each one's GUID and a display
 * name in the current two-letter language code. GetCategoriesList searches the store's EnumValues
 * items for those whose enum type is named ReportCategory and wraps every match.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Linq;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Administration.Pages.ReportsPage
{
    public class ReportCategory
    {
        private OutlookItem categoryItem;

        public Guid ItemGuid
        {
            // Relies on the wrapped item being convertible to ItemIdentificator to read its GUID.
            get { return ((ItemIdentificator)categoryItem).ItemGuid; }
        }

        public ReportCategory(OutlookItem categoryItem)
        {
            this.categoryItem = categoryItem;
        }

        public override string ToString()
        {
            return categoryItem[AdministrationPageBase.TwoLetterLangCode].ToString();
        }

        public static List<ReportCategory> GetCategoriesList(jalsaRenWSManagementStore connection)
        {
            System.Collections.Generic.List<ReportCategory> list = new System.Collections.Generic.List<ReportCategory>();
            // The subquery resolves the enum type's GUID from its name, so only values of the
            // ReportCategory enum match.
            string filter = "EnumType IN ( Select ItemGUID from EWD_EnumTypes where EnumName='ReportCategory')";
            OutlookItem[] items = connection.SearchItems(filter, "EnumValues");
            // A null or empty search result yields an empty list, never null.
            if (items != null && items.Length > 0)
            {
                foreach (OutlookItem item in items)
                {
                    list.Add(new ReportCategory(item));
                }
            }

            return list;
        }
    }
}
