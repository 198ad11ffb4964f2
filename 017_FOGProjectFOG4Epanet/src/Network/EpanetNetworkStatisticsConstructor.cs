/*
 * Supplies EpaNET-specific counts for the network statistics on top of a shared base constructor.
 * The constructor maps each element name to a resource label, split into an element-count group
 * and an area-count group. A lazily built list names the same layers as the layers the statistics
 * need, and the base item list is returned without its "AreaSizes" entry. Pipe and junction counts
 * query only features whose type field is null or the plain pipe or junction value, over the whole
 * layer or only the selected features. Pipes that stand for valves are subtracted from the pipe
 * count.
 */
namespace FOG.Project.FOG4Epanet.Network
{
  using System;
  using System.Collections.Generic;
  using ESRI.ArcGIS.Geodatabase;

  using FOG.Common;
  using FOG.Interfaces;
  using FOG.Project.Network;

  /// <summary>
  /// Network statistics constructor for EpaNET data.
  /// </summary>
  internal sealed class EpanetNetworkStatisticsConstructor : FogNetworkStatisticsConstructor
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EpanetNetworkStatisticsConstructor"/> class.
    /// </summary>
    public EpanetNetworkStatisticsConstructor()
    {
      // Node and link elements go into the element-count group; the four area layers go into the
      // area-count group further down.
      m_elementsNumberGroupItemsMapping.Add(StructureConstants.Manholes.ELEMENT_NAME, Properties.Resources.STATISTICS_JUNCTIONS);
      m_elementsNumberGroupItemsMapping.Add(StructureConstants.ConnectionPoints.ELEMENT_NAME, Properties.Resources.STATISTICS_DEMAND_NODES);
      m_elementsNumberGroupItemsMapping.Add(EpanetStructureConstants.Tanks.ELEMENT_NAME, Properties.Resources.STATISTICS_TANKS);
      m_elementsNumberGroupItemsMapping.Add(StructureConstants.Reservoirs.ELEMENT_NAME, Properties.Resources.STATISTICS_RESERVOIRS);
      m_elementsNumberGroupItemsMapping.Add(EpanetStructureConstants.Hydrants.ELEMENT_NAME, Properties.Resources.STATISTICS_HYDRANTS);
      m_elementsNumberGroupItemsMapping.Add(StructureConstants.Pipes.ELEMENT_NAME, Properties.Resources.STATISTICS_PIPES);
      m_elementsNumberGroupItemsMapping.Add(StructureConstants.Pumps.ELEMENT_NAME, Properties.Resources.STATISTICS_PUMPS);
      m_elementsNumberGroupItemsMapping.Add(EpanetStructureConstants.ControlValves.ELEMENT_NAME, Properties.Resources.STATISTICS_CONTROL_VALVES);
      m_elementsNumberGroupItemsMapping.Add(EpanetStructureConstants.Valves.ELEMENT_NAME, Properties.Resources.STATISTICS_VALVES);

      m_areasNumberGroupItemsMapping.Add(StructureConstants.Catchments.ELEMENT_NAME, Properties.Resources.STATISTICS_DEMAND_ZONES);
      m_areasNumberGroupItemsMapping.Add(EpanetStructureConstants.Populations.ELEMENT_NAME, Properties.Resources.STATISTICS_POPULATION);
      m_areasNumberGroupItemsMapping.Add(EpanetStructureConstants.Industries.ELEMENT_NAME, Properties.Resources.STATISTICS_INDUSTRIES);
      m_areasNumberGroupItemsMapping.Add(EpanetStructureConstants.Meters.ELEMENT_NAME, Properties.Resources.STATISTICS_METERS);
    }

    /// <summary>
    /// Gets the network statistics items without the area sizes item.
    /// </summary>
    /// <returns>
    /// The statistics items which provides the results for network.
    /// </returns>
    protected override IList<INetworkStatisticsItem> GetNetworkStatisticsItems()
    {
      // The base builds the full item list; this override only drops one entry from it.
      IList<INetworkStatisticsItem> result = base.GetNetworkStatisticsItems();

      for (int i = 0; i < result.Count; i++)
      {
        // Only the first item named "AreaSizes" is removed before the loop stops; if none exists,
        // the base list is returned unchanged.
        if (result[i].Name == "AreaSizes")
        {
          result.RemoveAt(i--);
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Gets the list of element names the statistics constructor requires.
    /// </summary>
    /// <value>
    /// The statistics memeber element names.
    /// </value>
    protected override IList<string> StatisticsMemeberElementNames
    {
      get
      {
        // The list is built on first access and cached in the field, so later reads return the
        // same instance. It holds the same thirteen names, in the same order, as the two mappings
        // filled in the constructor.
        if (m_necessaryLayersName == null)
        {
          m_necessaryLayersName = new List<string>();

          m_necessaryLayersName.Add(StructureConstants.Manholes.ELEMENT_NAME);
          m_necessaryLayersName.Add(StructureConstants.ConnectionPoints.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Tanks.ELEMENT_NAME);
          m_necessaryLayersName.Add(StructureConstants.Reservoirs.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Hydrants.ELEMENT_NAME);
          m_necessaryLayersName.Add(StructureConstants.Pipes.ELEMENT_NAME);
          m_necessaryLayersName.Add(StructureConstants.Pumps.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.ControlValves.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Valves.ELEMENT_NAME);

          m_necessaryLayersName.Add(StructureConstants.Catchments.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Populations.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Industries.ELEMENT_NAME);
          m_necessaryLayersName.Add(EpanetStructureConstants.Meters.ELEMENT_NAME);
        }
        return m_necessaryLayersName;
      } // get
    } // StatisticsMemeberElementNames

    /// <summary>
    /// Adds the pipes count.
    /// </summary>
    /// <param name="IsSelectionStatistics">if set to <c>true</c> [is selection statistics].</param>
    /// <returns>
    /// The pipes number.
    /// </returns>
    protected override int AddPipesCount(bool IsSelectionStatistics)
    {
      IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
      IFogElement valveElement = Structure[EpanetStructureConstants.Valves.ELEMENT_NAME];
      int pipeObjCount = 0;
      // A missing pipe element, or one that is not a feature layer, yields a count of 0.
      if ((pipeElement != null) && pipeElement.IsFeatureLayer)
      {
        HashSet<string> fittings = null;
        int fittingCount = 0;
        // Selection mode matches valves to pipes by ID, because only selected pipes are counted.
        // Whole-layer mode subtracts the valve layer's feature count directly, without matching.
        // Example: 120 typed pipes and 8 valve features give 112.
        if (IsSelectionStatistics)
        {
          if ((valveElement != null) && valveElement.IsFeatureLayer)
          {
            // If the valve layer is absent in selection mode, the set stays null and nothing is
            // subtracted.
            fittings = new HashSet<string>();

            IFogField valveId = valveElement.Fields[EpanetStructureConstants.Valves.VALVE_ID];
            // Valves without an ID are filtered out in the query itself, so they can never match a
            // pipe.
            IQueryFilter valveSearchFilter = GdbUtils.CreateQueryFilter(
              FOGCursor.MakeFieldsList(valveElement, true, false, valveId.InternalName),
              string.Format("{0} IS NOT NULL", valveId.ESRIName));
            using (FOGCursor valveCursor = FOGCursor.MakeSearchCursor(valveElement.ESRIFeatureLayer,
              valveSearchFilter, true, CursorOptions.SelectedOnly))
            {
              string fittingId;
              foreach (IFeature valveSearch in valveCursor.Features)
              {
                fittingId = (string)GdbUtils.GetRowValue(valveSearch, valveId.ESRIIndex);
                // The set collapses duplicate valve IDs, so each matching pipe is subtracted once
                // however many valves share its ID.
                fittings.Add(fittingId);
              }
            }
            // The filter COM object is released only after the cursor using it has been disposed.
            CommonUtils.ReleaseComObject(valveSearchFilter);
          }
        }
        else if ((valveElement != null) && valveElement.IsFeatureLayer)
        {
          fittingCount = valveElement.FeatureCount;
        }

        IFogField pipeId = pipeElement.Fields[StructureConstants.Pipes.PIPE_ID];
        IFogField pipeType = pipeElement.Fields[StructureConstants.Pipes.TYPE];

        IQueryFilter searchFilter = GdbUtils.CreateQueryFilter(
          FOGCursor.MakeFieldsList(pipeElement, true, false, pipeId.InternalName, pipeType.InternalName),
          string.Format("({0} IS NULL) OR ({0}={1:d})", pipeType.ESRIName, EpanetPipeStructureType.Pipe));

        // The same query serves both modes; only the cursor option limits it to the current
        // selection.
        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(pipeElement.ESRIFeatureLayer, searchFilter, 
          true, (IsSelectionStatistics ? CursorOptions.SelectedOnly : CursorOptions.None)))
        {
          string currentPipeCode;
          foreach (IFeature pipeObj in cursor.Features)
          {
            // The pipe ID is read only when a valve set exists. A pipe with a null or empty ID is
            // counted but never treated as a valve. Example: 10 selected pipes, 3 whose IDs appear
            // among the selected valves' IDs, give 7.
            if (fittings != null)
            {
              currentPipeCode = (string)GdbUtils.GetRowValue(pipeObj, pipeId.ESRIIndex);
              if (!string.IsNullOrEmpty(currentPipeCode) && fittings.Contains(currentPipeCode))
              {
                ++fittingCount;
              }
            }
            ++pipeObjCount;
          }
        }
        CommonUtils.ReleaseComObject(searchFilter);
        searchFilter = null;

        // The fitting count comes from the ID matches in selection mode or from the valve feature
        // count otherwise.
        pipeObjCount -= fittingCount;
      }
      return pipeObjCount;
    }

    /// <summary>
    /// Adds the manholes count.
    /// </summary>
    /// <param name="IsSelectionStatistics">if set to <c>true</c> [is selection statistics].</param>
    /// <returns>
    /// The manholes number.
    /// </returns>
    protected override int AddManholesCount(bool IsSelectionStatistics)
    {
      // Junctions are counted from the manhole element, with a missing or non-feature layer giving
      // 0.
      IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
      int manholeObjCount = 0;
      if ((manholeElement != null) && manholeElement.IsFeatureLayer)
      {
        IFogField typeFld = manholeElement.Fields[EpanetStructureConstants.Manholes.TYPE];

        // Manholes with a null type or the junction type are counted. Other manhole types, such as
        // tanks or reservoirs stored in the same layer, are left out.
        IQueryFilter searchFilter = GdbUtils.CreateQueryFilter(
          FOGCursor.MakeFieldsList(manholeElement, true, false, typeFld.InternalName),
          string.Format("({0} IS NULL) OR ({0}={1:d})", typeFld.ESRIName, EpanetManholeStructureType.Junction));

        using (FOGCursor cursor = FOGCursor.MakeSearchCursor(manholeElement.ESRIFeatureLayer, searchFilter,
          true, (IsSelectionStatistics ? CursorOptions.SelectedOnly : CursorOptions.None)))
        {
          // The count comes from enumerating the cursor, one increment per returned feature.
          foreach (IFeature mnObj in cursor.Features)
          {
            ++manholeObjCount;
          }
        }
        // The filter is released after the cursor's using block has disposed the cursor.
        CommonUtils.ReleaseComObject(searchFilter);
        searchFilter = null;
      }
      return manholeObjCount;
    }
  } // end of class EpanetNetworkStatisticsConstructor
} // end of namespace FOG.Project.FOG4Epanet.Network
