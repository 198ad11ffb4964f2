/*
 * Builds the statistics tables for a drainage network by extending the general network statistics
 * constructor. It adds a hydraulic information group and appends building and road areas to the
 * area sizes group. It also replaces the counts of manholes, pipes, basins, outlets and other pipe
 * structures by matching IDs across layers. Each count can cover the whole network, or only the
 * selected rows when the selection flag is set, in which case the search cursors use
 * CursorOptions.SelectedOnly. The constructor fills the element and area mappings through abstract
 * methods, and AreasNumberStatistics later reads the area mapping.
 */
namespace FOG.Project.DorneTia.Network
{
	using ESRI.ArcGIS.Geodatabase;

	using FOG.Common;
	using FOG.Interfaces;
	using FOG.Project.Network;
	using FOG.Project.DorneTia.Properties;

	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	///   Specifies the base class for statistics constructors,
	///   which are related to the CalveNia.DorneTia.dll. 
	/// </summary>
	public abstract class HeCoreNetworkStatisticsConstructor
	  : FogNetworkStatisticsConstructor
	{
	  #region Constants

	  /// <summary>
	  /// Internal key of the hydraulic group item; AddStatisticsData switches on this key, while
	  /// the display text comes from Resources.
	  /// </summary>
	  private const string HYDRAULIC_INFORMATION = "HydraulicInformation";

	  #endregion

	  #region Methods

	  #region Initializing

	  /// <summary>
	  ///   Initialize  area's number statistic.
	  /// </summary>
	  /// <remarks>  
	  ///   This method should be redefined in derived classes and
	  ///   must initialize m_areasNumberGroupItemsMapping dictionary.
	  /// </remarks>
	  protected abstract void InitializeAreaNumberStatistics();

    /// <summary>
    ///   Initialize elements' number statistic.
    /// </summary>
    /// <remarks>  
    ///   This method should be redefined in derived classes and
    ///   must initialize m_elementsNumberGroupItemsMapping dictionary.
    /// </remarks>
    protected abstract void InitializeElementNumberStatistics();

	  #endregion

	  /// <summary>
	  /// Builds the hydraulic group's name/value pairs; AddStatisticsData calls it only when the
	  /// group being added carries the HYDRAULIC_INFORMATION key.
	  /// </summary>
	  protected abstract IDictionary<string, object> HydraulicInformationStatistics();

	  /// <summary>
	  ///   Adds the buildings and roads areas to the given statistics group.
	  /// </summary>
	  /// <param name="areasNumberGroup">The statistics group.</param>
	  protected abstract void AddBuildingsRoadsAreas(IDictionary<string, object> areasNumberGroup);

	  #region Construstors

	  #region Protected

	  /// <summary>
	  ///   Constructor.
	  /// </summary>
	  protected HeCoreNetworkStatisticsConstructor()
	  {
	    // These abstract initializers run inside the base constructor, so derived overrides
	    // execute before the derived constructor body and cannot rely on state that body sets.
	    InitializeStatistics();
	  }

	  #endregion

	  #endregion

	  #region Properties

    /// <summary>
    ///   Gets or sets statistics precision.
    /// </summary>
    public int NetworkPrecision
    {
      // Used as the digit count for Math.Round in AddManholeTopLevels; left unset it is 0, so top
      // levels round to whole numbers, and a value outside 0–15 makes Math.Round throw.
      get;
      set;
    }
    #endregion

    #region Methods

    /// <summary>
    ///   Initialize statistics
    /// </summary>
    private void InitializeStatistics()
    {
      // Element mappings are filled first, then area mappings; AreasNumberStatistics needs
      // m_areasNumberGroupItemsMapping to be populated before it runs.
      InitializeElementNumberStatistics();
      InitializeAreaNumberStatistics();
    }

	  #region Protected
	  /// <summary>
	  ///   Gets a network items list.
	  /// </summary>
	  /// <returns>Collection of network items.</returns>
	  protected override IList<INetworkStatisticsItem> GetNetworkStatisticsItems()
	  {
      // Takes the base item list and appends the hydraulic item, so that group comes after all
      // base groups.
      IList<INetworkStatisticsItem> networkStatisticsItems
        = base.GetNetworkStatisticsItems();

      networkStatisticsItems.Add(
        new NetworkStatisticsItem(
          HYDRAULIC_INFORMATION,
          Resources.HYDRAULIC_INFORMATION
          )
        );

      return networkStatisticsItems;
    }

    /// <summary>
    ///   Constructs areas sizes statistics and adds 
    ///   the buildings and roads areas to it.
    /// </summary>    
    /// <param name="isSelectionStatistics">
    ///   If true than a statistics for selected network will be constructed.
    /// </param>
    /// <param name="needrecalculate">The flag indicated if recalculation is necessary</param>
    /// <returns>The dictionary with aggregated statistics.</returns>
    protected override IDictionary<string, object> AreasSizesStatistics(
      bool isSelectionStatistics, bool needrecalculate)
    {
      // The base builds the size entries, and the subclass then adds building and road areas into
      // the same dictionary instance.
      IDictionary<string, object> areasSizesStatisticsGroup =
        base.AreasSizesStatistics(isSelectionStatistics ,needrecalculate);
      AddBuildingsRoadsAreas(areasSizesStatisticsGroup);
      return areasSizesStatisticsGroup;
    }


    /// <summary>
    /// Calculates inhabitants equivalents by areas and densities.
    /// </summary>
    /// <returns></returns>
    protected abstract double CalculateInhabitantsByAreasAndDensities(Dictionary<string, double> densities, Dictionary<string, double> areas);

	  protected override void AddStatisticsData(
	    IDictionary<string, IDictionary<string, object>> statisticsData,
      INetworkStatisticsItem group
	    )
	  {
      // Base groups are handled first; only the hydraulic key adds data here, and any other group
      // name falls through the switch unchanged.
      base.AddStatisticsData(statisticsData, group);
      IDictionary<string,object> hydraulicInformationStatisticsGroup;
	    switch(group.Name)
	    {
		    case HYDRAULIC_INFORMATION :
        {			      
          hydraulicInformationStatisticsGroup 
            = HydraulicInformationStatistics();
          statisticsData.Add(
            Resources.HYDRAULICS_GROUP,
            hydraulicInformationStatisticsGroup
            );
		      break;
		    }
	    }
	  }

    /// <summary>
    /// Counts manholes whose MANHOLE_ID is empty or matches no outlet or basin ID. For example,
    /// manholes M1 and M2 plus one with no ID, with a basin whose ID is M1, give a count of 2.
    /// </summary>
    protected override int AddManholesCount(bool isSelectionStatistics)
    {
      int manholesCount = 0;
      IFogElement manholesElement 
        = Structure[StructureConstants.Manholes.ELEMENT_NAME];

      if (manholesElement != null && manholesElement.IsFeatureLayer)
      {
        Dictionary<string, object> manholeChildrenIDs
          = new Dictionary<string, object>();

        // Outlet and basin IDs go into one dictionary that is used only as a set, with null
        // values; the order of the two calls does not matter.
        CacheOutletIds(isSelectionStatistics, manholeChildrenIDs);
        CacheBasinIds(isSelectionStatistics, manholeChildrenIDs);

        // A null filter reads every field; in selection mode only selected manholes are scanned.
        using (
          FOGCursor manholesCursor
            = FOGCursor.MakeSearchCursor(
              manholesElement.ESRIFeatureLayer,
              null,
              true,
              (isSelectionStatistics ?
                CursorOptions.SelectedOnly
              : CursorOptions.DEFAULT)
              )
          )
        {
          int manholeIdIndex
            = manholesElement.Fields.FindESRIIndex(
              StructureConstants.Manholes.MANHOLE_ID
              );

          string manholeId;

          foreach (IRow manholeRow in manholesCursor.Rows)
          {
            manholeId
              = (string)GdbUtils.GetRowValue(
                manholeRow,
                manholeIdIndex
                );

            //if MANHOLE_ID is not specified  
            //or its outlet or basin children cound not be found
            //this is a simple manhole
            if (string.IsNullOrEmpty(manholeId)
              || (!manholeChildrenIDs.ContainsKey(manholeId)))
                manholesCount++;
          }
        }
      }

      return manholesCount;
    }


    /// <summary>
    /// Adds the IDs of basins that have a non-null basin ID to the shared set; in selection mode
    /// only selected basins are read, so a selected manhole matching an unselected basin still
    /// counts as simple.
    /// </summary>
    private void CacheBasinIds(
      bool isSelectionStatistics,
      Dictionary<string, object> manholeChildrenIDs
      )
    {
      IFogElement basinsElement 
        = Structure[HeStructureConstants.Basins.ELEMENT_NAME];

      if (basinsElement != null && basinsElement.IsFeatureLayer)
      {
        IFogField basinIdField 
          = basinsElement.Fields[HeStructureConstants.Basins.BASIN_ID];       

        // Only the OID and ID fields are fetched, and the IS NOT NULL clause keeps null keys out
        // of the dictionary, whose Add would throw on a null key.
        IQueryFilter statsQueryFilter
          = GdbUtils.CreateQueryFilter(
            FOGCursor.MakeFieldsList(
              basinsElement.Fields.OIDFieldName,
              basinIdField.ESRIName
              ),
            string.Format("{0} IS NOT NULL",
              basinIdField.ESRIName)
            );

        FOGCursor basinsCursor
          = FOGCursor.MakeSearchCursor(
            basinsElement.ESRIFeatureLayer,
            statsQueryFilter,
            true,
            (isSelectionStatistics ?
              CursorOptions.SelectedOnly
            : CursorOptions.DEFAULT)
          );

        // The finally block disposes the cursor even if reading a row throws.
        try
        {
          string basinId;

          foreach (IRow basinRow in basinsCursor.Rows)
          {
            basinId
              = (string)GdbUtils.GetRowValue(
                basinRow,
                basinIdField.ESRIIndex
              );

            // The ContainsKey check lets repeated basin IDs through without Add throwing on a
            // duplicate key.
            if (!manholeChildrenIDs.ContainsKey(basinId))
              manholeChildrenIDs.Add(
                basinId,
                null
                );
          }
        }
        finally
        {
          if (basinsCursor != null)
            basinsCursor.Dispose();
        }

        // The COM query filter is released once the cursor that used it has been disposed.
        CommonUtils.ReleaseComObject(
          statsQueryFilter
          );
      }
    }

    /// <summary>
    /// Same procedure as CacheBasinIds, applied to the outlets layer and its outlet ID field.
    /// </summary>
    private void CacheOutletIds(
      bool isSelectionStatistics,
      Dictionary<string, object> manholeChildrenIDs
      )
    {
      IFogElement outletsElement 
        = Structure[HeStructureConstants.Outlets.ELEMENT_NAME];

      if (outletsElement != null && outletsElement.IsFeatureLayer)
      {
        IFogField outletIdField 
          = outletsElement.Fields[HeStructureConstants.Outlets.OUTLET_ID];

        IQueryFilter statsQueryFilter
          = GdbUtils.CreateQueryFilter(
            FOGCursor.MakeFieldsList(
              outletsElement.Fields.OIDFieldName,
              outletIdField.ESRIName
              ),
            string.Format("{0} IS NOT NULL",
              outletIdField.ESRIName)
            );

        FOGCursor outletsCursor
          = FOGCursor.MakeSearchCursor(
            outletsElement.ESRIFeatureLayer,
            statsQueryFilter,
            true,
            (isSelectionStatistics ?
              CursorOptions.SelectedOnly
            : CursorOptions.DEFAULT)
          );

        try
        {
          string outletId;

          foreach (IRow outletRow in outletsCursor.Rows)
          {
            outletId
              = (string)GdbUtils.GetRowValue(
                outletRow,
                outletIdField.ESRIIndex
              );

            if (!manholeChildrenIDs.ContainsKey(outletId))
              manholeChildrenIDs.Add(
                outletId,
                null
                );
          }
        }
        finally
        {
          if (outletsCursor != null)
            outletsCursor.Dispose();
        }

        CommonUtils.ReleaseComObject(
          statsQueryFilter
          );
      }
    }

    /// <summary>
    /// Counts pipes whose structure-type field is null or equal to 1, over all pipes or only
    /// selected ones; a missing or non-feature pipes element gives 0.
    /// </summary>
    protected override int AddPipesCount(bool isSelectionStatistics)
    {
      int pipesCount = 0;
      IFogElement pipesElement
        = Structure[StructureConstants.Pipes.ELEMENT_NAME];

      if (pipesElement != null && pipesElement.IsFeatureLayer)
      {
        IFogField structureTypeField 
          = pipesElement.Fields[HeStructureConstants.Pipes.STRUCTURE_TYPE];

        // The where clause reads "(F IS NULL) OR (F=1)", with F being the field's ESRI name.
        IQueryFilter queryFilter =GdbUtils.CreateQueryFilter(
            FOGCursor.MakeFieldsList(
              pipesElement.Fields.OIDFieldName,
              structureTypeField.ESRIName
              ),
            string.Format("({0} IS NULL) OR ({0}={1})",
              structureTypeField.ESRIName,
              (short)1)
          );

        FOGCursor cursor= FOGCursor.MakeSearchCursor(
          pipesElement.ESRIFeatureLayer,
          queryFilter,
          true,
          (isSelectionStatistics?
            CursorOptions.SelectedOnly
          : CursorOptions.DEFAULT)
          );

        try
        {          
          // Count enumerates the whole cursor to get the number of matching rows.
          pipesCount += cursor.Rows.Count<IRow>();          
        }
        finally
        {
          if (cursor != null)
            cursor.Dispose();
        }

        CommonUtils.ReleaseComObject(
          queryFilter
          );
      }

      return pipesCount;
    }

    /// <summary>
    /// In selection mode, basins and outlets are counted through their manhole associations.
    /// Elements that the factory maps to a structure type other than Pipe are counted through the
    /// pipe layer. Everything else, and every element outside selection mode, uses the base count.
    /// </summary>
    protected override int AddElementCount(IFogElement element, bool isSelectionStatistics)
    {
      if (isSelectionStatistics)
      {
        if (element.InternalName == HeStructureConstants.Basins.ELEMENT_NAME
          || element.InternalName == HeStructureConstants.Outlets.ELEMENT_NAME
          )
          return GetSelectedManholeStructureCount(element);

        // Structure.ObjectGroupFactory must be a HeCoreObjectGroupFactory, otherwise this cast
        // throws InvalidCastException.
        HePipeStructureType pipeType 
          = ((HeCoreObjectGroupFactory)Structure.ObjectGroupFactory)
          .GetStructureTypeForElement(element);

        if (pipeType != HePipeStructureType.Pipe)
          return GetSelectedPipeStructureCount(element, pipeType);
      }

      return base.AddElementCount(element, isSelectionStatistics);
    }

    /// <summary>
    /// Returns the number of areas per mapped element, keyed by the mapping's display value.
    /// Outside selection mode each value is the layer's FeatureCount, or 0 when the element is
    /// missing or not a feature layer. In selection mode each value counts connection-table rows
    /// that link a selected pipe to that area dataset.
    /// </summary>
    protected override IDictionary<string, object> AreasNumberStatistics(bool isSelectionStatistics)
    {
      Dictionary<string, object> areasStatisticsGroup
        = new Dictionary<string,object>();

      IFogElement pipesElement 
        = Structure[StructureConstants.Pipes.ELEMENT_NAME];

      if (!isSelectionStatistics)
      {
        foreach (
          KeyValuePair<string, string> statisticItem 
            in m_areasNumberGroupItemsMapping
            )
        {
          IFogElement element =
            Structure[statisticItem.Key];

          double featureCount = 0;

          if (element != null && element.IsFeatureLayer)
            featureCount = element.FeatureCount;

          areasStatisticsGroup.Add(
            statisticItem.Value,
            featureCount);
        }
      }
      else
      {
        // Maps each area element's DBName, which is the value stored in the connection table's
        // AREA_DATASET_NAME field, to its position in the mapping.
        Dictionary<string, int> areaNameIndexMapping
          = new Dictionary<string, int>();

        Dictionary<string, object> pipesIds
          = new Dictionary<string, object>();

        IFogElement connectionTableElement
          = Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];

        // In selection mode the pipes element is used without a null check, so it must exist.
        IFogField faceIdField
          = pipesElement.Fields.FaceIDField;

        // Only pipes with a face ID are read, because the connection table links areas to pipes
        // through that ID.
        IQueryFilter queryFilter
          = GdbUtils.CreateQueryFilter(
            FOGCursor.MakeFieldsList(
              pipesElement.Fields.OIDFieldName,
              faceIdField.ESRIName
              ),
            string.Format("{0} IS NOT NULL",
              faceIdField.ESRIName
              )
            );

        //Collect all selected pipes IDs
        using (
          FOGCursor pipesCursor 
            = FOGCursor.MakeSearchCursor(
              pipesElement.ESRIFeatureLayer,
              queryFilter,
              true,
              CursorOptions.SelectedOnly
          ))
        {
          foreach (IRow pipeRow in pipesCursor.Rows)
          {
            string pipeId = (string)GdbUtils.GetRowValue(
              pipeRow,
              faceIdField.ESRIIndex
              );

            // A face ID shared by two selected pipes is kept once.
            pipesIds[pipeId] = null;
          }
        }

        CommonUtils.ReleaseComObject(queryFilter);

        // Position counter; it relies on the unchanged mapping being enumerated in the same order
        // here and in the final loop.
        int globalIndex = 0;

        //Prepare map with area's names and indices
        foreach (
          KeyValuePair<string, string> statisticItem
            in m_areasNumberGroupItemsMapping
          )
        {
          // A missing element keeps its index but gets no name, so its count stays 0, as in the
          // non-selection branch.
          IFogElement element =
            Structure[statisticItem.Key];

          if (element != null)
            areaNameIndexMapping.Add(
              element.DBName, globalIndex
              );

          globalIndex++;
        }

        // One slot is reserved for each mapping entry, including missing elements, so that
        // positions line up with the final loop.
        double[] featureCounts = new double[m_areasNumberGroupItemsMapping.Count];

        // The connection table is read in full with no selection option; filtering against the
        // selected pipe IDs happens in memory below.
        using (
          FOGCursor areaCursor
            = FOGCursor.MakeSearchCursor(
              connectionTableElement.ESRITable,
              null,
              true
            ))
        {
          int areaIdIndex
            = connectionTableElement.Fields.FindESRIIndex(
              StructureConstants.ConnectionTable.CATCHMENT_ID
            );

          int pipeIdIndex
            = connectionTableElement.Fields.FindESRIIndex(
              StructureConstants.ConnectionTable.CONNECTION_POINT_ID
            );

          int areaNameIndex
            = connectionTableElement.Fields.FindESRIIndex(
              HeStructureConstants.ConnectionTable.AREA_DATASET_NAME
            );

          foreach (IRow connectionRow in areaCursor.Rows)
          {
            string pipeId
              = (string)GdbUtils.GetRowValue(
                connectionRow,
                pipeIdIndex
              );

            string areaId
              = (string)GdbUtils.GetRowValue(
                connectionRow,
                areaIdIndex
              );

            string areaName
              = (string)GdbUtils.GetRowValue(
                connectionRow,
                areaNameIndex
              );

            //If statistics is specified for the one of the selected 
            //pipes than construct the corresponding statistics.
            if (!string.IsNullOrEmpty(pipeId)
              && pipesIds.ContainsKey(pipeId)
              && (!string.IsNullOrEmpty(areaName))
              && !string.IsNullOrEmpty(areaId)
              && (areaNameIndexMapping.ContainsKey(areaName))
              )
            {
              // For example, with selected face IDs {P1}, the rows (P1, A1, Roofs), (P2, A2,
              // Roofs) and (P1, A3, Unknown) add 1 only to the Roofs slot; each matching row adds
              // one.
              featureCounts[
                areaNameIndexMapping[areaName]
              ]++;
            }
          }
        }

        // Reset so that the counts are emitted in mapping order, paired with each display value.
        globalIndex = 0;

        foreach (
          KeyValuePair<string, string> statisticItem
            in m_areasNumberGroupItemsMapping
          )
        {
          areasStatisticsGroup.Add(
            statisticItem.Value,
            featureCounts[globalIndex++]);
        }
      }

      return areasStatisticsGroup;
    }

    /// <summary>
    /// Counts distinct IDs of selected pipes with the given structure type, then adds each selected
    /// row of the element whose ID is not among those pipe IDs. For example, pipe IDs {S1, S2} and
    /// element rows S2 and S3 give 2 + 1 = 3.
    /// </summary>
    private int GetSelectedPipeStructureCount(
      IFogElement element,
      HePipeStructureType structureType
      )
    {
      int count = 0;
      HashSet<string> pipesIds = new HashSet<string>();

      IFogElement pipesElement
        = Structure[StructureConstants.Pipes.ELEMENT_NAME];

      IFogField pipeIdField
        = pipesElement.Fields.IDField;

      IFogField structureTypeField
        = pipesElement.Fields[HeStructureConstants.Pipes.STRUCTURE_TYPE];

      // The {2:d} format writes the enum's numeric value, so the structure-type field is compared
      // with an integer.
      IQueryFilter statsQueryFilter
        = GdbUtils.CreateQueryFilter(
          FOGCursor.MakeFieldsList(
            pipesElement,
            true, false,
            pipeIdField.InternalName
            ),
          string.Format("({0} IS NOT NULL) AND ({1}={2:d})",
            pipeIdField.ESRIName,
            structureTypeField.ESRIName,
            structureType)
          );

      IFogField elementIdField
        = element.Fields.IDField;

      using (
        FOGCursor pipesCursor
          = FOGCursor.MakeSearchCursor(
            pipesElement.ESRIFeatureLayer,
            statsQueryFilter,
            true,
            CursorOptions.SelectedOnly
            )
        )
      {
        string pipeId;

        foreach (IRow pipeRow in pipesCursor.Rows)
        {
          pipeId
            = (string)GdbUtils.GetRowValue(
              pipeRow,
              pipeIdField.ESRIIndex
              );

          // HashSet.Add ignores repeats, so pipesIds.Count below is the number of distinct IDs.
          pipesIds.Add(pipeId);
        }
      }

      CommonUtils.ReleaseComObject(
        statsQueryFilter
        );

      count = pipesIds.Count;

      string structureID;

      IQueryFilter elementQueryFilter  = 
        GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(
          element,
          true, false,
          element.Fields.IDFieldName
          ),  
          string.Format("{0} IS NOT NULL",
            elementIdField.ESRIName)                    
        );

      using (
        FOGCursor cursor
          = FOGCursor.MakeSearchCursor(
            element.ESRIFeatureLayer,
            elementQueryFilter,
            true,
            CursorOptions.SelectedOnly
            )
        )
      {        
        foreach (IRow row in cursor.Rows)
        {
          structureID
            = (string)GdbUtils.GetRowValue(
              row,
              elementIdField.ESRIIndex
              );

          // Element rows that share an ID with a counted pipe are skipped, so no ID is counted
          // twice across the two layers.
          if (!pipesIds.Contains(structureID))
            count++;
        }
      }

      CommonUtils.ReleaseComObject(
        elementQueryFilter
        );

      return count;
    }

    /// <summary>
    /// Builds object names from the selected manholes, asks the manhole group which names of this
    /// element type are associated with them, and starts from that count. Each selected row of the
    /// element whose ID is not among those associated names then adds one.
    /// </summary>
    private int GetSelectedManholeStructureCount(
      IFogElement element
      )
    {
      IFogElement manholesElement
        = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            

      IFOGGroupObjectNamesList names = new FogGroupObjectNamesList();

      int manholeIdIndex;

      using (
        FOGCursor manholeCursor
          = FOGCursor.MakeSearchCursor(
            manholesElement.ESRIFeatureLayer,
            null,
            true,
            CursorOptions.SelectedOnly
            )
        )
      {
        manholeIdIndex
          = manholesElement.Fields.IDField.ESRIIndex;

        string manholeId;

        foreach (IRow manholeRow in manholeCursor.Rows)
        {
          manholeId
            = (string)GdbUtils.GetRowValue(
              manholeRow,
              manholeIdIndex
              );

          // Each name combines the manhole ID with the row's OID.
          names.Add(
            manholesElement.FogObjectGroup.CreateObjectName(
              manholeId,
              manholeRow.OID
            ));
        }
      }

      IFOGGroupObjectNamesList associatedNames
        = manholesElement.FogObjectGroup.GetAssociatedNames(
          names,
          element.InternalName
          );
      
      int count
        = associatedNames.Count;

      using (
        FOGCursor cursor
          = FOGCursor.MakeSearchCursor(
            element.ESRIFeatureLayer,
            null,
            true,
            CursorOptions.SelectedOnly
            )
        )
      {
        int manholeIDIndex
          = element.Fields.IDField.ESRIIndex;

        object manholeValue;
        string manholeId;

        foreach (IRow row in cursor.Rows)
        {
          manholeValue
            = GdbUtils.GetRowValue(
              row,
              manholeIDIndex
              );

          // The as cast yields null instead of throwing when the value is not a string.
          manholeId
            = manholeValue as string;

          if (associatedNames.Get(manholeId)
            == null)
            count++;
        }
      }

      return count;
    }

      /// <summary>
      /// Scans manholes (all, or only selected ones) for the lowest and highest non-null TOP_LEVEL
      /// and adds them as a two-element array rounded to NetworkPrecision, with the NA text for a
      /// missing side. For example, 12.346, 10.1 and null with precision 2 give [10.1, 12.35]; if
      /// no row has a value, both entries are NA.
      /// </summary>
      protected void AddManholeTopLevels(IDictionary<string, object> hydraulicInformationStatisticsGroup, bool isSelectionStatistics)
      {
          double? minTopLevel = null;
          double? maxTopLevel = null;

          IFogElement manholesElement
              = Structure[StructureConstants.Manholes.ELEMENT_NAME];

          using (
            FOGCursor cursor
              = FOGCursor.MakeSearchCursor(
                manholesElement.ESRIFeatureLayer,
                null,
                true,
                isSelectionStatistics ? CursorOptions.SelectedOnly : CursorOptions.DEFAULT
                ))
          {
              int topLevelIndex = manholesElement.Fields.FindESRIIndex(StructureConstants.Manholes.TOP_LEVEL);
              foreach (IFeature row in cursor.Features)
              {
                  // Unboxing to double? yields null for a null value; the field value must be a
                  // boxed double or null for this cast to succeed.
                  double? value = (double?)GdbUtils.GetRowValue(row, topLevelIndex);
                  if (value.HasValue)
                  {
                      // The first non-null value seeds both bounds, and later values only widen
                      // them.
                      minTopLevel = minTopLevel == null ? value.Value : Math.Min(value.Value, minTopLevel.Value);
                      maxTopLevel = maxTopLevel == null ? value.Value : Math.Max(value.Value, maxTopLevel.Value);
                  }
              }
          }

          int precision = this.NetworkPrecision;
          hydraulicInformationStatisticsGroup.Add(
            Resources.MANHOLE_TOP_LEVELS,
            new object[] 
              { 
                minTopLevel.HasValue ? (object)Math.Round(minTopLevel.Value,precision) : Common.Properties.Resources.NA,
                maxTopLevel.HasValue ? (object)Math.Round(maxTopLevel.Value,precision) : Common.Properties.Resources.NA 
              }
            );
      }

    #endregion

    #endregion

    #endregion
  }
}
