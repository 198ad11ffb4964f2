using System;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFogExternalResultName.
  /// </summary>
  public interface IFogExternalResultName
  {
    /// <summary>
    /// Identifier of the imported result set.
    /// </summary>
    string GUID { get; set; }
  	
    DateTime ImportDate { get; set; }
  	
    /// <summary>
    /// When true, the imported result becomes the current one after import.
    /// </summary>
    bool MakeCurrent { get; set; }
  	
    string FilePath { get; set; }
  }
}
