/*
 * Links an imported item to existing companies named in one companies column, using GENERAL
 * relations to the Companies folder. ProcessField checks three cell formats in order: digits with
 * only commas and spaces around them are company IDs, text containing "]," or ending in "]" is
 * names with bracketed IDs, and anything else is semicolon-separated FileAs names. Each format
 * resolves its entries to company GUIDs through store searches and passes them to Process. Process
 * adds a relation for each GUID and removes the item's other existing company relations. A name
 * that finds no company, or several, reports a failure and adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Helpers;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	public class CreateCompanyRelations : ImportProcessorBase<Guid>
	{
		// [id]
		private const string ID_REGEX = @"(.*?)\[(\d+)";
		private const string COMPANY_WITH_NAME_AND_ID_SEPARATOR = @"],";

		private readonly Regex regex = new Regex(ID_REGEX, RegexOptions.Singleline);

		public CreateCompanyRelations(
			IUserLicenseLocalItemStore itemStore,
			ContactFieldsProvider fieldsProvider)
			: base(itemStore, fieldsProvider.GetCompaniesColumn())
		{
		}


		#region Overriden methods

		protected override void ProcessField(
			ImportItemContainer itemContainer,
			ImportFieldDefinition fieldDefinition,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			var companies = itemContainer.GetOriginalDataValue(fieldDefinition) ?? string.Empty;
			if (string.IsNullOrEmpty(companies))
			{
				return;
			}

			// Numbers-only is tested first, so "1, 2" is read as IDs; the bracket test only sees
			// text with other characters.
			if (IsNumbersOnlyFormat(companies))
			{
				ProcessWithNumbersOnly(itemContainer, fieldDefinition, companies, onProcessOperationFailed);
				return;
			}

			if (IsNameAndNumberInBracketsFormat(companies))
			{
				ProcessWithCompanyNameAndNumber(itemContainer, fieldDefinition, companies, onProcessOperationFailed);
				return;
			}

			ProcessWithCompanyNameOnly(itemContainer, fieldDefinition, companies, onProcessOperationFailed);
		}

		/// <summary>
		/// Single-value parsing is not supported here; all parsing happens in the format-specific
		/// methods called from ProcessField.
		/// </summary>
		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid formatedValue)
		{
			throw new NotSupportedException();
		}
		#endregion

		private bool IsNameAndNumberInBracketsFormat(string companies)
		{
			if (companies.Contains(COMPANY_WITH_NAME_AND_ID_SEPARATOR))
			{
				return true;
			}

			return companies.EndsWith("]");
		}

		private bool IsNumbersOnlyFormat(string companies)
		{
			companies = companies.Replace(" ", string.Empty);
			companies = companies.Replace(",", string.Empty);

			return companies.IsDigitsOnly();
		}

		private void ProcessWithNumbersOnly(
			ImportItemContainer itemContainer,
			ImportFieldDefinition companiesDefinition,
			string companies,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			// "1, , 2, 3"
			var companySeparator = new[] { "," };
			var companyIdList = companies.Split(companySeparator, StringSplitOptions.RemoveEmptyEntries);

			var companyGuids = new List<Guid>();

			foreach (var companyId in companyIdList)
			{
				int companyIntId;
				if (!int.TryParse(companyId.Trim(), out companyIntId))
				{
					onProcessOperationFailed(new RelatedItemNotFoundResult(itemContainer, companiesDefinition));
					return;
				}

				var targetRelationGuid = GetCompanyGuid(companyIntId);
				// IDs with no matching company are skipped silently, and a company listed twice is
				// related only once.
				if (targetRelationGuid != null && !companyGuids.Contains(targetRelationGuid.Value))
				{
					companyGuids.Add(targetRelationGuid.Value);
				}
			}

			Process(itemContainer, companyGuids.ToArray());
		}

		private void ProcessWithCompanyNameOnly(
			ImportItemContainer itemContainer,
			ImportFieldDefinition companiesDefinition,
			string companies,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			var valuesSeparator = new[] { ";" };
			var companyIdList = companies.Split(valuesSeparator, StringSplitOptions.RemoveEmptyEntries);

			var companyGuids = new List<Guid>();

			foreach (var companyName in companyIdList)
			{
				var trimmedCompanyName = companyName.Trim();
				var query = $"[FileAs] = N'{Utility.EscapeStringForSQLQuery(trimmedCompanyName)}'";
				var relatedItems = itemStore.SearchItemsIdentifiers(
					query,
					"Companies");

				// Each name must match exactly one company's FileAs. The first name with no match
				// or several matches ends processing before Process runs, so no relations from
				// earlier names are added either.
				if (relatedItems.IsEmpty())
				{
					onProcessOperationFailed(new RelatedItemNotFoundResult(itemContainer, companiesDefinition));
					return;
				}

				if (relatedItems.Length > 1)
				{
					onProcessOperationFailed(new AmbiguousRelatedItemResult(itemContainer, companiesDefinition, null));
					return;
				}

				companyGuids.Add(relatedItems[0].ItemGuid);
			}

			Process(itemContainer, companyGuids.ToArray());
		}

		private void ProcessWithCompanyNameAndNumber(
			ImportItemContainer itemContainer,
			ImportFieldDefinition companiesDefinition,
			string companies,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			// "ABC [1], 1, 2[2]"
			var companyIdList = companies.Split(new[] { COMPANY_WITH_NAME_AND_ID_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);

			var companyGuids = new List<Guid>();

			foreach (var companyId in companyIdList)
			{
				var trimmedCompanyId = companyId.Trim();
				if (string.IsNullOrEmpty(trimmedCompanyId))
				{
					continue;
				}

				var match = regex.Match(trimmedCompanyId);

				if (!match.Success)
				{
					onProcessOperationFailed(new RelatedItemNotFoundResult(itemContainer, companiesDefinition));
					return;
				}

				// Group 2 holds only digits, so Convert.ToInt32 can fail here only on overflow,
				// where it throws.
				var intCompanyId = Convert.ToInt32(match.Groups[2].Value.Trim());
				var targetCompanyGuid = GetCompanyGuid(intCompanyId);
				if (targetCompanyGuid != null && !companyGuids.Contains(targetCompanyGuid.Value))
				{
					companyGuids.Add(targetCompanyGuid.Value);
				}
			}

			Process(itemContainer, companyGuids.ToArray());
		}

		private void Process(ImportItemContainer itemContainer, Guid[] companyGuids)
		{
			// With nothing resolved the method returns before reading existing relations, so the
			// item's current company relations stay as they are.
			if (companyGuids.IsEmpty())
			{
				return;
			}

			var userGuid = itemStore.UserGuid;

			var existingRelatedIds = GetExistingRelatedCompanies(itemContainer);

			foreach (var companyGuid in companyGuids)
			{
				// Companies in the new list are taken out of the existing set, and whatever
				// remains is no longer named and gets removed. For example, with existing {A, B}
				// and new {B, C}, relations for B and C are added and A's is removed.
				existingRelatedIds.Remove(companyGuid);

				var relation = CreateCompanyRelation(itemContainer, companyGuid, userGuid);
				itemContainer.AddRelation(relation);
			}

			foreach (var companyGuidToRemove in existingRelatedIds)
			{
				itemContainer.RemoveRelation(CreateCompanyRelation(itemContainer, companyGuidToRemove, userGuid));
			}
		}

		private Guid? GetCompanyGuid(int companyId)
		{
			var query = $"[ID] = '{companyId}'";
			var relatedItems = itemStore.SearchItemsIdentifiers(
				query,
				"Companies");

			if (relatedItems.IsEmpty())
			{
				return null;
			}

			// An ID matching more than one company throws instead of reporting a row failure.
			if (relatedItems.Count() != 1)
			{
				throw new InvalidOperationException($"Multiple companies found ID='{companyId}'");
			}

			return relatedItems[0].ItemGuid;
		}

		private UniqueRelation CreateCompanyRelation(
			ImportItemContainer itemContainer,
			Guid companyGuid,
			Guid userGuid)
		{
			if (itemContainer == null)
			{
				throw new ArgumentNullException(nameof(itemContainer));
			}

			// The relation runs from the imported item in its own folder to the company and is
			// owned by the current user. Its type is GENERAL, the same type
			// GetExistingRelatedCompanies queries, so additions and removals refer to the same
			// relations.
			return new UniqueRelation(
				itemContainer.Item.ItemGuid,
				companyGuid,
				itemContainer.Item.FolderName,
				"Companies",
				userGuid,
				"GENERAL");
		}

		private List<Guid> GetExistingRelatedCompanies(ImportItemContainer itemContainer)
		{
			var result = new List<Guid>();

			var existingRelatedItemVersions =
					new jalsaRen.Core.Data.RelationsManager(this.itemStore).GetRelatedItemVersions(
							itemContainer.Item.ItemGuid,
							"Companies",
							"GENERAL");

			// A null result from RelationsManager is treated as no existing relations.
			if (existingRelatedItemVersions == null)
			{
				return result;
			}

			foreach (var existingRelatedItem in existingRelatedItemVersions)
			{
				result.Add(existingRelatedItem.ItemGuid);
			}
			return result;
		}
	}
}
