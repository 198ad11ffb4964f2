/*
 * Holds a fixed set of value and alias pairs built from two parallel arrays. A list keeps their
 * order for enumeration, and a dictionary gives lookup by value. Entries are added only in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project {
  class MetadataDomainDescription : IMetadataDomainDescription {

    private List<IMetadataDomainEntry> m_entries = new List<IMetadataDomainEntry>();
    private Dictionary<string, IMetadataDomainEntry> m_entriesByValue =
      new Dictionary<string, IMetadataDomainEntry>();

    public MetadataDomainDescription(string[] domainValues, string[] domainAliases) {
      // The length check throws before any entry is added.
      if (domainAliases.Length != domainValues.Length) {
        throw new ArgumentException("Values and aliases must have the same length");
      }
      for (int i = 0; i < domainValues.Length; i++) {
        this.AddDomainEntry(domainValues[i], domainAliases[i]);
      }
    }

    private void AddDomainEntry(string value, string alias) {
      MetadataDomainEntry e = new MetadataDomainEntry(value, alias);
      m_entries.Add(e);
      // A repeated value makes Dictionary.Add throw, so the constructor fails.
      m_entriesByValue.Add(e.Value, e);
    }

    #region IMetadataDomainDescription Members

    public string GetAliasByValue(string value) {
      // The null or empty check comes first because a null key would make TryGetValue throw. With
      // values {"A"} and aliases {"Alpha"}, "A" gives "Alpha" and "B" gives an empty string.
      if (string.IsNullOrEmpty(value) || this[value] == null) {
        return string.Empty;
      }
      return this[value].Alias;
    }

    public IMetadataDomainEntry this[string domainValue] {
      get {
        IMetadataDomainEntry e;
        // An unknown value leaves e null.
        m_entriesByValue.TryGetValue(domainValue, out e);
        return e;
      }
    }

    #endregion

    #region IEnumerable<IMetadataDomainEntry> Members

    public IEnumerator<IMetadataDomainEntry> GetEnumerator() {
      return m_entries.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.GetEnumerator();
    }

    #endregion

  }

  class MetadataDomainEntry : IMetadataDomainEntry {

    public MetadataDomainEntry(string value, string alias) {
      this.Value = value;
      this.Alias = alias;
    }

    public string Value { get; private set; }

    public string Alias { get; private set; }

    /// <summary>
    /// Shows the alias, not the value.
    /// </summary>
    public override string ToString() {
      return this.Alias;
    }
  }
}
