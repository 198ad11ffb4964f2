/*
 * Keeps ID counts in a three-level map: source dataset name, then the dataset holding the same ID,
 * then the ID with its count. Local counts use the source name for both keys; shared counts use
 * another dataset as the second key. Pruning removes emptied levels, so SourceDatasetNames and
 * DuplicationsCount reflect only entries still present. Queries hand back fresh lists, and unknown
 * names yield empty results rather than exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Validation.Layers
{
  /// <summary>
  /// Repeated IDs found in the model: per source dataset, the dataset holding the same ID (the
  /// source itself for IDs repeated within one layer) and how often each ID was counted.
  /// </summary>
  public class FogModelDuplicatedIds : IFogModelDuplicatedIds
  {
    /// <summary>
    /// Source dataset -&gt; duplicating dataset -&gt; ID -&gt; number of times counted.
    /// </summary>
    private readonly Dictionary<string, IDictionary<string, IDictionary<string, int>>> m_occurances =
      new Dictionary<string, IDictionary<string, IDictionary<string, int>>>();

    public void IncrementLocalOccurances(string datasetName, string id)
    {
      Increment(datasetName, datasetName, id);
    }

    public void IncrementSharedOccurences(string datasetName, string duplicatingDataset, string id)
    {
      Increment(datasetName, duplicatingDataset, id);
    }

    /// <summary>
    /// Drops the IDs counted only once within the dataset, so only repeated IDs stay.
    /// </summary>
    public void RemoveNotDuplicatedLocalIds(string datasetName)
    {
      IDictionary<string, IDictionary<string, int>> byDataset;
      IDictionary<string, int> ids;
      // Nothing to prune when the dataset never received local counts.
      if (!m_occurances.TryGetValue(datasetName, out byDataset) || !byDataset.TryGetValue(datasetName, out ids))
        return;

      // Keys are copied to a list first because removing from a dictionary while enumerating it
      // throws; counts {A:1, B:3} leave only B.
      foreach (string id in ids.Where(pair => pair.Value < 2).Select(pair => pair.Key).ToList())
        ids.Remove(id);

      // Emptied levels are dropped so the dataset leaves SourceDatasetNames.
      if (ids.Count == 0)
        byDataset.Remove(datasetName);
      if (byDataset.Count == 0)
        m_occurances.Remove(datasetName);
    }

    public bool IsAnyDuplication
    {
      get { return DuplicationsCount > 0; }
    }

    public int DuplicationsCount
    {
      // Counts distinct IDs per dataset pair, not occurrences: an ID counted 3 times adds 1.
      get { return m_occurances.Values.Sum(byDataset => byDataset.Values.Sum(ids => ids.Count)); }
    }

    public IEnumerable<string> SourceDatasetNames
    {
      get { return m_occurances.Keys.ToList(); }
    }

    public IEnumerable<string> GetDuplicatingDatasets(string datasetName)
    {
      IDictionary<string, IDictionary<string, int>> byDataset;
      return m_occurances.TryGetValue(datasetName, out byDataset) ? byDataset.Keys.ToList() : new List<string>();
    }

    public IEnumerable<string> GetDuplicatingIds(string datasetName, string duplicatingDataset)
    {
      return GetIds(datasetName, duplicatingDataset).Keys.ToList();
    }

    public IEnumerable<IIdDuplicationOccurances> GetDuplications(string datasetName, string duplicatingDataset)
    {
      return GetIds(datasetName, duplicatingDataset)
        .Select(pair => (IIdDuplicationOccurances)new IdDuplicationOccurances(pair.Key) { TotalOccurances = pair.Value })
        .ToList();
    }

    public IDictionary<string, IDictionary<string, IDictionary<string, int>>> ToOldCompatibleRepresentation()
    {
      var result = new Dictionary<string, IDictionary<string, IDictionary<string, int>>>();
      foreach (var source in m_occurances)
      {
        var byDataset = new Dictionary<string, IDictionary<string, int>>();
        foreach (var duplicating in source.Value)
          byDataset.Add(duplicating.Key, new Dictionary<string, int>(duplicating.Value));
        result.Add(source.Key, byDataset);
      }
      return result;
    }

    private IDictionary<string, int> GetIds(string datasetName, string duplicatingDataset)
    {
      IDictionary<string, IDictionary<string, int>> byDataset;
      IDictionary<string, int> ids;
      if (m_occurances.TryGetValue(datasetName, out byDataset) && byDataset.TryGetValue(duplicatingDataset, out ids))
        return ids;
      // An unknown pair gives an empty dictionary, so callers need no null check.
      return new Dictionary<string, int>();
    }

    private void Increment(string datasetName, string duplicatingDataset, string id)
    {
      IDictionary<string, IDictionary<string, int>> byDataset;
      if (!m_occurances.TryGetValue(datasetName, out byDataset))
        m_occurances[datasetName] = byDataset = new Dictionary<string, IDictionary<string, int>>();

      IDictionary<string, int> ids;
      if (!byDataset.TryGetValue(duplicatingDataset, out ids))
        byDataset[duplicatingDataset] = ids = new Dictionary<string, int>();

      int count;
      // TryGetValue leaves count at 0 for a new ID, so its first sighting stores 1.
      ids.TryGetValue(id, out count);
      ids[id] = count + 1;
    }

    private class IdDuplicationOccurances : IIdDuplicationOccurances
    {
      public IdDuplicationOccurances(string id)
      {
        Id = id;
      }

      public string Id { get; private set; }

      public int TotalOccurances { get; set; }
    }
  }
}
