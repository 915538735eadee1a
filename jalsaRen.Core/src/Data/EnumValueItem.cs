/*
 * Holds one enumeration value: its identifier, internal name, display text in one language,
 * visibility, rank, default and system flags, plus a table of translations keyed by language code.
 * Values are fixed by the public constructor, and IsSystem is the only publicly settable property.
 * It is also the only property not marked XmlIgnore. Translations are added one language at a time
 * and read back by exact key. ContainsTranslationIgnoreCase scans all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	[Serializable]
	public class EnumValueItem : IItemIdentificator
	{
		[XmlIgnore]
		public Guid ItemGuid { get; protected set; }

		[XmlIgnore]
		public String Name { get; }

		[XmlIgnore]
		public String Text { get; private set; }

		[XmlIgnore]
		public Boolean Visible { get; }

		[XmlIgnore]
		public Int32 Rank { get; }

		[XmlIgnore]
		public Boolean IsDefaultValue { get; }

		public Boolean IsSystem { get; set; }

		[XmlIgnore]
		public String FolderName { get { return "EnumValues"; } }

		/// <summary>
		/// Keyed by language code. Add throws on a duplicate code, and GetTranslation throws
		/// KeyNotFoundException for a code that was never added.
		/// </summary>
		private readonly Dictionary<String, String> otherTranslations = new Dictionary<String, String>();


		#region Constructors

		/// <summary>
		/// poor man's serialization support
		/// </summary>
		private EnumValueItem()
		{
		}

		public EnumValueItem(Guid itemGuid, string name, string text, Boolean visible, Int32 rank, Boolean isDefaultValue, Boolean isSystem)
		{
			this.ItemGuid = itemGuid;
			this.Name = name;
			this.Text = text;
			this.Visible = visible;
			this.Rank = rank;
			this.IsDefaultValue = isDefaultValue;
			this.IsSystem = isSystem;
		}

		#endregion

		public void AddTranslation(String languageCode, String translation)
		{
			if (String.IsNullOrEmpty(languageCode)) throw new ArgumentNullException(nameof(languageCode));

			this.otherTranslations.Add(languageCode, translation);
		}

		public String GetTranslation(String languageCode)
		{
			if (String.IsNullOrEmpty(languageCode)) throw new ArgumentNullException(nameof(languageCode));

			return this.otherTranslations[languageCode];
		}

		/// <summary>
		/// Compares against every stored translation but not against Text, using current-culture
		/// case-insensitive rules. Returns false when no translations were added.
		/// </summary>
		public Boolean ContainsTranslationIgnoreCase(String text)
		{
			if (String.IsNullOrEmpty(text)) throw new ArgumentNullException(nameof(text));

			foreach (var translation in this.otherTranslations.Values)
			{
				if (String.Equals(text, translation, StringComparison.CurrentCultureIgnoreCase)) return true;
			}

			return false;
		}

		public override string ToString()
		{
			return this.Text;
		}
	}
}
