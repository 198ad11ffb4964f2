/*
 * Stores named values in a string-keyed dictionary and reads them back as typed values through
 * FogValuesConverter. A missing name reads as null, which the typed getters hand to the converter
 * along with the caller's default. Scalar getters first pass the stored value through
 * TryListToFirstValue, while the list getters pass it on unchanged. Keys compare with
 * current-culture rules and are case-sensitive unless the bool constructor asks for
 * case-insensitive matching.
 */
#region Using directives

using System;
using System.Collections.Generic;
using FOG.Interfaces;

#endregion

namespace FOG.Common
{
    public sealed class FOGValuesDictionary : IFOGValuesDictionary
    {
        #region Private data

        private const int INITIAL_CAPACITY = 10;

        private readonly Dictionary<string, object> m_valuesDictionary;

        #endregion

        #region Constructors & initializer

        /// <summary>
        /// Takes alternating key and value arguments, so ("a", 1, "b", 2) stores a=1 and b=2; keys
        /// are turned into strings with ToString, a repeated key overwrites its earlier value, and
        /// capacity starts at half the argument count.
        /// </summary>
        public FOGValuesDictionary(params object[] valueAndObjectPairs)
            : this(valueAndObjectPairs != null ? valueAndObjectPairs.Length/2 : INITIAL_CAPACITY, false)
        {
            if (valueAndObjectPairs != null)
            {
                var key = "";
                for (int i = 0; i < valueAndObjectPairs.Length; i++)
                {
                    // 2*Ceiling(i/2.0) equals i only for even i: i=4 gives 4, while i=3 gives
                    // 2*2=4; with an odd argument count the last key gets no value and is never
                    // stored.
                    if (2*Math.Ceiling(i/2.0) == i) //Even numbers
                        key = valueAndObjectPairs[i].ToString();
                    else //Odd numbers
                    {
                        object value = valueAndObjectPairs[i];
                        this[key] = value;
                    }
                }
            }
        }

        public FOGValuesDictionary(ICollection<KeyValuePair<string, object>> values)
            : this(values != null ? values.Count : INITIAL_CAPACITY, false)
        {
            if (values != null)
            {
                foreach (var keyValuePair in values)
                    this[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        public FOGValuesDictionary()
            : this(INITIAL_CAPACITY, false)
        {
        }

        public FOGValuesDictionary(bool isKeyCaseInsensitive)
            : this(INITIAL_CAPACITY, isKeyCaseInsensitive)
        {
        }

        /// <summary>
        /// Every public constructor ends here, and the comparer chosen now decides key matching for
        /// this instance's whole lifetime.
        /// </summary>
        private FOGValuesDictionary(int capacity, bool isKeyCaseInsensitive)
        {
            m_valuesDictionary = new Dictionary<string, object>(capacity,
                                                                isKeyCaseInsensitive
                                                                    ? StringComparer.CurrentCultureIgnoreCase
                                                                    : StringComparer.CurrentCulture);
        }

        #endregion

        #region Class implementation

        public object this[string name]
        {
            get
            {
                object value;
                // A missing name gives null instead of throwing, so this cannot tell an absent key
                // from one stored as null; ContainsKey makes that distinction.
                if (m_valuesDictionary.TryGetValue(name, out value))
                    return value;

                return null;
            }
            // Setting replaces any existing entry instead of throwing on a duplicate key.
            set { m_valuesDictionary[name] = value; }
        }

        public bool GetBoolean(string name, bool defaultValue)
        {
            return FogValuesConverter.ToBoolean(FogValuesConverter.TryListToFirstValue(this[name]), defaultValue);
        }

        public int GetInteger(string name, int defaultValue)
        {
            return FogValuesConverter.ToInteger(FogValuesConverter.TryListToFirstValue(this[name]), defaultValue);
        }

        public double GetDouble(string name)
        {
            return GetDouble(name, double.MinValue);
        }

        public double GetDouble(string name, double defaultValue)
        {
            return FogValuesConverter.ToDouble(FogValuesConverter.TryListToFirstValue(this[name]), defaultValue);
        }

        public T? GetNullable<T>(string name) where T : struct
        {
            return FogValuesConverter.ToNullableType<T>(FogValuesConverter.TryListToFirstValue(this[name]));
        }

        public short GetShort(string name, short defaultValue)
        {
            return FogValuesConverter.ToShort(FogValuesConverter.TryListToFirstValue(this[name]), defaultValue);
        }

        public short GetShort(string name)
        {
            return GetShort(name, -1);
        }

        public IList<short> GetShortList(string name, short defaultValue)
        {
            return GetList(name, defaultValue);
        }

        public IList<double> GetDoubleList(string name, double defaultValue)
        {
            return GetList(name, defaultValue);
        }

        internal IList<T> GetList<T>(string name, T defaultValue)
        {
            // Unlike the scalar getters, the raw value goes to ToList without first being reduced
            // to its first element.
            return FogValuesConverter.ToList(this[name], defaultValue);
        }

        public IList<T> GetListStrict<T>(string name)
        {
            return FogValuesConverter.ToListStrict<T>(this[name]);
        }

        public ICollection<string> Keys
        {
            get { return m_valuesDictionary.Keys; }
        }

        public bool ContainsKey(string name)
        {
            return m_valuesDictionary.ContainsKey(name);
        }

        public void AddDictionary(IFOGValuesDictionary otherDictionary)
        {
            // Entries from the other dictionary overwrite same-named entries here, and the value
            // objects themselves are carried over as references.
            foreach (var key in otherDictionary.Keys)
                this[key] = otherDictionary[key];
        }

        public IFOGValuesDictionary MakeShallowCopy()
        {
            // The copy comes from the parameterless constructor, so its keys are case-sensitive
            // even when this instance ignores case; the stored values are shared with this
            // instance.
            IFOGValuesDictionary copy = new FOGValuesDictionary();
            copy.AddDictionary(this);
            return copy;
        }

        #endregion
    }
}
