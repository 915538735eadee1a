using System.Collections.Generic;

namespace jalsaRen.Core.Collections
{
    /// <summary>
    /// Read-only view of a dictionary, handed out by the caches so callers cannot change them.
    /// </summary>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary)
            : base(dictionary)
        {
        }
    }
}
