/*
 * Finds the dead ends of a pipe network and selects them on the map. Every manhole with a non-null
 * ID is loaded into a lookup by ID. Then every pipe is read with its from and to manhole IDs,
 * resolved to manholes and registered in a NetworkRepository, which records for each manhole
 * whether exactly one pipe touches it. From that record the repository returns end pipes and end
 * manholes, optionally limited to the currently selected pipes, and Select passes both lists to
 * the map layers before clearing the working state. Parameters, PipeElement and ManholeElement
 * must be set before Select or SelectForTest is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Network
{
  public class FogEndPipesAndManholesSelector
  {
    #region Inner class Manhole

    protected class Manhole
    {
      public int Oid { get; set;}

      public string Id { get; set;}
    }

    #endregion

    #region Inner class Pipe

    protected class Pipe
    {
      #region Ctor

      public Pipe()
      {
        // -1 marks a pipe that was not built from a feature row; the repository's shared marker
        // pipe keeps this value.
        Oid = -1;
      }

      #endregion

      #region Public Props

      public int Oid { get; set;}

      public Manhole From { get; set;}

      public Manhole To { get; set;}

      #endregion
    }

    #endregion

    #region Inner class NetworkRepository

    /// <summary>
    /// Counts pipe links per manhole. The first pipe registered at a manhole is stored, and any
    /// further pipe replaces it with a shared marker, so afterwards a manhole maps to a real pipe
    /// only when exactly one pipe touches it. For example, if pipes 10 and 11 meet at manhole 7 and
    /// only pipe 11 reaches manhole 8, manhole 7 ends up with the marker and manhole 8 with pipe
    /// 11. That gives end pipe 11 and end manhole 8.
    /// </summary>
    protected class NetworkRepository
    {
      #region Public

      public void RegisterSelectedPipeOids(IEnumerable<int> pipeOids)
      {
        // Selection only filters the results. Every pipe is still registered, so a manhole shared
        // by a selected and an unselected pipe does not count as an end.
        m_useSelectedPipesOnly = true;
        m_selectedPipes = new HashSet<int>(pipeOids);
      }

      public void RegisterPipe(Pipe pipe)
      {
        // A null end means the manhole ID was empty or matched no loaded manhole, and such a pipe
        // counts as an end pipe in its own right. A pipe with both ends null is stored once,
        // because the same key is written twice.
        if (pipe.From != null)
        {
          AddPipeToManholeBinding(pipe, pipe.From);
        }
        else
        {
          AddPipeMissingManhole(pipe);
        }

        if (pipe.To != null)
        {
          AddPipeToManholeBinding(pipe, pipe.To);
        }
        else
        {
          AddPipeMissingManhole(pipe);
        }
      }

      private void AddPipeMissingManhole(Pipe pipe)
      {
        if (!IsValidPipe(pipe))
        {
          return;
        }

        m_pipeMissingManholeByOid[pipe.Oid] = pipe;
      }

      private void AddPipeToManholeBinding(Pipe pipe, Manhole manhole)
      {
        if (!m_pipesByManholeOid.ContainsKey(manhole.Oid))
        {
          m_pipesByManholeOid.Add(manhole.Oid, pipe);
        }
        else
        {
          // A pipe whose From and To are the same manhole also lands here on its second call, so
          // that manhole is not treated as an end.
          m_pipesByManholeOid[manhole.Oid] = m_dummyPipe;
        }
      }

      public List<int> GetEndPipeOids()
      {
        var endPipesIntersection =
          m_pipesByManholeOid.Values
          .Where(pipe => IsValidPipeWithDefinedFromToManholes(pipe))
          .Select(pipe => pipe.Oid);

        // Union removes duplicates, so a pipe that is the only pipe at both of its manholes is
        // returned once, even though it appears twice among the stored values.
        var unitedEndPipes = endPipesIntersection.Union(m_pipeMissingManholeByOid.Keys);
        return unitedEndPipes.ToList();
      }

      private bool IsValidPipeWithDefinedFromToManholes(Pipe pipe)
      {
        // Pipes with a missing end are excluded here because GetEndPipeOids adds them from the
        // missing-manhole set instead.
        return IsValidPipe(pipe) && !m_pipeMissingManholeByOid.ContainsKey(pipe.Oid);
      }

      protected virtual bool IsValidPipe(Pipe pipe)
      {
        // Rejects the shared marker and, in selection mode, any pipe that is not in the selection;
        // subclasses can override this to narrow it further.
        return pipe != m_dummyPipe && (!m_useSelectedPipesOnly || m_selectedPipes.Contains(pipe.Oid));
      }

      public List<int> GetEndManholeOids()
      {
        var result =
          m_pipesByManholeOid.Keys
          .Where(manholeOid => IsValidPipe(m_pipesByManholeOid[manholeOid]));
        return result.ToList();
      }

      public void Clear()
      {
        m_pipesByManholeOid.Clear();
        m_pipeMissingManholeByOid.Clear();
        m_selectedPipes.Clear();
        m_useSelectedPipesOnly = false;
      }

      #endregion

      #region Implementation

      private Pipe m_dummyPipe = new Pipe();

      private Dictionary<int, Pipe> m_pipesByManholeOid = new Dictionary<int, Pipe>();

      private Dictionary<int, Pipe> m_pipeMissingManholeByOid = new Dictionary<int, Pipe>();

      private HashSet<int> m_selectedPipes = new HashSet<int>();

      private bool m_useSelectedPipesOnly;

      #endregion
    }

    #endregion

    public SelectEndPipesParameters Parameters { get; set;}

    #region Private Props

    private bool UsePipeSelectionOnly
    {
      get
      {
        return Parameters.UsePipeSelectionOnly;
      }
    }

    private bool SelectEndPipes
    {
      get
      {
        return Parameters.SelectEndPipes;
      }
    }

    private bool SelectEndPipeManholes
    {
      get
      {
        return Parameters.SelectEndPipeManholes;
      }
    }

    #endregion

    public IFogElement PipeElement { get; set;}

    public IFogElement ManholeElement { get; set;}

    public void Select()
    {
      LocateEndElements();
      SelectEndPipesAndManholes();

      Clear();
    }

    private void LocateEndElements()
    {
      m_manholesByOid = CollectAllManholesById();

      CollectEndPipesAndManholes();

      SelectedManholesCount = m_endManholeOids.Count;
      SelectedPipesCount = m_endPipeOids.Count;
    }

    /// <summary>
    /// Runs the same search and sets the counts, but selects nothing on the map.
    /// </summary>
    public void SelectForTest()
    {
      LocateEndElements();

      Clear();
    }

    public int SelectedManholesCount { get; private set; }

    public int SelectedPipesCount { get; private set; }

    #region Implementation

    /// <summary>
    /// Keyed by the manhole ID string, not the object ID. If two manholes share an ID, the one read
    /// last wins.
    /// </summary>
    private Dictionary<string, Manhole> m_manholesByOid;

    private List<int> m_endPipeOids;
    
    private List<int> m_endManholeOids;
    
    #region Aux

    private Dictionary<string, Manhole> CollectAllManholesById()
    {
      var manholesById = new Dictionary<string, Manhole>();
      var idField = ManholeElement.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID);
      // Manholes with a null ID are never loaded, so pipes that refer to them get a null end and
      // are treated as missing a manhole.
      var queryFilter = 
        GdbUtils.CreateQueryFilter(
          FOGCursor.MakeFieldsList(ManholeElement, true, false, StructureConstants.Manholes.MANHOLE_ID),
          string.Format("{0} IS NOT NULL", idField));
      using (var cursor = FOGCursor.MakeSearchCursor(ManholeElement.ESRIFeatureClass, queryFilter, true))
      {
        foreach (var feature in cursor.Rows)
        {
          var manhole = new Manhole();
          manhole.Oid = feature.OID;
          manhole.Id = ManholeElement.GetRowValue<string>(feature, StructureConstants.Manholes.MANHOLE_ID);
          manholesById[manhole.Id] = manhole;
        }
      }

      return manholesById;
    }

    private void CollectEndPipesAndManholes()
    {
      var networkRepository = CreateNetworkRepository();
      
      if (UsePipeSelectionOnly)
      {
        networkRepository.RegisterSelectedPipeOids(CartoUtils.GetSelectedOids(PipeElement.ESRIFeatureLayer));
      }

      CollectPipeAndManholeLinks(networkRepository);
      // Each list is computed only when its option is on; otherwise it is an empty list, so the
      // counts and Clear still work.
      if (SelectEndPipes)
      {
        m_endPipeOids = networkRepository.GetEndPipeOids();
      }
      else
      {
        m_endPipeOids = new List<int>();
      }
      if (SelectEndPipeManholes)
      {
        m_endManholeOids = networkRepository.GetEndManholeOids();
      }
      else
      {
        m_endManholeOids = new List<int>();
      }

      networkRepository.Clear();
    }

    /// <summary>
    /// Overridable so that subclasses can supply a repository with different validity rules.
    /// </summary>
    protected virtual NetworkRepository CreateNetworkRepository()
    {
      return new NetworkRepository();
    }

    private void CollectPipeAndManholeLinks(NetworkRepository networkRepository)
    {
      var queryFilter = CreatePipeQueryFilter();
      using (var cursor =
        FOGCursor.MakeSearchCursor(PipeElement.ESRIFeatureClass, queryFilter, true))
      {
        foreach (var feature in cursor.Rows)
        {
          var sFromMhId = PipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
          var sToMhId = PipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);
          var fromManhole = GetManhole(sFromMhId);
          var toManhole = GetManhole(sToMhId);

          var pipe = CreatePipe(feature, fromManhole, toManhole);

          networkRepository.RegisterPipe(pipe);
        }
      }
    }

    protected virtual Pipe CreatePipe(IRow row, Manhole fromManhole, Manhole toManhole)
    {
      var pipe = new Pipe();
      pipe.Oid = row.OID;
      pipe.From = fromManhole;
      pipe.To = toManhole;

      return pipe;
    }

    protected virtual IQueryFilter CreatePipeQueryFilter()
    {
      // An empty where clause reads every pipe, which the per-manhole counting needs even when
      // only selected pipes are reported.
      IQueryFilter filter = GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(PipeElement, true, false, StructureConstants.Pipes.PIPE_ID, StructureConstants.Pipes.FROM_MANHOLE_ID, StructureConstants.Pipes.TO_MANHOLE_ID),
        string.Empty);
      return filter;
    }
    
    private Manhole GetManhole(string id)
    {
      if (!string.IsNullOrEmpty(id))
      {
        Manhole manhole;
        if (m_manholesByOid.TryGetValue(id, out manhole))
        {
          return manhole;
        }
      }

      return null;
    }

    private void SelectEndPipesAndManholes()
    {
      CartoUtils.SelectFeatures(ManholeElement.ESRIFeatureLayer, m_endManholeOids, false);
      CartoUtils.SelectFeatures(PipeElement.ESRIFeatureLayer, m_endPipeOids, false);
    }

    #endregion

    #endregion

    #region Cleanup

    /// <summary>
    /// Empties the working collections but leaves SelectedManholesCount and SelectedPipesCount, so
    /// callers can still read them. It assumes LocateEndElements has already run.
    /// </summary>
    private void Clear()
    {
      m_endManholeOids.Clear();
      m_endPipeOids.Clear();
      m_manholesByOid.Clear();
    }

    #endregion
  }
}
