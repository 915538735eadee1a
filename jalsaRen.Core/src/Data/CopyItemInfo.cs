using System;
using System.Collections;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary> Class is used for transfer information about copy of single item between layers </summary>
    [Serializable] // need to be serializable because of web service
    public class CopyItemInfo : ICopyItemInfo
    {
        /// <summary>
        /// The parameterless constructor cannot be called from other code; instances come only from
        /// the public constructors.
        /// </summary>
        private CopyItemInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        /// <param name="itemType">Item type</param>
        public CopyItemInfo(string itemName, object itemValue, Type itemType)
        {
            // An empty name is rejected like null; the value may be null.
            if (string.IsNullOrEmpty(itemName))
            {
                throw new ArgumentNullException(nameof(itemName));
            }

            this.ItemName = itemName;
            this.ItemValue = itemValue;
            // ItemType is given by the caller, not taken from the value: the Guid? overload
            // records typeof(Guid) even when the value is null.
            this.ItemType = itemType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, string itemValue)
            : this(itemName, itemValue, typeof(string))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, DateTime itemValue)
            : this(itemName, itemValue, typeof(DateTime))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, Guid? itemValue)
            : this(itemName, itemValue, typeof(Guid))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class for a date that may be empty.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, DateTime? itemValue)
            : this(itemName, itemValue, typeof(DateTime))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, bool itemValue)
            : this(itemName, itemValue, typeof(bool))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemInfo"/> class.
        /// </summary>
        /// <param name="itemName">Item parameter name</param>
        /// <param name="itemValue">Item value</param>
        public CopyItemInfo(string itemName, decimal itemValue)
            : this(itemName, itemValue, typeof(decimal))
        {
        }

        /// <summary>
        /// Item parameter name
        /// </summary>
        public string ItemName { get; private set; }

        /// <summary>
        /// Item value
        /// </summary>
        public object ItemValue { get; set; }

        /// <summary>
        /// Item type
        /// </summary>
        public Type ItemType { get; private set; }

        /// <summary>
        /// Adds to TreeNode instance or store procedure parameters.
        /// </summary>
        /// <param name="parameters">Hashtable of parameters</param>
        public void AddToParameters(Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // Hashtable.Add throws when an entry with the same ItemName is already present.
            parameters.Add(this.ItemName, this.ItemValue);
        }
    }
}
