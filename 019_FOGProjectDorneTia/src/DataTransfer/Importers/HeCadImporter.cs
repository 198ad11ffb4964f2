/*
 * Imports polygon features from a CAD drawing into project feature classes, using a temporary
 * staging geodatabase built from the drawing. Import first caches pipe information, then takes one
 * of two paths. The plain CAD path copies each mapped CAD layer into its target element. The GIPS
 * path joins CAD features to a pipe connection table and lets subclass-supplied target datasets
 * decide, per pipe, whether to insert a catchment. Catchments that were replaced are deleted
 * afterwards, and the updated connection rows are written back. FinalizeImport disposes the
 * staging geodatabase.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Properties;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.DataTransfer.Importers
{
  /// <summary>
  /// Subclasses supply the target catchment datasets, the rule for picking one per pipe, and the
  /// per-catchment custom action.
  /// </summary>
  public abstract class HeCadImporter : HeSmartImporter
  {
    /// <summary>
    /// Column in the GIPS connection table that holds the pipe ID; joined rows where it is null are
    /// filtered out.
    /// </summary>
    private const string GIPS_PIPE_ID_FIELD= "Haltung";
    /// <summary>
    /// Given a pipe's existing connections to one catchment element and the IDs already stored
    /// there, decides whether that pipe's external catchment is imported.
    /// </summary>
    protected delegate bool CatchmentsPredicate(IFogConnectionTableRowCollection connections, HashSet<string> catchmentIds);

    /// <summary>
    /// Per-target state for the GIPS import. The caller sets the properties, then calls Initialize,
    /// then TryInsertCatchment for each row, and calls DeleteCatchments after the insert cursors
    /// are closed.
    /// </summary>
    protected abstract class TargetCatchmentDataset : IDisposable
    {
      /// <summary>
      /// IDs of existing catchments displaced by inserted ones; TryInsertCatchment fills it and
      /// DeleteCatchments consumes it. It is null until Initialize runs.
      /// </summary>
      protected List<string> m_catchmentsToDelete;
      /// <summary>
      /// Built lazily on first read of CatchmentIds and dropped by Dispose, so a later read queries
      /// the table again.
      /// </summary>
      private HashSet<string> m_catchmentIds;

      public IFogElement CatchmentElement { get; set; }
      public IList<string> FreeCatchmentIds { get; set; }
      public IFogImportOptions ImportOptions { get; set; }
      public HeConnectionTableRowCollection Connections { get; set; }
      public ISpatialReference CalculationSpatialReference { get; set; }
      public HeConnectionPointsDataset ConnectionPointDataset { get; set; }
      public HeCadImporter.CatchmentsPredicate GipsImportPredicate { get; set; }

      /// <summary>
      /// A fresh list is created here, so calling Initialize again discards any pending deletions.
      /// </summary>
      public void Initialize()
      {
        m_catchmentsToDelete= new List<string>();
      }

      /// <summary>
      /// Returns the filled buffer for the caller to insert, or null when the row must be skipped.
      /// </summary>
      public abstract IFeatureBuffer TryInsertCatchment(IFeatureBuffer catchmentBuffer, ImportPipeInfo pipe, IFeature externalFeature);

      protected HashSet<string> CatchmentIds
      {
        get
        {
          if (m_catchmentIds == null)
            CacheCatchments();
          return m_catchmentIds;
        }
      }

      /// <summary>
      /// Loads every face ID that is neither null nor empty. The length function name comes from
      /// the workspace, so the SQL matches its dialect; a row whose ID is '' has length 0 and is
      /// left out.
      /// </summary>
      private void CacheCatchments()
      {
        m_catchmentIds = new HashSet<string>();
        IFogElement catchmentElement= CatchmentElement;
        string lengthFunctionName= ((ISQLSyntax)catchmentElement.Workspace).GetFunctionName(esriSQLFunctionName.esriSQL_CHARLENGTH);
        IFogField featureIDField= catchmentElement.Fields.FaceIDField;
        IQueryFilter queryFilter= GdbUtils.CreateQueryFilter(featureIDField.ESRIName, string.Format(
          "({0} IS NOT NULL) AND ({1}({0})>0)", featureIDField.ESRIName, lengthFunctionName));
        using (FOGCursor cursor= FOGCursor.MakeSearchCursor(catchmentElement.ESRITable, queryFilter, true))
        {
          foreach (IRow feature in cursor.Rows)
            m_catchmentIds.Add((string)GdbUtils.GetRowValue(feature, featureIDField.ESRIIndex));
          CommonUtils.ReleaseComObject(queryFilter);
        }
      }

      /// <summary>
      /// Spatial reference priority: a reference set in the import options overrides the shape's
      /// own; otherwise a missing or unknown reference becomes the calculation reference; a known
      /// reference is kept. The shape is then projected to the target, clipped to its domain and
      /// given the required dimension.
      /// </summary>
      protected IGeometry PrepareShape(IFogElement fogElement, IGeometry shape)
      {
        if (ImportOptions.OriginalSpatialReference != null)
          shape.SpatialReference= ImportOptions.OriginalSpatialReference;
        else if (shape.SpatialReference == null || shape.SpatialReference is IUnknownCoordinateSystem)
          shape.SpatialReference= CalculationSpatialReference;
        GeometryUtils.Project(shape, fogElement.ESRISpatialReference);
        ITopologicalOperator2 topologicalOperator= shape as ITopologicalOperator2;
        if (topologicalOperator != null)
          topologicalOperator.ClipToDomain();
        TableFieldAssociations.ConvertGeometryDimensionIfRequired(shape, ImportOptions);
        IArea areaGeometry= shape as IArea;
        if (areaGeometry != null)
        {
          // A negative area means the rings run in reverse order; reversing the orientation flips
          // the sign, so the stored polygon has positive area.
          if (areaGeometry.Area < 0)
          {
            IPolygon polygon= (IPolygon)shape;
            polygon.ReverseOrientation();
          }
        }
        return shape;
      }

      /// <summary>
      /// The early return also avoids building an IN list with no values.
      /// </summary>
      public void DeleteCatchments()
      {
        if (m_catchmentsToDelete.Count == 0)
          return;
        IQueryFilter queryFilter= GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.IdFieldInList(
          CatchmentElement.Fields.FaceIDField.ESRIName, m_catchmentsToDelete));
        GdbUtils.ClearTable(CatchmentElement.ESRITable, queryFilter);
        CommonUtils.ReleaseComObject(queryFilter);
      }

      /// <summary>
      /// Only the ID cache is dropped; the pending deletion list is kept.
      /// </summary>
      public void Dispose()
      {
        m_catchmentIds= null;
      }
    }

    /// <summary>
    /// Inserts a surface catchment for a pipe and replaces the catchments that pipe was connected
    /// to.
    /// </summary>
    protected abstract class TargetSurfaceCatchmentDataset : TargetCatchmentDataset
    {
      /// <summary>
      /// Field index of the pervious area in the joined feature class; it must be set before
      /// TryInsertCatchment reads it.
      /// </summary>
      public int PerviousAreaFieldIndex { get; set; }

      /// <summary>
      /// Finds the pipe's connections to this element and asks the predicate. If the predicate
      /// accepts, each connected catchment is queued for deletion and its connection is unassigned,
      /// a connection point is created, and the buffer receives the next free ID, the prepared
      /// shape and the subclass values. The new link is then added to Connections.
      /// </summary>
      public override IFeatureBuffer TryInsertCatchment(IFeatureBuffer catchmentBuffer, ImportPipeInfo pipe,
        IFeature externalFeature)
      {
        IGeometry shape= externalFeature.ShapeCopy;
        IFogConnectionTableRowCollection outgoingConnections= Connections.FindItemsByDatasetName(CatchmentElement.DBName).FindItemsByConnectionPointID(pipe.ID);
        if (!GipsImportPredicate(outgoingConnections, CatchmentIds))
          return null;
        // Read before any connection state changes; the value is passed on to SetCatchmentValues.
        double perviousArea= FogValuesConverter.ToDouble(GdbUtils.GetRowValue(externalFeature, PerviousAreaFieldIndex));
        foreach (IFogConnectionTableRow connection in outgoingConnections)
        {
          m_catchmentsToDelete.Add(connection.CatchmentID);
          connection.SetChanged();
          connection.Assigned= false;
        }
        ConnectionPointDataset.CreateConnectionPoint(pipe);
        // IDs are taken from the front. InitImportFromGIPS requests one ID per joined row, and
        // each row inserts at most once per dataset.
        string freeId= FreeCatchmentIds[0];
        FreeCatchmentIds.RemoveAt(0);
        catchmentBuffer.Shape= PrepareShape(CatchmentElement, shape);
        GdbUtils.SetRowValue(catchmentBuffer, CatchmentElement.Fields.FaceIDField.ESRIIndex, freeId);
        SetCatchmentValues(catchmentBuffer, pipe, CatchmentElement, perviousArea);
        // Records the new pipe-to-catchment link in the shared collection, which ImportCatchments
        // writes back after the loop.
        Connections.Add(new HeConnectionVisualizationRow(-1,pipe.ID, CatchmentElement.DBName, freeId, false, true));
        return catchmentBuffer;
      }

      protected abstract void SetCatchmentValues(IFeatureBuffer catchmentBuffer, ImportPipeInfo pipe, IFogElement catchmentElement, double perviousArea);
    }

    protected abstract void CatchmentCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer);
    /// <summary>
    /// Order matters: the index from GetTargetCatchmentDatasetIndexForExternalArea selects both
    /// this array and the parallel buffers and cursors; element 0's layer name labels the progress.
    /// </summary>
    protected abstract TargetCatchmentDataset[] InitializeCatchmentDatasets();
    protected abstract int GetTargetCatchmentDatasetIndexForExternalArea(ImportPipeInfo pipe);

    /// <summary>
    /// Links CAD features to connection table rows in JoinTables.
    /// </summary>
    public const string GIPS_CATCHMENT_HANDLE_FIELD= "Handle";
    private const string GIPS_PERVIOUS_AREA_FIELD= "DurchlaessigeFlaeche";

    protected CatchmentsPredicate m_gipsImportPredicate;
    /// <summary>
    /// Set by CreateExternalCatchmentsFeatureClass before InitializeCatchmentDatasets runs; it is
    /// -1 if the joined class lacks the field.
    /// </summary>
    protected int m_perviousAreaFieldIndex;
    /// <summary>
    /// Replaced by each CreateTemporaryCadGeodatabase call and disposed in FinalizeImport.
    /// </summary>
    private TemporalCadGeodatabase m_temporalCadGeodatabase;
    /// <summary>
    /// Holds the current staging geodatabase and resolves its qualified field names for queries and
    /// joins.
    /// </summary>
    private readonly HeTemporalCadGeodatabaseContent m_cadGeodatabaseContent;

    protected HeCadImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
      : base(structure, associationsFactory)
    {
      m_cadGeodatabaseContent= new HeTemporalCadGeodatabaseContent();
    }

    /// <summary>
    /// The pipe cache must be filled first, because the GIPS path resolves each row through
    /// Cache.TryGetPipe.
    /// </summary>
    protected override void Import()
    {
      Cache.CachePipesInfo();
      if (m_options.ImportFromGips)
      {
        ImportFromGIPS();
        return;
      }
      ImportFromCAD();
    }

    /// <summary>
    /// Only catchment elements get the subclass action; the result is true in every case.
    /// </summary>
    protected override bool CustomActions(IFogElement fogElement, IRowBuffer featureBuffer, IRow externalRow)
    {
      if (Structure.Catchment.FOGCatchmentElementNames.Contains(fogElement.InternalName))
      {
        IFeatureBuffer catchmentBuffer= (IFeatureBuffer)featureBuffer;
        CatchmentCustomAction(fogElement, catchmentBuffer);
      }
      return true;
    }

    /// <summary>
    /// Nulling the field after Dispose means a second call does not dispose the staging geodatabase
    /// again.
    /// </summary>
    protected override void FinalizeImport()
    {
      base.FinalizeImport();
      if (m_temporalCadGeodatabase != null)
        m_temporalCadGeodatabase.Dispose();
      m_temporalCadGeodatabase= null;
    }

    /// <summary>
    /// Doubles single quotes so a value such as a'b becomes a''b and stays one SQL string literal.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
      return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// For each source table with a layer name and layer field, selects the CAD features on that
    /// layer and inserts each one into the table's element with default values, a new ID, a
    /// prepared shape and custom actions.
    /// </summary>
    private void ImportFromCAD()
    {
      IFeatureClass cadFeatureClass= CreateVirtualCadFeatureClass();
      m_trackCancel.Update(string.Empty, EstimateImportFromCADIterationsCount(cadFeatureClass));
#pragma warning disable 252,253
      foreach (ICalveNiaTableImportInfo importInfo in m_sourceTables.Values)
      {
        IFogElement externalFogElement= importInfo.FogElement;
        // Uses the same skip rule as EstimateImportFromCADIterationsCount, so the progress steps
        // match the estimate.
        if (string.IsNullOrEmpty(importInfo.LayerName) || string.IsNullOrEmpty(importInfo.LayerFieldName))
          continue;
        m_trackCancel.Message= externalFogElement.LayerName + " " + Common.Properties.Resources.PROCESSING;
        IQueryFilter cadRowFilter= GdbUtils.CreateQueryFilter(string.Empty, string.Format(
          "{0}='{1}'", m_cadGeodatabaseContent.GetFullFieldName(importInfo.LayerFieldName), EscapeSqlLiteral(importInfo.LayerName)));
        IFogField externalIdField= externalFogElement.Fields.IDField;
        // One new ID per matching feature, used from the end: with IDs [a,b,c], the first feature
        // gets c, then b, then a.
        IList<string> catchmentIds= externalFogElement.GetNewUniqueIds(GdbUtils.GetFeatureCount(cadFeatureClass, cadRowFilter));
        IDictionary<int,object> defaultValues= CreateDefaultValuesMapping(importInfo);
        using(FOGCursor cadFeatureRowCursor= FOGCursor.MakeSearchCursor(cadFeatureClass, cadRowFilter, true))
        using(FOGCursor targetFeatureCursor= FOGCursor.MakeInsertCursor(externalFogElement.ESRIFeatureClass))
        {
          // A single buffer is reused for every row; defaults, ID and shape are written again
          // before each insert.
          IFeatureBuffer targetFeatureBuffer= GdbUtils.CreateFeatureBuffer(externalFogElement.ESRIFeatureClass);
          foreach (IFeature cadFeatureRow in cadFeatureRowCursor.Features)
          {
            SetDefaultValues(targetFeatureBuffer, defaultValues);
            GdbUtils.SetRowValue(targetFeatureBuffer, externalIdField.ESRIIndex, catchmentIds[catchmentIds.Count - 1]);
            targetFeatureBuffer.Shape= PrepareShape(externalFogElement, cadFeatureRow.ShapeCopy);
            // The returned flag is not checked here.
            CustomActions(externalFogElement, targetFeatureBuffer, cadFeatureRow);
            targetFeatureCursor.InsertFeature(targetFeatureBuffer);
            catchmentIds.RemoveAt(catchmentIds.Count -1);
            m_trackCancel.Step();
          }
        }
      } 
    }

    /// <summary>
    /// Sums the CAD features on each mapped layer to size the progress bar.
    /// </summary>
    private int EstimateImportFromCADIterationsCount(IFeatureClass virtualFeatureClass)
    {
      int estimatedCount= 0;
      foreach (ICalveNiaTableImportInfo importInfo in m_sourceTables.Values)
      {
        if (string.IsNullOrEmpty(importInfo.LayerName) || string.IsNullOrEmpty(importInfo.LayerFieldName))
          continue;
        IQueryFilter cadRowFilter= GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldEquals(
          m_cadGeodatabaseContent.GetFullFieldName(importInfo.LayerFieldName), importInfo.LayerName));
        estimatedCount+= GdbUtils.GetFeatureCount(virtualFeatureClass, cadRowFilter);
      }
      return estimatedCount;
    }

    /// <summary>
    /// Resolves default-value field names to indexes in the target table. Names that FindField does
    /// not find (-1) are dropped, null defaults give an empty map, and Add throws if two names
    /// resolve to one index.
    /// </summary>
    private IDictionary<int, object> CreateDefaultValuesMapping(ICalveNiaTableImportInfo importInfo)
    {
      Dictionary<int, object> indexMapping= new Dictionary<int, object>();
      if (importInfo.DefaultValues != null)
      {
        IFogElement externalElement= importInfo.FogElement;
        foreach (KeyValuePair<string,object> pair in importInfo.DefaultValues)
        {
          int fieldIndex= externalElement.ESRITable.FindField(pair.Key);
          if (fieldIndex > -1)
            indexMapping.Add(fieldIndex, pair.Value);
        }
      }
      return indexMapping;
    }

    private void SetDefaultValues(IRowBuffer rowBuffer, IEnumerable<KeyValuePair<int, object>> defaultMapping)
    {
      foreach (KeyValuePair<int,object> pair in defaultMapping)
        GdbUtils.SetRowValue(rowBuffer, pair.Key, pair.Value);
    }

    /// <summary>
    /// Runs only if both the connection table and the catchment table are mapped; otherwise nothing
    /// is imported.
    /// </summary>
    private void ImportFromGIPS()
    {
      ICalveNiaTableImportInfo gipsConnectionsInfo;
      ICalveNiaTableImportInfo gipsCatchmentsInfo;
      if (m_sourceTables.TryGetValue(StructureConstants.ConnectionTable.ELEMENT_NAME, out gipsConnectionsInfo)
        && m_sourceTables.TryGetValue(StructureConstants.Catchments.ELEMENT_NAME, out gipsCatchmentsInfo))
      {
        if (m_transferMode == ImportDataTransferMode.FullTransfer)
          RemoveAllCatchments();
        ImportCatchments(gipsConnectionsInfo, gipsCatchmentsInfo);
      }
    }

    /// <summary>
    /// Deletes the connection rows that point at the catchment element, then every catchment, then
    /// resets the cached connections.
    /// </summary>
    private void RemoveAllCatchments()
    {
      m_trackCancel.Message= Resources.MESSAGE_OLD_CATCHMENTS_REMOVING_PROGRESS;
      IFogElement catchmentsElement= Structure[StructureConstants.Catchments.ELEMENT_NAME];
      IFogElement connectionsElement= Structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
      IQueryFilter queryFilter= GdbUtils.CreateQueryFilter(string.Empty, string.Format(
        "({0}='{1}')", connectionsElement.Fields.FindESRIName(HeStructureConstants.ConnectionTable.AREA_DATASET_NAME),
        catchmentsElement.DBName));
      GdbUtils.ClearTable(connectionsElement.ESRITable, queryFilter);
      GdbUtils.ClearTable(catchmentsElement.ESRITable);
      CommonUtils.ReleaseComObject(queryFilter);
      ResetConnections();
    }

    /// <summary>
    /// KeepNew imports a pipe's catchment only if none of its connected catchment IDs exist yet, so
    /// a pipe without connections passes. KeepOld does the inverse and needs at least one existing
    /// connected catchment. Every other mode, FullTransfer included, imports each row.
    /// </summary>
    private CatchmentsPredicate GetPredicate()
    {
      switch (m_transferMode)
      {
        case ImportDataTransferMode.KeepNew:
          return AddNewPredicate;
        case ImportDataTransferMode.KeepOld:
          return UpdatePredicate;
        default:
          return (IFogConnectionTableRowCollection connections, HashSet<string> ids) => true;
      }
    }

    private bool AddNewPredicate(IFogConnectionTableRowCollection connections, HashSet<string> ids)
    {
      // All returns true on an empty collection.
      return connections.All(connection => !ids.Contains(connection.CatchmentID));
    }

    private bool UpdatePredicate(IFogConnectionTableRowCollection connections, HashSet<string> ids)
    {
      return !AddNewPredicate(connections, ids);
    }

    /// <summary>
    /// Builds the join, which also sets m_perviousAreaFieldIndex, before the subclass creates its
    /// datasets. It then counts the rows, opens one insert cursor and buffer per dataset and routes
    /// each joined row to its dataset. Deletions and the connection write-back run only after the
    /// cursors are closed.
    /// </summary>
    protected void ImportCatchments(ICalveNiaTableImportInfo connectionInfo, ICalveNiaTableImportInfo catchmentInfo)
    {
      IFeatureClass virtualFeatureClass= CreateExternalCatchmentsFeatureClass(connectionInfo, catchmentInfo);
      TargetCatchmentDataset[] targetCatchmentDatasets= InitializeCatchmentDatasets();
      IDataset connectionsDataset= (IDataset)connectionInfo.CorrespondingTable;
      ISQLSyntax workspaceSyntax= (ISQLSyntax)connectionsDataset.Workspace;
      string gipsIdQualifiedFieldName= workspaceSyntax.QualifyColumnName(connectionsDataset.Name, GIPS_PIPE_ID_FIELD);
      IQueryFilter pipesFilter= GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldIsNotNull(gipsIdQualifiedFieldName));
      // This count sizes both the progress bar and each dataset's free ID list.
      int virtualTableRowCount= GdbUtils.GetRowCount((ITable)virtualFeatureClass, pipesFilter);
      m_trackCancel.Update(targetCatchmentDatasets[0].CatchmentElement.LayerName + " " + Common.Properties.Resources.PROCESSING,
        virtualTableRowCount);
#pragma warning disable 252,253
      using (FOGCursor watershedCursor= FOGCursor.MakeSearchCursor(virtualFeatureClass, pipesFilter, true))
      {
        List<FOGCursor> insertCursors= new List<FOGCursor>();
        try
        {
          foreach (TargetCatchmentDataset dataset in targetCatchmentDatasets)
            insertCursors.Add(FOGCursor.MakeInsertCursor(dataset.CatchmentElement.ESRIFeatureClass, true));
          InitImportFromGIPS(targetCatchmentDatasets, virtualTableRowCount);
          int pipeIdFieldIndex= virtualFeatureClass.FindField(gipsIdQualifiedFieldName);
          List<IFeatureBuffer> bufferForEachTargetDataset= new List<IFeatureBuffer>();
          foreach (TargetCatchmentDataset targetDataset in targetCatchmentDatasets)
          {
            IFeatureBuffer currentBuffer= GdbUtils.CreateFeatureBuffer(targetDataset.CatchmentElement.ESRIFeatureClass);
            bufferForEachTargetDataset.Add(currentBuffer);
          }
          foreach (IFeature catchmentRow in watershedCursor.Features)
          {
            // Stepping before the skip checks keeps the progress in line with the counted rows.
            m_trackCancel.Step();
            string pipeRowId= (string)GdbUtils.GetRowValue(catchmentRow, pipeIdFieldIndex);
            ImportPipeInfo pipe= Cache.TryGetPipe(pipeRowId);
            // Rows whose pipe ID is not in the cache are skipped.
            if (pipe == null)
              continue;
            int targetDatasetIndex= GetTargetCatchmentDatasetIndexForExternalArea(pipe);
            IFeatureBuffer catchmentBuffer= targetCatchmentDatasets[targetDatasetIndex].TryInsertCatchment(
              bufferForEachTargetDataset[targetDatasetIndex], pipe, catchmentRow);
            if (catchmentBuffer != null)
              insertCursors[targetDatasetIndex].InsertFeature(catchmentBuffer);
          }
        }
        finally
        {
          // The finally block disposes the cursors even when an insert throws.
          foreach (FOGCursor insertCursor in insertCursors)
          {
            insertCursor.Dispose();
          }
        }
      }
#pragma warning restore 252,253
      foreach (TargetCatchmentDataset dataset in targetCatchmentDatasets)
        dataset.DeleteCatchments();
      // Writes back the whole shared collection, including the unassigned old rows and the new
      // links.
      Structure.Catchment.GetConnectionRowDataset().SetConnectionTableRows(Connections, null);
      CommonUtils.ReleaseComObject(pipesFilter);
    }

    /// <summary>
    /// Returns the joined class for ImportCatchments and records where the pervious area column
    /// sits in it.
    /// </summary>
    protected IFeatureClass CreateExternalCatchmentsFeatureClass(ICalveNiaTableImportInfo connectionInfo, ICalveNiaTableImportInfo catchmentInfo)
    {
      IFeatureClass foundCatchmentClass= CreateVirtualCadFeatureClass();
      IFeatureClass joinedClass= JoinTables(connectionInfo, catchmentInfo, foundCatchmentClass);
      IDataset connectionsDataset= (IDataset)connectionInfo.CorrespondingTable;
      ISQLSyntax syntax= (ISQLSyntax)connectionsDataset.Workspace;
      m_perviousAreaFieldIndex= joinedClass.FindField(syntax.QualifyColumnName(
        connectionsDataset.Name, GIPS_PERVIOUS_AREA_FIELD));
      return joinedClass;
    }

    /// <summary>
    /// Every dataset gets the same predicate and its own list of free IDs, one per counted row;
    /// Initialize runs last to reset its deletion list.
    /// </summary>
    private void InitImportFromGIPS(IEnumerable<TargetCatchmentDataset> targetCatchmentDatasets, int virtualTableRowCount)
    {
      CatchmentsPredicate predicateFunc= GetPredicate();
      foreach (TargetCatchmentDataset targetDataset in targetCatchmentDatasets)
      {
        targetDataset.GipsImportPredicate= predicateFunc;
        targetDataset.FreeCatchmentIds= targetDataset.CatchmentElement.GetNewUniqueIds(virtualTableRowCount);
        targetDataset.Initialize();
      }
    }

    /// <summary>
    /// Builds an in-memory one-to-many relationship from the CAD feature Handle to the pipe table's
    /// Handle. It then opens a relationship query table restricted to rows with a pipe ID whose CAD
    /// layer field equals the catchment layer name.
    /// </summary>
    private IFeatureClass JoinTables(ICalveNiaTableImportInfo connectionInfo, ICalveNiaTableImportInfo catchmentInfo, IFeatureClass cadFeatureClass)
    {
      IMemoryRelationshipClassFactory factory= new MemoryRelationshipClassFactoryClass();
      ITable pipesTable= connectionInfo.CorrespondingTable;
      IRelationshipClass foundCatchmentsClass= factory.Open("MemRelClass", cadFeatureClass, m_cadGeodatabaseContent.GetFullFieldName(
        GIPS_CATCHMENT_HANDLE_FIELD), (IObjectClass)pipesTable, GIPS_CATCHMENT_HANDLE_FIELD, "forward", "backward", esriRelCardinality.esriRelCardinalityOneToMany);
      IRelQueryTableFactory queryFactory= new RelQueryTableFactoryClass();
      ISQLSyntax gipsPipeTablesSyntax= (ISQLSyntax)((IDataset)pipesTable).Workspace;
      string gipsPipeIdFieldName= gipsPipeTablesSyntax.QualifyColumnName(((IDataset)pipesTable).Name, GIPS_PIPE_ID_FIELD);
      string fieldCatchmentQualifiedName= m_cadGeodatabaseContent.GetQualifiedFieldName(catchmentInfo.LayerFieldName);
      IQueryFilter queryFilter= GdbUtils.CreateQueryFilter(string.Empty, string.Format(
        "({0} IS NOT NULL) AND ({1}='{2}')", gipsPipeIdFieldName, fieldCatchmentQualifiedName, EscapeSqlLiteral(catchmentInfo.LayerName)));
      IFeatureClass resultClass= (IFeatureClass)queryFactory.Open(foundCatchmentsClass, true, queryFilter, null, string.Empty, false, false);
      CommonUtils.ReleaseComObject(queryFilter);
      return resultClass;
    }

    /// <summary>
    /// Same steps as TargetCatchmentDataset.PrepareShape, but uses the importer's options and the
    /// structure's calculation reference.
    /// </summary>
    private IGeometry PrepareShape(IFogElement fogElement, IGeometry shape)
    {
      if (m_options.OriginalSpatialReference != null)
        shape.SpatialReference= m_options.OriginalSpatialReference;
      else if (shape.SpatialReference == null || shape.SpatialReference is IUnknownCoordinateSystem)
        shape.SpatialReference= Structure.CalculationSpatialReference;
      GeometryUtils.Project(shape, fogElement.ESRISpatialReference);
      ITopologicalOperator2 topologicalOperator= shape as ITopologicalOperator2;
      if (topologicalOperator != null)
        topologicalOperator.ClipToDomain();
      TableFieldAssociations.ConvertGeometryDimensionIfRequired(shape, m_options);
      IArea areaGeometry= shape as IArea;
      if (areaGeometry != null)
      {
        if (areaGeometry.Area < 0)
        {
          IPolygon polygon= (IPolygon)shape;
          polygon.ReverseOrientation();
        }
      }
      return shape;
    }
    
    /// <summary>
    /// Each call builds a new staging geodatabase from the drawing before creating the virtual
    /// class.
    /// </summary>
    private IFeatureClass CreateVirtualCadFeatureClass()
    {
      CreateTemporaryCadGeodatabase();
      return m_cadGeodatabaseContent.CreateVirtualCadFeatureClass();
    }

    /// <summary>
    /// Resets progress to the estimated row total, then builds the staging geodatabase from
    /// CADPath.
    /// </summary>
    private void CreateTemporaryCadGeodatabase()
    {
      m_trackCancel.Update(Resources.MESSAGE_CREATING_STAGING_GEODATABASE_PROGRESS,
        EstimateIterationsForStagingCreating());
      m_temporalCadGeodatabase= new TemporalCadGeodatabase();
#pragma warning disable 253
      m_temporalCadGeodatabase.Create(m_options.CADPath, m_trackCancel);
#pragma warning restore 253
      m_cadGeodatabaseContent.CadGeodatabase= m_temporalCadGeodatabase;
    }

    /// <summary>
    /// Sums the row counts of all tables in the source workspace dataset named after the CAD file;
    /// if that lookup returns null, the total is 0.
    /// </summary>
    private int EstimateIterationsForStagingCreating()
    {
      m_trackCancel.Message= Common.Properties.Resources.MESSAGE_PREPARING;
      string cadName= Path.GetFileName(m_options.CADPath);
      IDictionary<string, ITable> tableInCadContent= m_sourceWorkspace.GetDatasetsTables(cadName);
      int complexStepsCount= 0;
      if (tableInCadContent != null)
        complexStepsCount+= tableInCadContent.Sum(
          item => GdbUtils.GetRowCount(item.Value));
      return complexStepsCount;
    }
  }
}
