/*
 * Converts between an item field that stores an enumeration entry's GUID and the text Pohoda sends
 * for it. Reading turns the GUID into the entry's Text when mapping ByValue or its Name when
 * mapping ByName. Writing looks the text up the same way; a missing entry is handled by the
 * configured rule: assign null, create an entry, or throw PohodaMissingValueException. The GUID is
 * then stored without further processing. When an entry is created under ByValue mapping, an entry
 * with a matching name is reused first and its translation for the manager's language is updated.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
	public class EnumerationField : ISynchronizationField
	{
		/// <summary>
		/// Mapping defaults to ByName; an empty name or type throws ArgumentNullException as well
		/// as a null one.
		/// </summary>
		internal EnumerationField(string fieldName, string enumType, ReferencedValueMissingHandlingType missingValueHandlingType)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException("fieldName");
			}

			if (string.IsNullOrEmpty(enumType))
			{
				throw new ArgumentNullException("enumType");
			}

			FieldName = fieldName;
			EnumType = enumType;
			MissingValueHandlingType = missingValueHandlingType;

			MappingType = EnumerationMappingType.ByName;
		}

		/// <summary>
		/// The chained constructor first sets ByName, and this body then replaces it.
		/// </summary>
		internal EnumerationField(string fieldName, string enumType, EnumerationMappingType mappingType, ReferencedValueMissingHandlingType missingValueHandlingType)
			:this(fieldName, enumType, missingValueHandlingType)
		{
			MappingType = mappingType;
		}

		public string FieldName { get; private set; }
		public string EnumType { get; private set; }
		internal EnumerationMappingType MappingType { get; private set; }
		internal ReferencedValueMissingHandlingType MissingValueHandlingType { get; private set; }

		internal virtual string GetFieldValue(EnumerationsManager enumerationsManager, Guid? enumerationFieldValue)
		{
			// A field without a GUID reads as null.
			if (!enumerationFieldValue.HasValue)
			{
				return null;
			}

			EnumValueItem enumValueItem = enumerationsManager.GetEnumValueItem(enumerationFieldValue.Value);
			if (enumValueItem == null)
			{
				// A GUID that is not in the enumerations throws.
				throw new InvalidOperationException("Enumeration entry cannot be found");
			}

			switch (MappingType)
			{
				case EnumerationMappingType.ByValue:
					return enumValueItem.Text;
				case EnumerationMappingType.ByName:
					return enumValueItem.Name;
				default:
					throw new InvalidOperationException("'" + Enum.GetName(typeof(EnumerationMappingType), MappingType) + "' is unknown mapping type");
			}
		}

		internal virtual void SetFieldValue(string value, EnumerationsManager enumerationsManager, IClientVersionAwareItemStore itemStore, SynchronizationOulookItemBase item)
		{
			// A null or empty value clears the field instead of looking anything up.
			if (string.IsNullOrEmpty(value))
			{
				item.SetFieldWithNullValue(FieldName);
				return;
			}

			EnumValueItem enumValueItem;
			switch (MappingType)
			{
				case EnumerationMappingType.ByValue:
					enumValueItem = enumerationsManager.GetEnumValueItemByValue(value, EnumType, false);
					break;
				case EnumerationMappingType.ByName:
					enumValueItem = enumerationsManager.GetEnumValueItemByName(value, EnumType);
					break;
				default:
					throw new InvalidOperationException("'" + Enum.GetName(typeof(EnumerationMappingType), MappingType) + "' is unknown mapping type");
			}

			// Only a failed lookup reaches the missing-value rule below.
			if (enumValueItem == null)
			{
				switch (MissingValueHandlingType)
				{
					case ReferencedValueMissingHandlingType.AssignNullValue:
						item.SetFieldWithNullValue(FieldName);
						return;
					case ReferencedValueMissingHandlingType.CreateNewValue:
						enumValueItem = CreateOrUpdateEnumValue(enumerationsManager, itemStore, value);
						break;
					case ReferencedValueMissingHandlingType.ThrowException:
						throw new PohodaMissingValueException(string.Format("'{0}' value is missing in '{1}' enumeration", value, EnumType));
				}
			}

			// The GUID is stored without further processing.
			item.SetFieldValueWithoutProcessing(FieldName, typeof(Guid), enumValueItem.ItemGuid);
		}

		private EnumValueItem CreateOrUpdateEnumValue(EnumerationsManager enumerationsManager, IClientVersionAwareItemStore itemStore, string value)
		{
			EnumValueItem enumValueItem = null;
			// Under ByValue mapping, an entry whose name equals the value is reused before a new
			// one is made. Example: "ks" not found by value but found as a name has its
			// translation set to "ks" and is returned.
			if (MappingType == EnumerationMappingType.ByValue)
			{
				enumValueItem = enumerationsManager.GetEnumValueItemByName(value, EnumType);
				if (enumValueItem != null)
				{
					UpdateEnumValueItemTranslation(enumerationsManager, itemStore, enumValueItem, value);
				}
			}

			// Under ByName mapping, or when no name matches, a new entry is created.
			return enumValueItem ?? enumerationsManager.CreateEnumValue(value, EnumType);
		}

		private void UpdateEnumValueItemTranslation(EnumerationsManager enumerationsManager, IClientVersionAwareItemStore itemStore, IItemIdentificator enumValueItem, string value)
		{
			try
			{
				// The translation is written to the column named by the manager's language code,
				// then the item is saved.
				OutlookItem item = itemStore.LoadItem(enumValueItem);
				item[enumerationsManager.LanguageCode] = value;
				itemStore.SaveItem(item);
			}
			catch (jalsaRen.Core.Exceptions.ItemConflictException)
				// !!! intentionally not catching jalsaRen.Core.Exceptions.ClientVersionConflictException to avoid infinite loop in recursion !!!
			{
				// On an item conflict, the item is reloaded and the update retried; this repeats
				// for as long as the conflict recurs.
				UpdateEnumValueItemTranslation(enumerationsManager, itemStore, enumValueItem, value);
			}
		}
	}
}
