/*
 * Restores a saved grid view layout while adjusting it to the current application. Static fixers
 * rewrite raw stored entries before they are applied: fonts in conditional-format rules are reset
 * to the application default family and size, and group summaries on PercentComplete are
 * redirected to PercentCompleteDecimal. During loading, the nested SerializationContext limits
 * which properties may be restored and reads back the expand/collapse entries written by
 * LayoutSerializeHelper. Once the root object is fully restored, column footer summaries and group
 * summaries are reconciled so their types and display formats agree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Xml.TableDefinition;
using System.Text.RegularExpressions;
using System.Linq;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	public class LayoutDeserializeHelper : DeserializeHelper
	{
		/// <summary>
		/// Имена свойств, которые игнорируются при сериализации
		/// </summary>
		private static readonly HashSet<string> _serializationIgnoredPropertiesNames = new HashSet<string>() { "SortMode", "FilterMode", "ShowVerticalLines", "ShowHorizontalLines", "ShowFooter" };

		/// <summary>
		/// Грид
		/// </summary>
		public GridViewBase GridView { get; private set; }

		/// <summary>
		/// The root-object form passes rootObject, true and null to the base, while the
		/// parameterless form leaves these to base defaults; RegistrySerializer chooses between
		/// them.
		/// </summary>
		public LayoutDeserializeHelper(GridViewBase gridView, object rootObject) :
			base(rootObject, true, null)
		{
			GridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
		}

		public LayoutDeserializeHelper(GridViewBase gridView)
		{
			GridView = gridView ?? throw new ArgumentNullException(nameof(gridView));
		}

		public override void AfterDeserializeRootObject()
		{
			base.AfterDeserializeRootObject();
			// Runs only after the base has restored the root, so the columns' footer summaries and
			// the view's GroupSummary already hold the loaded values being compared.
			FixSummaryTypesUpdateSummaryDisplayFormatAfterDeserialization();
		}

		/// <summary>
		/// Исправить условное форматирование
		/// Дабы не применялась неоринтированный шрифт
		/// </summary>
		/// <param name="formatRules">
		/// Начальное состояние набра условного форматирования
		/// </param>
		public static void FixFormatRules(XtraPropertyInfo formatRules)
		{
			if (formatRules == null) throw new ArgumentNullException(nameof(formatRules));
			// Works on the raw stored tree before it is applied; a rule missing its Rule,
			// Appearance or Font entry is left as it is.
			foreach (XtraPropertyInfo formatRule in formatRules.ChildProperties)
			{
				var ruleInfo = formatRule.ChildProperties?["Rule"];
				var appearance = ruleInfo?.ChildProperties["Appearance"];
				if (appearance == null) continue;
				var font = appearance.ChildProperties["Font"];
				if (font == null) continue;
				font.Value = FixFontFamilyAndSize((string)font.Value);
			}
		}

		/// <summary>
		/// Исправить расчет процента завершения
		/// </summary>
		public static void FixGroupSummary(XtraPropertyInfo groupSummary, GridViewBase gridView)
		{
			if (groupSummary == null) throw new ArgumentNullException(nameof(groupSummary));
			foreach (XtraPropertyInfo summaryItem in groupSummary.ChildProperties)
			{
				// Only items whose stored FieldName is exactly PercentComplete change, and both
				// the field and the footer column name are rewritten so they stay matched.
				if ((string)summaryItem.ChildProperties?["FieldName"]?.Value == "PercentComplete")
				{
					summaryItem.ChildProperties["FieldName"].Value = summaryItem.ChildProperties["ShowInGroupColumnFooterName"].Value = "PercentCompleteDecimal";
				}
			}
		}

		/// <summary>
		/// В строке шрифта удалить размер его
		/// </summary>
		public static string RemoveFontSize(string font)
		{
			// Empty input is rejected with the same ArgumentNullException as null.
			if (string.IsNullOrEmpty(font)) throw new ArgumentNullException(nameof(font));
			// Every comma, space, number and "pt" fragment is removed, so "Tahoma, 8.25pt,
			// style=Bold" becomes "Tahoma, style=Bold".
			return Regex.Replace(font, ", ([0-9.]+)pt", string.Empty);
		}

		/// <summary>
		/// Исправить семейство и размер шрифта на шрифты, установленные по умолчанию в приложении
		/// </summary>
		/// <param name="font">Строка, хранимая в файле макета и описывающая шрифт</param>
		private static object FixFontFamilyAndSize(string font)
		{
			// Example: "Segoe UI, 9.75pt, style=Bold" becomes "Segoe UI, style=Bold", then ",
			// style=Bold", and finally the default family, the default size and " pt" are placed
			// in front of that remainder.
			string result = RemoveFontSize(font);
			foreach (string family in new[] { "Segoe UI", "Tahoma" }) result = result.Replace(family, null);
			// Invariant culture keeps the decimal separator a dot whatever the user's locale.
			return AppearanceObject.DefaultFont.FontFamily.Name + ", " +
			       AppearanceObject.DefaultFont.Size.ToString(CultureInfo.InvariantCulture.NumberFormat) + " pt" + result;
		}

		protected override DevExpress.Utils.Serializing.Helpers.SerializationContext CreateSerializationContext()
		{
			return new SerializationContext(this);
		}

		/// <summary>
		/// После завершения восстановления состояния грида
		/// исправляются типы суммирования и формат вывода суммы
		/// </summary>
		private void FixSummaryTypesUpdateSummaryDisplayFormatAfterDeserialization()
		{
			// If two group summaries share a FieldName, only the first one is reconciled. If GroupSummary is
			// null, every column goes through the else branch.
			var groupSummaryDict = GridView.GroupSummary?.GroupBy(x => x.FieldName).ToDictionary(g => g.Key, g => g.First());
			foreach (GridColumn gridColumn in GridView.Columns)
			{
				if(groupSummaryDict?.ContainsKey(gridColumn.FieldName) == true)
				{
					var summary = groupSummaryDict[gridColumn.FieldName];
					// A type mismatch is resolved in favour of the group summary when the column
					// summary is in Mixed mode or the group summary is not None; e.g. a column Sum
					// against a group Average turns the column into Average.
					if (gridColumn.SummaryItem.SummaryType != summary.SummaryType)
					{
						if (gridColumn.SummaryItem.Mode == DevExpress.Data.SummaryMode.Mixed ||
						    summary.SummaryType != DevExpress.Data.SummaryItemType.None)
						{
							gridColumn.SummaryItem.SummaryType = summary.SummaryType;
							summary.DisplayFormat = gridColumn.SummaryItem.DisplayFormat =
								GetDisplayFormat(gridColumn.FieldName, summary.SummaryType) ?? summary.DisplayFormat;

							// Both formats were just set from the same type, so the separate
							// formatting below is skipped.
							continue;
						}
					}

					// Reached when the types match, or when a non-Mixed column meets a None group
					// summary; each then keeps its own type, so a column Sum with a group None
					// leaves the group format empty.
					summary.DisplayFormat = (GetDisplayFormat(gridColumn.FieldName, summary.SummaryType) ?? summary.DisplayFormat);
					gridColumn.SummaryItem.DisplayFormat = (GetDisplayFormat(gridColumn.FieldName, gridColumn.SummaryItem.SummaryType) ?? gridColumn.SummaryItem.DisplayFormat);
				}
				else
				{
					if (gridColumn.SummaryItem.SummaryType == DevExpress.Data.SummaryItemType.None)
						continue;
					// A footer summary with no group counterpart gets one of the same type, shown
					// under that column in group footers.
					var summary = new DevExpress.XtraGrid.GridGroupSummaryItem
					{
						FieldName = gridColumn.FieldName,
						SummaryType = gridColumn.SummaryItem.SummaryType,
						DisplayFormat = (GetDisplayFormat(gridColumn.FieldName, gridColumn.SummaryItem.SummaryType) ?? gridColumn.SummaryItem.DisplayFormat),
						ShowInGroupColumnFooter = gridColumn
					};
					GridView.GroupSummary.Add(summary);
				}
			}
		}

		/// <summary>
		/// Получить формат вывода для указанной колонки и типа суммирования
		/// </summary>
		private string GetDisplayFormat(string columnName, DevExpress.Data.SummaryItemType summaryType)
		{
			// Count and None need no column definition: Count shows the bare value and None an
			// empty format.
			switch (summaryType)
			{
				case DevExpress.Data.SummaryItemType.Count:
					return "{0}";
				case DevExpress.Data.SummaryItemType.None:
					return string.Empty;
			}

			TableColumn tableColumn = GridView.ViewDefinition.GetColumn(columnName);
			// Returning null lets every caller keep the format already stored on the summary.
			if (tableColumn == null)
			{
				Logger.LogWarning("Column definition is missing for column with name = '" + columnName + "'");
				return null;
			}
			// Any other type builds its format from the column's configured summary display
			// format, if the definition has a summary.
			return Xml.TableDefinition.Summary.CreateDisplayFormat(GetSummaryType(summaryType), tableColumn.Summary?.DisplayFormat);
		}

		/// <summary>
		/// Получить тип итога из конфига
		/// </summary>
		private Xml.TableDefinition.SummaryType GetSummaryType(DevExpress.Data.SummaryItemType summaryItemType)
		{
			// Maps one-to-one onto the configuration's summary types; any other value throws
			// InvalidOperationException.
			switch (summaryItemType)
			{
				case DevExpress.Data.SummaryItemType.Average:
					return Xml.TableDefinition.SummaryType.Average;
				case DevExpress.Data.SummaryItemType.Sum:
					return Xml.TableDefinition.SummaryType.Sum;
				case DevExpress.Data.SummaryItemType.Count:
					return Xml.TableDefinition.SummaryType.Count;
				case DevExpress.Data.SummaryItemType.Max:
					return Xml.TableDefinition.SummaryType.Max;
				case DevExpress.Data.SummaryItemType.Min:
					return Xml.TableDefinition.SummaryType.Min;
				case DevExpress.Data.SummaryItemType.Custom:
					return Xml.TableDefinition.SummaryType.Custom;
				case DevExpress.Data.SummaryItemType.None:
					return Xml.TableDefinition.SummaryType.None;
				default:
					throw new InvalidOperationException($"'{summaryItemType}' is unknown summary item type");
			}
		}

		protected class SerializationContext : DevExpress.Utils.Serializing.Helpers.SerializationContext
		{
			private readonly LayoutDeserializeHelper deserializeHelper;

			public SerializationContext(LayoutDeserializeHelper deserializeHelper)
			{
				this.deserializeHelper = deserializeHelper ?? throw new ArgumentNullException(nameof(deserializeHelper));
			}

			/// <summary>
			/// можно ли десериализовать свойство
			/// </summary>
			/// <param name="obj">Объект, свойство которого проверяется</param>
			/// <param name="prop">Свойство</param>
			protected override bool CanDeserializeProperty(object obj, PropertyDescriptor prop)
			{
				// Names in the ignored set are never restored on any object, so their current
				// values survive a layout load.
				if (_serializationIgnoredPropertiesNames.Contains(prop.Name)) return false;
				if (obj is DevExpress.XtraGrid.Columns.GridColumn gridColumn)
				{
					// The view may veto any property of a column, and GroupInterval is restored
					// only on DateTime columns.
					if (!deserializeHelper.GridView.CanDeserializeProperty(gridColumn, prop)) return false;
					if (gridColumn.ColumnType != typeof(DateTime) && prop.Name == "GroupInterval") return false;
				}
				return base.CanDeserializeProperty(obj, prop);
			}

			#region overrides GetProperties()

			protected override PropertyDescriptorCollection GetProperties(object obj, IXtraPropertyCollection store)
			{
				var result = base.GetProperties(obj, store);
				// Only the view itself reads the extra entries; nested objects such as columns do
				// not.
				if (obj != null && obj.Equals(deserializeHelper.GridView))
				{
					// A missing entry yields false, and the stored value's text is compared
					// without regard to case.
					deserializeHelper.GridView.AllGroupedRowsExpanded =
						store["AllGroupedRowsExpanded"]?.Value.ToString().ToLower() == "true";
					deserializeHelper.GridView.AllGroupedRowsCollapsed =
						store["AllGroupedRowsCollapsed"]?.Value.ToString().ToLower() == "true";
					// Explicit expanded rows are read only when neither flag is set, since either
					// flag already decides every group's state.
					if (!deserializeHelper.GridView.AllGroupedRowsExpanded && !deserializeHelper.GridView.AllGroupedRowsCollapsed)
					{
						deserializeHelper.GridView.ExpandedRows = store["ExpandedRows"]?.Value.ToString();
					}
				}
				return result;
			}

			#endregion
		}
	}
}
