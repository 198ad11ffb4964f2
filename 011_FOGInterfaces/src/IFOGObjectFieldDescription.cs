namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGObjectFieldDescription.
  /// </summary>
  public interface IFogObjectFieldDescription
  {
    /// <summary>
    /// Name of the field in the structure.
    /// </summary>
    string StructureFieldName { get; }
    
    FogObjectPropertyType PropertyType { get; }
    
    /// <summary>
    /// Name of the control the field binds to.
    /// </summary>
    string ControlToBindName { get; }
  }
}
