/*
 * Builds a list of key/value pairs from an array of OutlookItem, taking each pair's key and value
 * from two named fields of each item, in array order.
 */
namespace jalsaRen.Core.Data
{
    using System.Collections.Generic;

    public class OutlookItemCollectionMaker<K, V>
    {
        private OutlookItem[] oiArray;

        public OutlookItemCollectionMaker(OutlookItem[] field)
        {
            this.oiArray = field;
        }

        public List<KeyValuePair<K, V>> GetListOfPairsFromArray(string key, string value)
        {
            var listOfKeyValuePairds = new List<KeyValuePair<K, V>>();
            // A null or empty array gives an empty list, not an error.
            if (this.oiArray != null && this.oiArray.Length != 0)
            {
                foreach (var item in this.oiArray)
                {
                    listOfKeyValuePairds.Add(new KeyValuePair<K, V>((K)item[key], (V)item[value]));
                }
            }

            return listOfKeyValuePairds;
        }
    }
}
