/*
 * Allocates consumers to demand nodes and writes the results as rows in the demand node table
 * feature class. AllocateDemandNodes runs a fixed sequence of steps. It builds spatial indices
 * over connection points and eligible pipes, then snaps each consumer class with its own
 * EpanetSingleConsumerClassAssigner, which shares two collections with this class. It then deletes
 * table rows marked Delete, collects node geometry and zone ids from manholes, reads zone
 * coefficients from catchments, updates rows marked Update and inserts the rest. Each handled
 * entry is removed from the consumer collection, so what remains is always the work still pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Common.Utilities;
using FOG.Interfaces;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.FOG4Epanet.Catchment.Allocation
{
  /// <summary>
  /// Per-run state lives in private fields that AllocateDemandNodes re-creates at its start, so an
  /// instance can run again, but two runs must not overlap.
  /// </summary>
  internal sealed class EpanetConsumerAssigner
  {
    /// <summary>
    /// Must be set before AllocateDemandNodes; it is indexed by element name to reach connection
    /// points, the demand node table, manholes, pipes, catchments and each consumer element.
    /// </summary>
    public IFogStructure Structure { get; set; }
    /// <summary>
    /// Optional; AllocateDemandNodes replaces null with a DummyProgressBar.
    /// </summary>
    public IFogProgressBar ProgressBar { get; set; }

    public void AllocateDemandNodes(AllocateDemandNodesToConsumersParameters parameters)
    {
      // Fails before any data is touched when global settings are on with a method other than
      // SnapToNode or SnapToPipeThenToNode.
      if (parameters.UseGlobalSettings && parameters.IsGlobalAllocationMethodForManualAssignment)
      {
        throw new ArgumentException("Can't allocate using global method for manual assignment only");
      }

      if (ProgressBar == null)
      {
        ProgressBar = new DummyProgressBar();
      }

      // Fresh collections each run, so entries from a previous call can't leak into this one.
      m_consumerForDemandNodeTable = new AllocatedConsumerDataCollection();
      m_demandNodeForDemandNodeTable = new AllocatingDemandNodeDataCollection();

      //gather the structure stuff...
      m_demandNodeElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
      m_demandNodeTableElement = Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME];
      m_manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
      m_pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

      //Snap samples' and users' sample points to nearest node or to nearest pipe
      //and then to node as determined by settings
      ProgressBar.PrepareWeightedTaskSharing(new int[] { 1, 20, 1, 1, 1, 1, 1 });
      // Seven weights match the seven CreateShareCoverer blocks in order, so snapping gets 20 of
      // the 27 shares and each other step gets 1.
      using (ProgressBar.CreateShareCoverer())
      {
        BuildPipeAndDemandNodeIndices();
      }
      using (IFogProgressBar coveringPieceProgressBar = ProgressBar.CreateShareCoverer())
      {
        SnapConsumers(parameters, coveringPieceProgressBar);
      }
      // Remove userdemands from shape-table which no longer has a (point) location.
      IQueryFilter nodeTableQueryFilter;
      // The filter returned here is kept and reused by UpdateDemandTableRows, which also releases
      // it.
      using (ProgressBar.CreateShareCoverer())
      {
        nodeTableQueryFilter = RemoveRowsFromDemandNodeTable();
      }

      //If there are no more user demands to connect, there is nothing more to do...
      if (m_consumerForDemandNodeTable.IsEmpty)
      {
        // CoverRest completes the bar for the shares of the skipped steps.
        ProgressBar.CoverRest();
        return;
      }

      //Get data that connects (point) locations in demand_nodes to the (polygon) 
      //locations in manholes
      using (ProgressBar.CreateShareCoverer())
      {
        // Must run before any row values are set, since SetDemandNodeTableRowValues reads node
        // geometry and zone id from the collection filled here.
        CollectDemandNodeData();
      }
      using (ProgressBar.CreateShareCoverer())
      {
        m_demandZoneCoefficients = CollectDemandZoneCoefficients();
      }
      //Update DemandTable-entities, i.e.  update or delete in order to fill up what should
      //contain the rest of the user demand that is already on the table.
      using (ProgressBar.CreateShareCoverer())
      {
        // Overwrites rows that already exist and turns every Update entry with no matching row
        // into an Insert entry.
        UpdateDemandTableRows(nodeTableQueryFilter);
        CommonUtils.ReleaseComObject(nodeTableQueryFilter);
      }

      //Insert the remaining new user demands into the DemandTable
      //(no need to "prune" it in advance, i.e. no update of entities.)
      if (m_consumerForDemandNodeTable.IsEmpty)
      {
        // Empty here means every remaining entry was written by the update step.
        ProgressBar.CoverRest();
        return;
      }
      using (ProgressBar.CreateShareCoverer())
      {
        InsertRowsToDemandNodeTable();
        m_demandNodeTableElement.Refresh();
      }
    }

    /// <summary>
    /// Selects rows whose DEMAND_TYPE is one of the consumer type names and whose CONSUMER_ID is
    /// not null, then deletes each row whose (type, id) entry is marked Delete. It does not release
    /// the filter and returns it to the caller for the update pass.
    /// </summary>
    private IQueryFilter RemoveRowsFromDemandNodeTable()
    {
      IFogField demandTypeField = m_demandNodeTableElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE];
      string commaSeparatedTypes = FOGCursor.CreateCommaSeparatedList(
        CONSUMER_ELEMENT_AND_TYPE_NAMES.Select(pair => pair.Value), true);
      string deleteSqlFilterEntitiesWithConsumer = string.Format(
        "{0} IN ({1})", demandTypeField.ESRIName, commaSeparatedTypes);

      IFogField consumerIDField = m_demandNodeTableElement.Fields[EpanetStructureConstants.DemandNodeTable.CONSUMER_ID];
      string sqlFilter = string.Format("({0}) AND ({1} IS NOT NULL)",
        deleteSqlFilterEntitiesWithConsumer, consumerIDField.ESRIName);
      IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(m_demandNodeTableElement, true, false,
          EpanetStructureConstants.DemandNodeTable.CONSUMER_ID,
          EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE),
        sqlFilter);
      // Rows with no entry, or whose entry has another action, are left in place.
      using (FOGCursor deleteRowCursor = FOGCursor.MakeUpdateCursor(m_demandNodeTableElement.ESRIFeatureClass, queryFilter))
      {
        //Loop through all existing user demands in the demand_table fc
        foreach (IFeature featureToDelete in deleteRowCursor.Features)
        {
          string id = m_demandNodeTableElement.GetRowValue<string>(featureToDelete, EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
          string type = m_demandNodeTableElement.GetRowValue<string>(featureToDelete, EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
          AllocatingConsumerData data = m_consumerForDemandNodeTable.GetItem(type, id);
          if (data != null && data.Action == AllocatingConsumerData.ActionType.Delete)
          {
            deleteRowCursor.DeleteCurrent();
            // Removing the entry keeps the insert step from seeing it again.
            m_consumerForDemandNodeTable.Remove(data);
          }
        }
      }
      return queryFilter;
    }

    /// <summary>
    /// Scans manholes with a non-null ID, using the manhole ID as the demand node id. For each id
    /// already in m_demandNodeForDemandNodeTable, it stores the shape projected into the demand
    /// node table's spatial reference and the manhole's catchment id. Manholes that no snapped
    /// consumer refers to are ignored.
    /// </summary>
    private void CollectDemandNodeData()
    {
      IFogField demandNodeIDField = m_manholeElement.Fields.IDField;
      IFogField manholeCatchmentIDField = m_manholeElement.Fields[EpanetStructureConstants.Manholes.CATCHMENT_ID];
      IQueryFilter demandNodeFilter = GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(
        m_manholeElement.Fields.OIDFieldName, demandNodeIDField.ESRIName,
        m_manholeElement.Fields.ShapeFieldName, manholeCatchmentIDField.ESRIName),
        string.Format("{0} IS NOT NULL", demandNodeIDField.ESRIName));
      using (FOGCursor cursor = FOGCursor.MakeSearchCursor(m_manholeElement.ESRIFeatureClass, demandNodeFilter, true))
      {
        AllocatingDemandNodeData demandNodeData;
        foreach (IFeature feat in cursor.Features)
        {
          string id = (string)GdbUtils.GetRowValue(feat, demandNodeIDField.ESRIIndex);
          // Only nodes that snapping put into the collection have an entry; the null check skips
          // the rest.
          demandNodeData = m_demandNodeForDemandNodeTable[id];
          if (demandNodeData != null)
          {
            // Projecting here means SetDemandNodeTableRowValues only has to project the consumer
            // end of the connection line.
            demandNodeData.Geometry = GeometryUtils.Project(
              feat.ShapeCopy, m_demandNodeTableElement.ESRISpatialReference);
            demandNodeData.ContainingDemandZoneID = m_manholeElement.GetRowValue<string>(feat,
              EpanetStructureConstants.Manholes.CATCHMENT_ID);
          }
        }
      }

      CommonUtils.ReleaseComObject(demandNodeFilter);
    }

    /// <summary>
    /// Rewrites, in place, each row matched by the delete filter whose entry is marked Update, and
    /// removes that entry. Any Update entries left afterwards had no row in the table and are
    /// switched to Insert for InsertRowsToDemandNodeTable.
    /// </summary>
    private void UpdateDemandTableRows(IQueryFilter demandNodeTableQueryFilter)
    {
      IFogField demandNodeTableDemandCoeffField = m_demandNodeTableElement.Fields[
        EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF];
      // The delete step limited the field list; writing the row values needs all fields.
      demandNodeTableQueryFilter.SubFields = "*";
      using (FOGCursor updateCursor = FOGCursor.MakeUpdateCursor(
        m_demandNodeTableElement.ESRIFeatureClass, demandNodeTableQueryFilter))
      {
        //Loop through all existing user demands in the demand_table fc
        string id;
        string demandType;
        AllocatingConsumerData tupleData;
        foreach (IFeature featureToUpdate in updateCursor.Features)
        {
          id = m_demandNodeTableElement.GetRowValue<string>(featureToUpdate,
            EpanetStructureConstants.DemandNodeTable.CONSUMER_ID);
          demandType = m_demandNodeTableElement.GetRowValue<string>(featureToUpdate,
            EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE);
          tupleData = m_consumerForDemandNodeTable.GetItem(demandType, id);
          if (tupleData != null && tupleData.Action == AllocatingConsumerData.ActionType.Update)
          {
            SetDemandNodeTableRowValues((IFeatureBuffer)featureToUpdate, tupleData,
              demandNodeTableDemandCoeffField);
            m_consumerForDemandNodeTable.Remove(tupleData);
            // Called only after the values are set, so the stored row gets the new values.
            updateCursor.UpdateCurrent();
          }
        }
      }

      // Update entries still here had no existing row, so they become new rows instead.
      foreach (var tupleData in m_consumerForDemandNodeTable)
      {
        if (tupleData.Action == AllocatingConsumerData.ActionType.Update)
        {
          tupleData.Action = AllocatingConsumerData.ActionType.Insert;
        }
      }
    }

    /// <summary>
    /// Inserts one row for each remaining Insert entry that has a demand node id. A single feature
    /// buffer is reused, and the fields SetDemandNodeTableRowValues writes are overwritten for each
    /// row.
    /// </summary>
    private void InsertRowsToDemandNodeTable()
    {
      using (FOGCursor cursor = FOGCursor.MakeInsertCursor(m_demandNodeTableElement.ESRIFeatureClass, 1000))
      {
        IFogField demandCoeffField = m_demandNodeTableElement.Fields[EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF];
        IFeatureBuffer featureBuffer = GdbUtils.CreateFeatureBuffer(m_demandNodeTableElement.ESRIFeatureClass);
        foreach (var consumerData in m_consumerForDemandNodeTable)
        {
          // A Delete entry that is still here had no matching row, so there is nothing to write
          // for it.
          if (consumerData.Action == AllocatingConsumerData.ActionType.Delete ||
            consumerData.Action == AllocatingConsumerData.ActionType.Update)
          {
            continue;
          }
          string demandNodeId = consumerData.DemandNodeID;
          // Consumers left without a demand node get no row.
          if (!string.IsNullOrEmpty(demandNodeId))
          {
            SetDemandNodeTableRowValues(featureBuffer, consumerData, demandCoeffField);
            cursor.InsertFeature(featureBuffer);
          }
        }
        CommonUtils.ReleaseComObject(featureBuffer);
      }
    }

    /// <summary>
    /// Writes the key fields, sets TRANSFER_DEMAND to false, and fills in the zone, the coefficient
    /// and a two-point connection line. If the node has no collected data, the zone is "MainD". The
    /// coefficient is looked up by zone id and falls back to the field default when the zone is
    /// null or missing. Example: a node in manhole catchment C7, which has coefficient 1.2, gets
    /// zone C7 and coefficient 1.2. A node whose manhole catchment is null gets a null zone and the
    /// default coefficient.
    /// </summary>
    private void SetDemandNodeTableRowValues(IFeatureBuffer featureBuffer,
      AllocatingConsumerData consumerData, IFogField demandCoeffField)
    {
      //Populate the added row...
      string consumerId = consumerData.ConsumerID;
      string demandNodeId = consumerData.DemandNodeID;
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.DEMAND_NODE_ID, demandNodeId);
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.PATTERN_ID, consumerData.PatternID);
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.TRANSFER_DEMAND, false);
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.CONSUMER_ID, consumerId);
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.DEMAND_TYPE, consumerData.TypeID);
      IGeometry nodeGeometry = null;
      string demandZoneId = MAIN_D_CATCHMENT_ID;
      AllocatingDemandNodeData demandNodeData = m_demandNodeForDemandNodeTable[demandNodeId];
      if (demandNodeData != null)
      {
        demandZoneId = demandNodeData.ContainingDemandZoneID;
        nodeGeometry = demandNodeData.Geometry;
      }
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.DEMAND_ZONE_ID, demandZoneId);
      double? demandCoeffNullable;
      // The null check is needed because Dictionary.TryGetValue throws on a null key. A zone found
      // with a null coefficient keeps null and does not fall back to the default.
      if (demandZoneId == null ||
        !m_demandZoneCoefficients.TryGetValue(demandZoneId, out demandCoeffNullable))
      {
        demandCoeffNullable = (double?)demandCoeffField.DefaultValue;
      }
      m_demandNodeTableElement.SetRowValue(featureBuffer,
        EpanetStructureConstants.DemandNodeTable.DEMAND_COEFF, demandCoeffNullable);

      //Make the connection line of the feature buffer...
      List<IPoint> pointListForSampleConnectionPolylineFeature = new List<IPoint>();
      //Make sample connection polyline from pair
      if (nodeGeometry != null && consumerData.Geometry != null)
      {
        //use actual consumer geometry for one end of the line, use (demand) node geometry for
        //the other end of the line
        pointListForSampleConnectionPolylineFeature.Add(
          GeometryUtils.Project(consumerData.Geometry,
          m_demandNodeTableElement.ESRISpatialReference) as IPoint);
        // The node geometry was already projected in CollectDemandNodeData.
        pointListForSampleConnectionPolylineFeature.Add(
          nodeGeometry as IPoint);
      }
      // If either end is missing, the list is empty and the polyline is built from no points.
      featureBuffer.Shape = GeometryUtils.CreatePolyline(pointListForSampleConnectionPolylineFeature);
      pointListForSampleConnectionPolylineFeature.Clear();
    }

    /// <summary>
    /// Global settings are null unless UseGlobalSettings is set. Each consumer class gets its own
    /// assigner and progress share, but all classes use the same index queries and collections. The
    /// indices are disposed once every class is done.
    /// </summary>
    private void SnapConsumers(AllocateDemandNodesToConsumersParameters parameters, IFogProgressBar progressBar)
    {
      DirectAllocationParameters directAllocationParameters =
        parameters.CreateGlobalAllocationSettingsIfActual();

      progressBar.PrepareSimpleTaskSharing(CONSUMER_ELEMENT_AND_TYPE_NAMES.Length);
      foreach (var pair in CONSUMER_ELEMENT_AND_TYPE_NAMES)
      {
        using (var shareCoveringProgressBar = progressBar.CreateShareCoverer())
        {
          EpanetSingleConsumerClassAssigner assigner = new EpanetSingleConsumerClassAssigner()
          {
            ConsumerElement = Structure[pair.Key],
            ConsumerTypeName = pair.Value,
            UseSelectedCustomersOnly = parameters.SelectedConsumersOnly,
            DemandNodeElement = m_demandNodeElement,
            PipeElement = m_pipeElement,
            DemandNodeIndexQuery = m_demandNodeIndexQuery,
            PipeIndexQuery = m_pipeIndexQuery,
            DistanceSpatialReference = Structure.CalculationSpatialReference,
            GlobalSettings = directAllocationParameters,
            ConsumerForDemandNodeTable = m_consumerForDemandNodeTable,
            DemandNodeForDemandNodeTable = m_demandNodeForDemandNodeTable,
            ProgressBar = shareCoveringProgressBar
          };
          // Fills m_consumerForDemandNodeTable and m_demandNodeForDemandNodeTable, which the later
          // steps read.
          assigner.SnapConsumers();
        }
      }

      // The null checks cover indices that BuildPipeAndDemandNodeIndices did not build.
      if (m_demandNodeIndexQuery != null)
      {
        m_demandNodeIndexQuery.Dispose();
      }
      if (m_pipeIndexQuery != null)
      {
        m_pipeIndexQuery.Dispose();
      }
    }

    /// <summary>
    /// The node index covers connection points with a non-null connection point id. The pipe index
    /// covers pipes with DEMAND_ALLOWED non-null and non-zero and TYPE null or 1. For example, a
    /// pipe with DEMAND_ALLOWED=1 and TYPE=2 is left out.
    /// </summary>
    private void BuildPipeAndDemandNodeIndices()
    {
      // Cleared first, so that if an index is not built its field reads null rather than an index
      // from an earlier run.
      m_demandNodeIndexQuery = null;
      m_pipeIndexQuery = null;
      try
      {
        IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0} IS NOT NULL)",
          m_demandNodeElement.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID)));
        m_demandNodeIndexQuery = FogSpatialIndexQuery.CreateForEntireClass(m_demandNodeElement.ESRIFeatureClass, filter, null);
        CommonUtils.ReleaseComObject(filter);

        //Only pipes that allow demand (demand_allowed set and not 0) and whose type is
        //empty or 1 (undefined) are used for snapping.
        filter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("({0} IS NOT NULL) AND ({0}<>0) AND ({1} IS NULL OR {1}=1)",
          m_pipeElement.Fields.FindESRIName(EpanetStructureConstants.Pipes.DEMAND_ALLOWED),
          m_pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TYPE)));
        m_pipeIndexQuery = FogSpatialIndexQuery.CreateForEntireClass(m_pipeElement.ESRIFeatureClass, filter, null);
        CommonUtils.ReleaseComObject(filter);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Maps each catchment face id to its nullable DEMAND_ZONE_COEFF. Catchments without a face id
    /// are skipped, and a repeated id keeps the value of the last row read.
    /// </summary>
    private Dictionary<string, double?> CollectDemandZoneCoefficients()
    {
      Dictionary<string, double?> result = new Dictionary<string, double?>();

      IFogElement catchmentElement = Structure[StructureConstants.Catchments.ELEMENT_NAME];
      IFeatureClass catchmentClass = catchmentElement.ESRIFeatureClass;
      IFogField facilityIdField = catchmentElement.Fields.FaceIDField;
      IQueryFilter catchmentQueryFilter = GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(
        catchmentElement,
        true, //all fields from oid to shape
        false, //do not use wildcard field names
        EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF,
        facilityIdField.InternalName),
        facilityIdField.ESRIName + " IS NOT NULL");
      using (FOGCursor search = FOGCursor.MakeSearchCursor(
        catchmentClass, catchmentQueryFilter, true))
      {
        foreach (IRow row in search.Rows)
        {
          string id = (string)GdbUtils.GetRowValue(row, facilityIdField.ESRIIndex);
          result[id] = catchmentElement.GetNullableRowValue<double>(row,
            EpanetStructureConstants.Catchments.DEMAND_ZONE_COEFF);
        }
      }

      CommonUtils.ReleaseComObject(catchmentQueryFilter);

      return result;
    }

    /// <summary>
    /// Zone id used for consumers whose demand node has no collected data.
    /// </summary>
    private const string MAIN_D_CATCHMENT_ID = "MainD";
    private AllocatedConsumerDataCollection m_consumerForDemandNodeTable;
    private AllocatingDemandNodeDataCollection m_demandNodeForDemandNodeTable;
    private IFogElement m_demandNodeElement;
    private IFogElement m_demandNodeTableElement;
    private IFogElement m_manholeElement;
    private IFogElement m_pipeElement;

    private FogSpatialIndexQuery m_demandNodeIndexQuery;
    private FogSpatialIndexQuery m_pipeIndexQuery;
    private Dictionary<string, double?> m_demandZoneCoefficients;
    /// <summary>
    /// Pairs of (consumer element name, demand type name). The element names index Structure, and
    /// the type names go into DEMAND_TYPE and the delete filter.
    /// </summary>
    private static readonly KeyValuePair<string, string>[] CONSUMER_ELEMENT_AND_TYPE_NAMES
      = EpanetConsumerTypesDescription.CONSUMER_ELEMENT_AND_TYPE_NAMES;
  }
}
