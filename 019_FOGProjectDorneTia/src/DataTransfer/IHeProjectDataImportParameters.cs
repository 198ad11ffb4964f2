using FOG.Interfaces;

namespace FOG.Project.DorneTia.DataTransfer
{
  /// <summary>
  /// Import parameters the HystemExtran data importer accepts.
  /// </summary>
  public interface IHeProjectDataImportParameters : ICalveNiaDataImportParameters
  {
  }
}
