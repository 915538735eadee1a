/*
 * Fills in default values for email rows: Hash is computed from four email fields, and
 * SentMailGUID is set to a new guid. GetDefaultValueColumns decides which of these columns apply,
 * based on ItemVersion and on the fields the row contains. Resolve handles each of those column
 * names.
 */
using jalsaRen.Core.Enums;
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.DefaultValueResolvers
{
    /// <summary>
    /// Sets email table default values.
    /// </summary>
    internal class EmailsDefaultValueResolver : DefaultValueResolverBase
    {
        public EmailsDefaultValueResolver(IItemStore itemStore, RowItem rowItem)
            : base(itemStore, rowItem)
        {
        }

        protected override void Resolve(RowItem rowItem, string column)
        {
            switch (column)
            {
                // Only these two column names are handled, so GetDefaultValueColumns must never
                // return any other name.
                case "Hash":
                    SetHash(rowItem);
                    break;
                case "SentMailGUID":
                    rowItem["SentMailGUID"] = OutlookItem.CreateNewGuid();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void SetHash(RowItem rowItem)
        {
            var fieldPresent = new[]
            {
                rowItem.ContainsField("FileAs"),
                rowItem.ContainsField("SenderEmailAddress"),
                rowItem.ContainsField("To"),
                rowItem.ContainsField("SentOn")
            };
            // When none of the four fields is supplied, Hash is left untouched.
            if (!fieldPresent.Any(b => b))
            {
                return;
            }
            // Partial input is rejected. For example, a row with only To set throws instead of
            // hashing with missing parts.
            if (!fieldPresent.All(b => b))
            {
                throw new InvalidOperationException("To compute the email hash, all four fields must be sent. Supply 'FileAs', 'SenderEmailAddress', 'To' and 'SentOn'.");
            }
            // FileAs and To go through Convert.ToString, which turns null into an empty string,
            // while the sender and SentOn are read with GetNotNullValue.
            var fileAs = Convert.ToString(rowItem["FileAs"]);
            var senderEmailAddress = rowItem.GetNotNullValue<string>("SenderEmailAddress");
            var to = Convert.ToString(rowItem["To"]);
            var sentOn = rowItem.GetNotNullValue<DateTime>("SentOn");
            rowItem["Hash"] = EmailsHelper.ComputeEmailHash(fileAs, senderEmailAddress, to, sentOn);
        }

        protected override DataColumn[] GetDefaultValueColumns(RowItem rowItem)
        {
            // The row must carry ItemVersion as an int, or this cast fails.
            var version = (int)rowItem["ItemVersion"];
            // Drafts always get both defaults, whatever fields the row contains.
            if (version == (int)EmailStateVersion.Draft) return new[]
            {
                new DataColumn("Hash", typeof(string)),
                new DataColumn("SentMailGUID", typeof(Guid))
            };

            var result = new System.Collections.Generic.List<DataColumn>(2);

            // Any one of the four fields is enough to request Hash, and SetHash then requires all
            // four.
            var fieldContained = rowItem.ContainsField("FileAs") || rowItem.ContainsField("SenderEmailAddress") ||
                                 rowItem.ContainsField("To") || rowItem.ContainsField("SentOn");
            if (fieldContained) result.Add(new DataColumn("Hash", typeof(string)));

            // SentMailGUID is regenerated only when the row already supplies that field.
            if (rowItem.ContainsField("SentMailGUID")) result.Add(new DataColumn("SentMailGUID", typeof(Guid)));

            return result.ToArray();
        }
    }
}
