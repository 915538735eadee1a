/*
 * Decides whether two OutlookItem instances hold the same data by comparing only the columns
 * present in both. It skips the columns in IgnoreFields and any column rejected by the optional
 * shouldCompareColumn predicate. Scalar columns are compared as normalized text by CompareFields,
 * and byte-array columns are compared as images by CompareImages. The first CompareItems overload
 * adds this binary check on top of ConflictSupervisorBase.CompareItems.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data
{
	public static class OutlookItemComparer
	{
		/// <summary>
		/// Returns early when binary fields are ignored or the base comparison already found a
		/// difference. Otherwise only columns with a byte[] on either side are checked, and the
		/// first differing one is logged and returns false.
		/// </summary>
		public static bool CompareItems(OutlookItem item1, OutlookItem item2, bool ignoreBinaryFields, Func<string, bool> shouldCompareColumn = null)
		{
			var result = ConflictSupervisorBase.CompareItems(item1, item2, shouldCompareColumn);

			if (ignoreBinaryFields || !result)
				return result;

			foreach (var commonField in GetColumnsIntersection(item1, item2).Where(field => !IgnoreFields.Contains(field)).Where(field => shouldCompareColumn == null || shouldCompareColumn(field)))
			{
				if ((item1[commonField] is byte[]) || (item2[commonField] is byte[]))
				{
					if (!CompareImages(item1.GetData(commonField), item2.GetData(commonField)))
					{
						Logger.LogDebug($"Values in the column '{commonField}' differ, old value was '{item1[commonField]}' and now is '{item2[commonField]}'");

						return false;
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Null on either side counts as different. Byte[] columns are skipped here, and the first
		/// differing scalar column is logged.
		/// </summary>
		public static bool CompareItems(OutlookItem item1, OutlookItem item2, Func<string, bool> shouldCompareColumn = null)
		{
			if (item1 == null || item2 == null)
				return false;

			foreach (var commonField in GetColumnsIntersection(item1, item2).Where(field => !IgnoreFields.Contains(field)).Where(field => shouldCompareColumn == null || shouldCompareColumn(field)))
			{
				if (!(item1[commonField] is byte[]) && !(item2[commonField] is byte[]))
				{
					if (!CompareFields(commonField, item1, item2))
					{
						Logger.LogDebug($"Values in the column '{commonField}' differ, old value was '{item1[commonField]}' and now is '{item2[commonField]}'");

						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// The type comes from either item's field metadata, falling back to string, and selects
		/// the value used in place of null. Decimals become double before ToString, so 1.50m and
		/// 1.5m both give 1.5, and a null decimal becomes 0, which equals a stored 0m. Two null or
		/// empty values match; otherwise the trimmed, whitespace-normalized strings must compare
		/// equal.
		/// </summary>
		public static bool CompareFields(string fieldName, OutlookItem item1, OutlookItem item2)
		{
			var type = (item1.GetField(fieldName) ?? item2.GetField(fieldName))?.Type ?? typeof(string);

			object item1Value, item2Value;
			var defaultValue = GetDefaultValueByType(type);

			string fieldValueFromItem1 = null;
			object value = item1[fieldName] ?? defaultValue;
			item1Value = value;
			if (value != null)
			{
				if (item1Value is decimal)
					item1Value = Convert.ToDouble(item1Value);
				fieldValueFromItem1 = item1Value.ToString();
			}
			string fieldValueFromItem2 = null;
			value = item2[fieldName] ?? defaultValue;
			item2Value = value;

			if (value != null)
			{
				if (item2Value is decimal)
					item2Value = Convert.ToDouble(item2Value);
				fieldValueFromItem2 = item2Value.ToString();
			}

			if (string.IsNullOrEmpty(fieldValueFromItem1) && string.IsNullOrEmpty(fieldValueFromItem2))
				return true;

			var fieldValueNormalized1 = jalsaRen.Core.Utility.NormalizeWhiteSpaces(fieldValueFromItem1?.Trim() ?? string.Empty);
			var fieldValueNormalized2 = jalsaRen.Core.Utility.NormalizeWhiteSpaces(fieldValueFromItem2?.Trim() ?? string.Empty);

			return string.Compare(fieldValueNormalized1, fieldValueNormalized2) == 0;
		}
		public static string[] GetColumnsIntersection(OutlookItem item1, OutlookItem item2)
		{
			// Returns an empty array when either side has no columns.
			return item1 == null || item2 == null || item1.ColumnNames.IsEmpty() || item2.ColumnNames.IsEmpty()
					? new string[0]
					: item1.ColumnNames.Intersect(item2.ColumnNames).ToArray();
		}
		/// <summary>
		/// Only decimal, string and bool get a non-null default; the decimal default is the int 0,
		/// which prints as 0 like a decimal zero.
		/// </summary>
		public static object GetDefaultValueByType(Type type)
		{
			if (type == typeof(decimal))
				return 0;
			if (type == typeof(string))
				return string.Empty;
			if (type == typeof(bool))
				return false;

			return null;
		}
		public static bool CompareImages(byte[] image1, byte[] image2)
		{
			// An empty image on just one side is always a difference; two empty images match.
			if (image1.IsEmpty() && image2.IsEmpty())
				return true;
			if (image1.IsEmpty() && !image2.IsEmpty())
				return false;
			if (!image1.IsEmpty() && image2.IsEmpty())
				return false;
			// Identical bytes short-circuit; otherwise both arrays are decoded as Bitmap and
			// passed to CompareBitmaps with 0.1m.
			if (image1.SequenceEqual(image2))
				return true;
			using (var stream1 = new MemoryStream(image1))
			using (var bitmap1 = new Bitmap(stream1))
			using (var stream2 = new MemoryStream(image2))
			using (var bitmap2 = new Bitmap(stream2))
				return bitmap1.CompareBitmaps(bitmap2, 0.1m);
		}

		/// <summary>
		/// Bookkeeping columns excluded from every comparison in both CompareItems overloads.
		/// </summary>
		public static readonly string[] IgnoreFields =
		{
			"ItemVersion", "ItemState", "OwnerGUID", "ModifiedByGUID", "CreatedByGUID", "ItemCreated",
			"ItemChanged", "PrevStateEn"
		};
	}

}
