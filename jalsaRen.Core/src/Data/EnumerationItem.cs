using System;

namespace jalsaRen.Core.Data

{
    /// <summary>
    /// Klasa reprezentująca wartość w enumeratorze. 
    /// Posiada klucz główny będący Guidem oraz nazwę wyliczenia.
    /// </summary>
    [Serializable]
    public class EnumerationItem

    {
        private readonly string text;
        private readonly Guid key;
        /// <summary>
        /// Neither argument is checked, so a null text or an empty Guid is stored as given.
        /// </summary>
        public EnumerationItem(string text, Guid key)
        {
            this.text = text;
            this.key = key;
        }
        public string Text
        {
            get { return text; }
        }
        public Guid Key
        {
            get { return key; }
        }
        public override string ToString()
        {
            // Returning the text lets list controls such as a ComboBox show the entry's name; a
            // null text is passed through unchanged.
            return text;
        }

    }
}
