using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    /// <summary>
    /// A single state of a workflow, stored as a value in the EnumValues folder with one text per
    /// language.
    /// </summary>
    public class StateItem : WorkflowItemBase, IComparable
    {
        public override string FolderName => "EnumValues";

        /// <summary>
        /// Name property with its get and set functions
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// EnumType type of this enum Item
        /// </summary>
        public Guid EnumType { get; private set; }

        /// <summary>
        /// Null for new states until a rank is assigned; it is written to the item as is.
        /// </summary>
        public int? Rank { get; set; }

        /// <summary>
        /// Dictionary containing all translated fields for actual state item.
        /// </summary>
        public Dictionary<String, String> TranslationFields = new Dictionary<String, String>();

        public StateItem(Guid enumTypeGuid)
        {
            // Every language gets an empty text, so the indexer accepts all of them before any
            // text is entered.
            InitializeTranslationFields();
            Rank = null;

            EnumType = enumTypeGuid;
        }

        /// <summary>
        /// Basic constructor.
        /// </summary>
        /// <param name="item">Existing state item (from database).</param>
        public StateItem(DataRow item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            // Texts are read from the row's language columns, and Name is taken from the current
            // culture's column.
            InitializeTranslationFields(item);
            isNew = false;

            // ItemGuid and EnumType are required; a missing value throws on .Value.
            ItemGuid = item.GetGuid("ItemGuid").Value;
            FileAs = item.GetString("FileAs");
            EnumType = item.GetGuid("EnumType").Value;
            Rank = item.GetInteger("Rank");
        }

        /// <summary>
        /// This indexer is used for data-binding.
        /// </summary>
        public string this[String translationFieldName]
        {
            get
            {
                // Only languages filled in by InitializeTranslationFields are accepted, so
                // bindings to an unknown column fail fast instead of adding a key.
                if (!TranslationFields.ContainsKey(translationFieldName))
                {
                    throw new InvalidOperationException($"Unknown translation field '{translationFieldName}'");
                }
                else
                {
                    return TranslationFields[translationFieldName];
                }
            }
            set
            {
                if (!TranslationFields.ContainsKey(translationFieldName))
                {
                    throw new InvalidOperationException($"Unknown translation field '{translationFieldName}'");
                }
                TranslationFields[translationFieldName] = value;

                // Editing the English text renames the state, even when the current culture is a
                // different language.
                if (translationFieldName == "en")
                {
                    Name = value;
                }
            }
        }

        protected override void SaveIntoItem(OutlookItem outlookItem)
        {
            outlookItem["FileAs"] = FileAs;
            outlookItem["Rank"] = Rank;
            outlookItem["EnumType"] = EnumType;

            // Every language is written, so each one must already be in TranslationFields or the
            // indexer throws.
            foreach (String language in Languages.LANGUAGES)
            {
                outlookItem[language] = this[language];
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(object obj)
        {
            // Compares by Name against the other object's text; a null argument throws here.
            return String.Compare(Name, obj.ToString());
        }

        /// <summary>
        /// Fill dictionary by all language translations. If sourceItem is not null, a correct texts
        /// for actual translations are loaded. Otherwise empty strings are used.
        /// Also, Name property is set according to actual culture.
        /// </summary>
        /// <param name="sourceItem"></param>
        private void InitializeTranslationFields(DataRow sourceItem = null)
        {
            foreach (String language in Languages.LANGUAGES)
            {
                // Languages already present are kept, so existing texts are not overwritten.
                if (!TranslationFields.ContainsKey(language))
                {
                    String translationValue = sourceItem != null ? sourceItem.GetString(language) : string.Empty;
                    TranslationFields.Add(language, translationValue);

                    // Name follows the current culture, e.g. with the culture "de" it becomes the
                    // "de" text.
                    if (language == ApplicationSettings.CurrentCultureString)
                    {
                        Name = translationValue;
                    }
                }
            }
        }
    }
}
