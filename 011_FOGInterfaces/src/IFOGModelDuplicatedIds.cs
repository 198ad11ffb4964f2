/*
 * Reports id duplications between datasets: whether any exist and how many, the source dataset
 * names, and for each pair of dataset names the duplicating datasets, ids and occurrences, plus a
 * nested dictionary form.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGModelDuplicatedIds.
  /// </summary>
  public interface IFogModelDuplicatedIds
  {
    bool IsAnyDuplication { get; }
    int DuplicationsCount { get; }
    IEnumerable<string> SourceDatasetNames { get; }
    IEnumerable<string> GetDuplicatingDatasets(string datasetName);
    IEnumerable<string> GetDuplicatingIds(string datasetName, string duplicatingDataset);
    IEnumerable<IIdDuplicationOccurances> GetDuplications(string datasetName, string duplicatingDataset);
    IDictionary<string, IDictionary<string, IDictionary<string, int>>> ToOldCompatibleRepresentation();
  }
}
