using System;
using System.Collections;
using System.Collections.Generic;

namespace FOG.Project.FOG4Epanet.ExportImport.InpFile
{
    /// <summary>
    /// The entries an input file section parses to, in file order: a data line gives a
    /// <see cref="ParsedValuesSection"/> (field name to value), a text line a <see cref="ParsedTextSection"/>.
    /// </summary>
    internal sealed class ParsedImportSections : IList<ParsedImportSections.ParsedSection>
    {
        /// <summary>
        /// One parsed entry of a section.
        /// </summary>
        internal abstract class ParsedSection
        {
        }

        /// <summary>
        /// A text line kept as it is (title, controls, rules).
        /// </summary>
        internal sealed class ParsedTextSection : ParsedSection
        {
            public ParsedTextSection(string text)
            {
                Text = text;
            }

            public string Text { get; private set; }
        }

        /// <summary>
        /// The values of one data line by field name; the dictionary handed in is kept, with its key comparer.
        /// </summary>
        internal sealed class ParsedValuesSection : ParsedSection, IDictionary<string, object>
        {
            public ParsedValuesSection(IDictionary<string, object> values)
            {
                ValuesByName = values ?? new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
            }

            public IDictionary<string, object> ValuesByName { get; private set; }

            public object this[string key]
            {
                get { return ValuesByName[key]; }
                set { ValuesByName[key] = value; }
            }

            public ICollection<string> Keys { get { return ValuesByName.Keys; } }
            public ICollection<object> Values { get { return ValuesByName.Values; } }
            public int Count { get { return ValuesByName.Count; } }
            public bool IsReadOnly { get { return ValuesByName.IsReadOnly; } }

            public void Add(string key, object value) { ValuesByName.Add(key, value); }
            public void Add(KeyValuePair<string, object> item) { ValuesByName.Add(item); }
            public void Clear() { ValuesByName.Clear(); }
            public bool Contains(KeyValuePair<string, object> item) { return ValuesByName.Contains(item); }
            public bool ContainsKey(string key) { return ValuesByName.ContainsKey(key); }
            public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { ValuesByName.CopyTo(array, arrayIndex); }
            public bool Remove(string key) { return ValuesByName.Remove(key); }
            public bool Remove(KeyValuePair<string, object> item) { return ValuesByName.Remove(item); }
            public bool TryGetValue(string key, out object value) { return ValuesByName.TryGetValue(key, out value); }
            public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return ValuesByName.GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }

        private readonly List<ParsedSection> m_sections = new List<ParsedSection>();

        public ParsedSection this[int index]
        {
            get { return m_sections[index]; }
            set { m_sections[index] = value; }
        }

        public int Count { get { return m_sections.Count; } }

        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Adds the values of a data line.
        /// </summary>
        public void Add(IDictionary<string, object> values)
        {
            m_sections.Add(values as ParsedValuesSection ?? new ParsedValuesSection(values));
        }

        /// <summary>
        /// Adds a text line.
        /// </summary>
        public void Add(string text)
        {
            m_sections.Add(new ParsedTextSection(text));
        }

        public void Add(ParsedSection item) { m_sections.Add(item); }
        public void Clear() { m_sections.Clear(); }
        public bool Contains(ParsedSection item) { return m_sections.Contains(item); }
        public void CopyTo(ParsedSection[] array, int arrayIndex) { m_sections.CopyTo(array, arrayIndex); }
        public int IndexOf(ParsedSection item) { return m_sections.IndexOf(item); }
        public void Insert(int index, ParsedSection item) { m_sections.Insert(index, item); }
        public bool Remove(ParsedSection item) { return m_sections.Remove(item); }
        public void RemoveAt(int index) { m_sections.RemoveAt(index); }
        public IEnumerator<ParsedSection> GetEnumerator() { return m_sections.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
