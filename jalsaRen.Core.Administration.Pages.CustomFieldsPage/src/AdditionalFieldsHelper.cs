/*
 * Builds localized, human-readable text for custom field definitions stored as items in the
 * "AdditionalFields" folder. Field type descriptions and data keys and values are looked up as
 * resource strings of this assembly through a cached resource manager. The extended description
 * sorts the item's data pairs by key with the current culture comparer, skips ignored keys and
 * empty values, and joins the translated pairs as "Key: Value" separated by commas. A missing
 * translation for a field type or a data key throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage {
	public static class AdditionalFieldsHelper {
		public static string GetAdditionalFieldTypeDescription(AdditionalFieldType fieldType) {
			// The resource key is built from the enum member name, so a member named X looks up
			// "CustomFieldXDescription".
			var resourceString = StaticCachedResourceStringManager.GetResourceString(typeof(AdditionalFieldsHelper).Assembly, $"CustomField{fieldType}Description");
			if (resourceString == null) {
				throw new InvalidOperationException($"{fieldType} is unknown AdditionalFieldType");
			}
			return resourceString;
		}

		public static string GetAdditionalFieldExtendedDescription(OutlookItem additionalFieldOutlookItem) {
			if (additionalFieldOutlookItem.FolderName != "AdditionalFields") {
				throw new InvalidOperationException("FolderName has to be of 'AdditionalFields' type");
			}

			var data = new AdditionalFieldItem(additionalFieldOutlookItem).Data
				.GetItemDataList()
				?.OrderBy(x => x.Key, AdministrationPageBase.CurrentCultureStringComparer);
			// Returns null rather than an empty string when there are no pairs; the loop also
			// yields null if every pair is skipped.
			if (data.IsEmpty()) {
				return null;
			}

			string extendedDescription = null;
			foreach (var pair in data) {
				if (_ignoredDataKeys.Contains(pair.Key) || string.IsNullOrEmpty(pair.Value)) {
					continue;
				}

				// The first appended pair gets no separator, so pairs A=1 and B=2 give "A: 1, B:
				// 2".
				var separator = extendedDescription == null || extendedDescription.Length == 0
					? null
					: ", ";
				extendedDescription += separator + $"{GetTranslatedDataKey(pair.Key)}: {GetTranslatedDataValue(pair)}";
			}

			return extendedDescription;
		}

		public static AdditionalFieldType GetFieldType(OutlookItem additionalFieldItem) {
			// ReSharper disable once PossibleInvalidOperationException
			return (AdditionalFieldType) additionalFieldItem.GetByte("Type", 0).Value;
		}

		private static string GetTranslatedDataKey(string dataKey) {
			var translationKey = GetTranslationKey(dataKey);
			var resourceString = GetResourceString(translationKey);
			if (string.IsNullOrEmpty(resourceString)) {
				throw new InvalidOperationException($"Translation of '{dataKey}' is missing");
			}

			return resourceString;
		}

		/// <summary>
		/// Keys not listed return the raw value. IsDateTime maps "1" to Yes and anything else to
		/// No. The prefixed lookups differ: FormatType with value 2 looks up "FormatType2", and
		/// unlike key translation a missing string here is not rejected.
		/// </summary>
		private static object GetTranslatedDataValue(KeyValuePair<string, string> data) {
			switch (data.Key) {
				case "RelatedTable":
					return AdministrationPageBase.ModuleManager.GetModuleResourceString(data.Value, "ITEM_OUTLOOK_CAPTION");

				case "FormatType":
					return GetResourceString("FormatType" + data.Value);

				case "SummaryType":
					return GetResourceString("SummarizationType" + data.Value);

				case "LinkType":
					return GetResourceString("LinkType" + data.Value);

				case "IsDateTime":
					return GetResourceString(data.Value == "1"
						? "Yes"
						: "No");
			}

			return data.Value;
		}

		/// <summary>
		/// Renames three data keys to their resource keys; every other key is used as is.
		/// </summary>
		private static string GetTranslationKey(string dataKey) {
			switch (dataKey) {
				case "IsDateTime":
					return "DisplayTime";

				case "MemoBoxLines":
					return "MemoHeight";

				case "SummaryType":
					return "SummarizationType";
			}

			return dataKey;
		}

		private static string GetResourceString(string translateKey) {
			return StaticCachedResourceStringManager.GetResourceString(typeof(AdditionalFieldsHelper).Assembly, translateKey);
		}

		/// <summary>
		/// Keys left out of the extended description even when they hold values.
		/// </summary>
		private static readonly string[] _ignoredDataKeys = {
			"CreateGeneralRelation",
			"MaxLength",
			"Stretched",
		};
	}
}
