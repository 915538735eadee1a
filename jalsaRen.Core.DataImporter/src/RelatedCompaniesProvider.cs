/*
 * Turns a company reference typed in an import cell into item Guids. Text made only of digits is
 * taken as the company's numeric ID. Text ending in a bracketed number, such as "Acme [42]", uses
 * that number as the ID. Any other text falls back to the base class's FileAs match.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter
{
    public class RelatedCompaniesProvider : RelatedItemsProvider
    {
        /// <summary>
        /// Lazy prefix, then digits in square brackets anchored at the end; group 2 captures the
        /// digits.
        /// </summary>
        private const string COMPANY_IDENTIFIER_REGEX = @"(.*?)\[(\d+)\]$";

        private readonly Regex regex = new Regex(COMPANY_IDENTIFIER_REGEX, RegexOptions.Singleline);

        public RelatedCompaniesProvider(ILocalItemStore itemStore)
            : base(itemStore)
        {
        }

        public override Guid[] GetRelatedModuleItems(string itemTextContent, string tableName)
        {
            Guid? itemGuid;

            // A value that is empty or only whitespace also takes the all-digit branch, because
            // Any finds no non-digit character.
            if (itemTextContent.Trim().Any(x => !Char.IsDigit(x)))
            {
                // TrimEnd keeps trailing spaces after the closing bracket from defeating the end
                // anchor.
                var match = regex.Match(itemTextContent.TrimEnd());

                if (!match.Success)
                {
                    return base.GetRelatedModuleItems(itemTextContent, tableName);
                }

                itemGuid = GetCompanyByIdentificator(tableName, Convert.ToInt64(match.Groups[2].Value.Trim()));
            }
            else
            {
                itemGuid = GetCompanyByIdentificator(tableName, Convert.ToInt64(itemTextContent.Trim()));
            }

            // Returns null when no company has the ID, otherwise a one-element array.
            return itemGuid == null ? null : new[] { itemGuid.Value };
        }

        private Guid? GetCompanyByIdentificator(string tableName, long id)
        {
            var parameters = new[] { new DbQueryParameter("@ID", id) };
            // Trashed items are excluded, and more than one live match for an ID throws.
            var companyIdentifiers = itemStore.SearchItemsIdentifiers(string.Format("[ID] = @ID AND [ItemState] <> {0}", (int)ItemState.Trash), tableName, parameters);
            if (companyIdentifiers.IsEmpty())
            {
                return null;
            }

            if (companyIdentifiers.Length > 1)
            {
                throw new InvalidOperationException(string.Format("Duplicated items by ID = '{0}' were found in '{1}' table", id, tableName));
            }

            return companyIdentifiers[0].ItemGuid;
        }
    }
}
