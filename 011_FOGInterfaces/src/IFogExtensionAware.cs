namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogExtensionAware.
  /// </summary>
  public interface IFogExtensionAware
  {
    /// <summary>
    /// Set by the host to inject the extension into components that need it.
    /// </summary>
    IFogExtension Extension { get; set; }
  }

}
