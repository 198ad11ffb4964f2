/*
 * Runs validation over a group-editing content in one call, then exposes the list of per-object
 * results and one summary result type.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGGroupEditingValidator.
  /// </summary>
  public interface IFogGroupEditingValidator
  {
    void ValidateObjects(IFogGroupEditingContent groupEditingFactory);
    IList<IFogObjectValidationResult> ValidationResults { get; }
    FogObjectValidationResultTypes ResultSummary { get; }
  }
}
