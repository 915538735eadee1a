/*
 * Maps conditional-format rules to and from XML through XmlSerializer. A rule carries its type, a
 * condition, up to two comparison values, a minimum and maximum with their types, an expression,
 * colors and an optional nested FontDefinition. Each property reads the element of its own name,
 * except PredefinedName, which reads PredefinedColorStyleName.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.TableDefinition
{
	[Serializable]
	public class ConditionalFormatRule
	{
		[XmlElement(ElementName = "RuleType")]
		public string RuleType { get; set; }

		[XmlElement(ElementName = "ApplyToRow")]
		public bool ApplyToRow { get; set; }

		[XmlElement(ElementName = "StopIfTrue")]
		public bool StopIfTrue { get; set; }

		[XmlElement(ElementName = "Condition")]
		public string Condition { get; set; }

		[XmlElement(ElementName = "Value1")]
		public string Value1 { get; set; }

		[XmlElement(ElementName = "Value2")]
		public string Value2 { get; set; }

		/// <summary>
		/// Minimum and Maximum are non-nullable decimals, so a rule without these elements gets 0
		/// for both.
		/// </summary>
		[XmlElement(ElementName = "Minimum")]
		public decimal Minimum { get; set; }

		[XmlElement(ElementName = "Maximum")]
		public decimal Maximum { get; set; }

		[XmlElement(ElementName = "MinimumType")]
		public string MinimumType { get; set; }

		[XmlElement(ElementName = "MaximumType")]
		public string MaximumType { get; set; }

		[XmlElement(ElementName = "Expression")]
		public string Expression { get; set; }

		[XmlElement(ElementName = "PredefinedColorStyleName")]
		public string PredefinedName { get; set; }

		/// <summary>
		/// Colors stay as raw strings; the serializer does no color validation.
		/// </summary>
		[XmlElement(ElementName = "AxisColor")]
		public string AxisColor { get; set; }

		[XmlElement(ElementName = "ForeColor")]
		public string ForeColor { get; set; }

		[XmlElement(ElementName = "BackColor")]
		public string BackColor { get; set; }

		[XmlElement(ElementName = "BackColor2")]
		public string BackColor2 { get; set; }

		[XmlElement(ElementName = "MinimumColor")]
		public string MinimumColor { get; set; }

		[XmlElement(ElementName = "MaximumColor")]
		public string MaximumColor { get; set; }

		/// <summary>
		/// Font stays null when the element is absent.
		/// </summary>
		[XmlElement(ElementName = "Font")]
		public FontDefinition Font { get; set; }
	}

	[Serializable]
	public class FontDefinition
	{
		[XmlElement(ElementName = "FontName")]
		public string FontName { get; set; }

		/// <summary>
		/// FontSize is nullable, so a missing element leaves null rather than 0; the bool flags
		/// below default to false.
		/// </summary>
		[XmlElement(ElementName = "FontSize")]
		public float? FontSize { get; set; }

		[XmlElement(ElementName = "Bold")]
		public bool Bold { get; set; }

		[XmlElement(ElementName = "Italic")]
		public bool Italic { get; set; }

		[XmlElement(ElementName = "Strikeout")]
		public bool Strikeout { get; set; }

		[XmlElement(ElementName = "Underline")]
		public bool Underline { get; set; }
	}
}
