/*
 * Picks the default-value resolver for a row by its folder name. Rows from "Emails" get
 * EmailsDefaultValueResolver and any other folder gets DefaultValueResolver; both receive the same
 * store and row.
 */
using System;
using jalsaRen.Core.Data.DefaultValueResolvers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    public static class DefaultValueResolverFactory
    {
        public static DefaultValueResolverBase GetDefaultValueResolver(IItemStore itemStore, RowItem rowItem)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (rowItem == null)
                throw new ArgumentNullException("rowItem");

            // The match is exact and case-sensitive, so a folder named "emails" goes to the
            // default branch.
            switch (rowItem.FolderName)
            {
                case "Emails":
                    return new EmailsDefaultValueResolver(itemStore, rowItem);
                default:
                    return new DefaultValueResolver(itemStore, rowItem);
            }
        }
    }
}
