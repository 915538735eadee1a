/*
 * Turns conditional format definitions, keyed by column name, into DevExpress grid format rules
 * and adds them to a grid view. SetFormatRulesOnGridView resolves each column.
 * GetFormatConditionRule maps the rule-type string to a DevExpress rule class and copies its
 * values. SetFormatConditionRuleAppearance then applies the colour and font settings. All colour
 * strings are parsed by one shared ColorConverter, and invalid enum or colour strings raise
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	internal static class ConditionalFormatRulesHelper
	{
		private static ColorConverter _colorConverter = new ColorConverter();
		
		public static void SetFormatRulesOnGridView(GridViewBase gridView, Dictionary<string, ConditionalFormatRule[]> conditionalFormatRules)
		{
			if (gridView == null)
			{
				throw new ArgumentNullException(nameof(gridView));
			}

			if (conditionalFormatRules == null)
			{
				throw new ArgumentNullException(nameof(conditionalFormatRules));
			}

			List<GridFormatRule> gridFormatRules = new List<GridFormatRule>();

			// The counter is shared across all columns, so names run on through the whole call.
			// Two columns with two rules and one rule produce Format1, Format2 and Format3.
			int index = 0;

			foreach (var conditionalFormatRuleInfo in conditionalFormatRules)
			{
				string columnName = conditionalFormatRuleInfo.Key;
				GridColumn gridColumn = gridView.Columns.ColumnByName(columnName);

				// Rules for columns that the view does not have are dropped without an error.
				if (gridColumn == null)
				{
					continue;
				}

				foreach (ConditionalFormatRule conditionalFormatRule in conditionalFormatRuleInfo.Value)
				{
					gridFormatRules.Add(new GridFormatRule()
					{
						Name = $"Format{index += 1}",
						Column = gridColumn,
						Rule = GetFormatConditionRule(conditionalFormatRule),
						ApplyToRow = conditionalFormatRule.ApplyToRow,
						StopIfTrue = conditionalFormatRule.StopIfTrue
					});
				}
			}

			// Rules are added only after every rule has been built. An exception while converting
			// any rule leaves the view's rules unchanged.
			gridView.FormatRules.AddRange(gridFormatRules);
		}

		private static FormatConditionRuleBase GetFormatConditionRule(ConditionalFormatRule conditionalFormatRule)
		{
			FormatConditionRuleBase formatConditionRule;

			// RuleType must exactly match a DevExpress class name, such as
			// "FormatConditionRuleValue". Any other value throws.
			switch (conditionalFormatRule.RuleType)
			{
				case nameof(FormatConditionRuleValue):
					formatConditionRule = new FormatConditionRuleValue()
					{
						Condition = GetFormatCondition(conditionalFormatRule.Condition),
						Expression = conditionalFormatRule.Expression,
						PredefinedName = conditionalFormatRule.PredefinedName,
						Value1 = conditionalFormatRule.Value1,
						Value2 = conditionalFormatRule.Value2
					};
					break;
				case nameof(FormatConditionRuleExpression):
					formatConditionRule = new FormatConditionRuleExpression()
					{
						Expression = conditionalFormatRule.Expression,
						PredefinedName = conditionalFormatRule.PredefinedName
					};
					break;
				case nameof(FormatConditionRuleDataBar):
					// Enum.Parse throws if MinimumType or MaximumType is null or is not a
					// FormatConditionValueType name. ConvertFromString fails on colour strings it
					// cannot parse.
					formatConditionRule = new FormatConditionRuleDataBar()
					{
						Minimum = conditionalFormatRule.Minimum,
						Maximum = conditionalFormatRule.Maximum,
						MinimumType = (FormatConditionValueType)Enum.Parse(typeof(FormatConditionValueType), conditionalFormatRule.MinimumType),
						MaximumType = (FormatConditionValueType)Enum.Parse(typeof(FormatConditionValueType), conditionalFormatRule.MaximumType),
						AxisColor = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.AxisColor),
						PredefinedName = conditionalFormatRule.PredefinedName
					};
					break;
				case nameof(FormatConditionRule2ColorScale):
					formatConditionRule = new FormatConditionRule2ColorScale()
					{
						Minimum = conditionalFormatRule.Minimum,
						Maximum = conditionalFormatRule.Maximum,
						MinimumType = (FormatConditionValueType)Enum.Parse(typeof(FormatConditionValueType), conditionalFormatRule.MinimumType),
						MaximumType = (FormatConditionValueType)Enum.Parse(typeof(FormatConditionValueType), conditionalFormatRule.MaximumType),
						MinimumColor = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.MinimumColor),
						MaximumColor = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.MaximumColor),
						PredefinedName = conditionalFormatRule.PredefinedName
					};
					break;
				default:
					throw new InvalidOperationException($"'{conditionalFormatRule.RuleType}' is unknown RuleType");
			}

			// Appearance settings are applied after the rule type is chosen, so one code path
			// serves every rule class.
			SetFormatConditionRuleAppearance(formatConditionRule, conditionalFormatRule);

			return formatConditionRule;
		}

		private static void SetFormatConditionRuleAppearance(FormatConditionRuleBase formatConditionRule, ConditionalFormatRule conditionalFormatRule)
		{
			// Rules that do not derive from the appearance base are returned without colour or
			// font settings.
			if (!(formatConditionRule is FormatConditionRuleAppearanceBase formatConditionRuleAppearanceBase))
			{
				return;
			}

			// An empty or null colour string leaves the appearance's current colour in place.
			if (!string.IsNullOrEmpty(conditionalFormatRule.ForeColor))
			{
				formatConditionRuleAppearanceBase.Appearance.ForeColor = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.ForeColor);
			}

			if (!string.IsNullOrEmpty(conditionalFormatRule.BackColor))
			{
				formatConditionRuleAppearanceBase.Appearance.BackColor = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.BackColor);
			}

			if (!string.IsNullOrEmpty(conditionalFormatRule.BackColor2))
			{
				formatConditionRuleAppearanceBase.Appearance.BackColor2 = (Color)_colorConverter.ConvertFromString(conditionalFormatRule.BackColor2);
			}

			if (conditionalFormatRule.Font != null)
			{
				SetFont(formatConditionRuleAppearanceBase, conditionalFormatRule.Font);
			}
		}

		private static FormatCondition GetFormatCondition(string condition)
		{
			// A missing condition means None. Otherwise the text must name a FormatCondition
			// member, and anything else throws.
			if (string.IsNullOrEmpty(condition))
			{
				return FormatCondition.None;
			}

			if (!Enum.TryParse(condition, out FormatCondition formatCondition))
			{
				throw new InvalidOperationException($"Format condition '{condition}' could not be processed");
			}

			return formatCondition;
		}

		private static void SetFont(FormatConditionRuleAppearanceBase formatConditionRuleAppearanceBase, FontDefinition font)
		{
			FontFamily fontFamily = null;

			if (!string.IsNullOrEmpty(font.FontName))
			{
				fontFamily = new FontFamily(font.FontName);
			}

			// When no font name is given, the current appearance font family is kept. A null size
			// likewise falls back to the current size.
			if (fontFamily == null)
			{
				fontFamily = formatConditionRuleAppearanceBase.Appearance.Font.FontFamily;
			}

			float fontSize = font.FontSize ?? formatConditionRuleAppearanceBase.Appearance.Font.Size;

			// The style is rebuilt entirely from the flags, so any flag left false removes that
			// style from the current font.
			formatConditionRuleAppearanceBase.Appearance.Font = new Font(fontFamily, fontSize, GetFontStyle(font));
		}

		private static FontStyle GetFontStyle(FontDefinition font)
		{
			// The flags are combined by OR. For example, Bold and Underline set to true give Bold
			// | Underline.
			FontStyle fontStyle = FontStyle.Regular;

			if (font.Bold)
			{
				fontStyle |= FontStyle.Bold;
			}

			if (font.Italic)
			{
				fontStyle |= FontStyle.Italic;
			}

			if (font.Strikeout)
			{
				fontStyle |= FontStyle.Strikeout;
			}

			if (font.Underline)
			{
				fontStyle |= FontStyle.Underline;
			}

			return fontStyle;
		}
	}
}
