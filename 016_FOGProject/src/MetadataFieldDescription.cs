/*
 * Describes one metadata field by its internal name and alias, with an optional domain of allowed
 * values. IsDomain is true exactly when a domain was given.
 */
using FOG.Interfaces;

namespace FOG.Project {
  class MetadataFieldDescription : IMetadataFieldDescription {

    /// <summary>
    /// Chains with a null domain, so IsDomain is false.
    /// </summary>
    public MetadataFieldDescription(string internalName, string aliasName)
      : this(internalName, aliasName, null) { }

    public MetadataFieldDescription(string internalName, string aliasName,
      IMetadataDomainDescription domain) {
      this.InternalName = internalName;
      this.AliasName = aliasName;
      this.Domain = domain;
    }

    #region IMetadataFieldInfo Members
    public string InternalName { get; private set; }

    public string AliasName { get; private set; }

    public bool IsDomain { get { return this.Domain != null; } }

    public IMetadataDomainDescription Domain { get; private set; }

    #endregion

    public override string ToString() {
      return this.InternalName;
    }
  }
}
