using System;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Использовать вместо KeyValuePair<string, XXX>, потому что KeyValuePair None'ы не понятны и неявно не конвертируются
    /// </summary>
    [Serializable]
    public class DataBindingItem
    {
        #region Instance Constructors

        /// <summary>
        /// Used only for serialization; Text and Key are get-only and are set by the public
        /// constructor.
        /// </summary>
        private DataBindingItem()
        {
        }

        public DataBindingItem(string text, object key)
        {
            Text = text;
            Key = key;
        }
        #endregion

        #region Instance Properties

        public string Text { get; }

        public object Key { get; }

        #endregion

        #region Instance Methods

        /// <summary>
        /// Binding controls display the Text value; a null Text displays as empty.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }

        #endregion
    }
}
