/*
 * Converts between an item's decimal VAT rate and a VAT rate type id by comparing the rate as a
 * whole percentage with the PohodaHighVAT, PohodaLowVAT and PohodaThirdVAT global settings.
 * Reading returns the type whose setting matches, and writing stores the type's setting divided by
 * 100.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
	public class VatRateSynchronizationField : ISynchronizationField
	{
		internal VatRateSynchronizationField(string fieldName)
		{
			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentException("Field name cannot be empty", "fieldName");
			}

			FieldName = fieldName;
		}

		public string FieldName { get; }

		internal int GetFieldValue(GlobalSettingsManager globalSettingsManager, decimal vatRate)
		{
			// The rate becomes a whole percentage: 0.21 gives 21. Convert.ToInt32 rounds halves to
			// even, so 0.125 gives 12.
			int vatRateValue = Convert.ToInt32(vatRate*100);

			// Zero maps to None before any setting is checked; after that, High, Low and Third are
			// tried in that order, so the first equal setting wins.
			if (vatRateValue == 0)
			{
				return (int) VatRateType.None;
			}

			if (vatRateValue == GetPohodaHighVatRate(globalSettingsManager))
			{
				return (int) VatRateType.High;
			}

			if (vatRateValue == GetPohodaLowVatRate(globalSettingsManager))
			{
				return (int) VatRateType.Low;
			}

			if (vatRateValue == GetPohodaThirdVatRate(globalSettingsManager))
			{
				return (int) VatRateType.Third;
			}

			// A percentage that matches no setting throws.
			throw new InvalidOperationException(string.Format("{0}% is not corresponding to any VAT Rate from GlobalSettings.", vatRateValue));
		}

		internal void SetFieldValue(int vatRateTypeId, GlobalSettingsManager globalSettingsManager, SynchronizationOulookItemBase item)
		{
			// Example: High with a PohodaHighVAT setting of 21 stores 0.21.
			VatRateType type = (VatRateType) Convert.ToInt32(vatRateTypeId);

			int vatRateValue;
			switch (type)
			{
				case VatRateType.High:
					vatRateValue = GetPohodaHighVatRate(globalSettingsManager);
					break;
				case VatRateType.Low:
					vatRateValue = GetPohodaLowVatRate(globalSettingsManager);
					break;
				case VatRateType.Third:
					vatRateValue = GetPohodaThirdVatRate(globalSettingsManager);
					break;
				case VatRateType.None:
					vatRateValue = 0;
					break;
				default:
					// An id outside the four types throws.
					throw new InvalidOperationException(string.Format("'{0}' is unknown VatRateType", type));
			}

			item.SetFieldValueWithoutProcessing(FieldName, typeof (decimal), vatRateValue/100m);
		}

		private int GetPohodaHighVatRate(GlobalSettingsManager globalSettingsManager)
		{
			// A missing setting reads as -1, which no non-negative rate's percentage equals.
			return globalSettingsManager.GetInteger("PohodaHighVAT", -1);
		}

		private int GetPohodaLowVatRate(GlobalSettingsManager globalSettingsManager)
		{
			return globalSettingsManager.GetInteger("PohodaLowVAT", -1);
		}

		private int GetPohodaThirdVatRate(GlobalSettingsManager globalSettingsManager)
		{
			return globalSettingsManager.GetInteger("PohodaThirdVAT", -1);
		}
	}
}
