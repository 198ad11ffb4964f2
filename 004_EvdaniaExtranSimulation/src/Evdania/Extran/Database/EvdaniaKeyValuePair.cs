using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// A key and its value, as the tables and time series of the Extran objects hold them.
    /// A class, so a list entry found with List.Find can be changed in place.
    /// </summary>
    [Serializable]
    public class EvdaniaKeyValuePair<TKey, TValue>
    {
        public EvdaniaKeyValuePair()
        {
        }

        public EvdaniaKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }

        public override string ToString()
        {
            return "[" + Key + ", " + Value + "]";
        }
    }
}
