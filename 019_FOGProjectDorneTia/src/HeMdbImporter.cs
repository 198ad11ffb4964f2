/*
 * Imports network data and rebuilds manhole, pipe, outlet, basin and weir shapes from cached
 * manhole coordinates instead of source geometry. Weir rows are turned into pipe-structure
 * entries, and connection points and areas are brought in line with the imported pipes. Import
 * clears tables in replace mode, runs the subcatchment import and then the base import, where
 * CustomActions handles each row by element name. After that it either deletes connection points
 * and rebuilds areas or refreshes connection point types, then creates missing connection points
 * and writes the connections. All steps share the Cache of manholes and pipes, the
 * ConnectionPoints ID set and m_transferMode. Manholes must be cached before pipes, outlets,
 * basins and weirs, because those rows look their manholes up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransferWizard.Importers;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.Objects;
using FOG.Project.Objects;
using FOG.Project.Properties;
using FOG.Project.DorneTia.DataTransfer.Importers;

namespace FOG.Project.DorneTia
  {
  public abstract class HeMdbImporter : HeSmartImporter
    {
    /// <summary>
    /// Chooses which elements count as pipe structures. CustomActions excludes weirs on its own, so
    /// this may also return true for weirs without changing the result.
    /// </summary>
    protected abstract bool IsPipeStructure(IFogElement fogElement);

    /// <summary>
    /// Called on every Init for a fresh strategy, which Init then fills with the weir element,
    /// manhole cache, transfer mode and outlet constructor.
    /// </summary>
    protected abstract HeOutletForWeirStrategy CreateOutletForWeirStrategy();

    /// <summary>
    /// The manholes element's spatial reference, read at construction. ManholeCustomAction reads
    /// the source X/Y values in this reference before it projects them.
    /// </summary>
    private readonly ISpatialReference m_defaultSpatialReference;
    /// <summary>
    /// Set in Init. ValidateWier uses it to spot weir outlets and build manholes for them.
    /// </summary>
    private HeOutletForWeirStrategy m_weirOutletStrategy;
    private HeOutletForWeirConstructor m_weirOutletConstructor;

    protected HeMdbImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
      : base(structure, associationsFactory)
      {
      m_defaultSpatialReference = structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference;
      }

    #region Properties

    /// <summary>
    /// Derived classes must set this before pipes are imported. PipeCustomAction calls it for every
    /// pipe whose cross-section area is null or zero.
    /// </summary>
    protected HeCrossSectionAreaUpdater CrossSectionAreaUpdater { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Base initialization runs first. The strategy then takes the manhole cache and transfer mode
    /// from the importer state.
    /// </summary>
    protected override void Init(ICalveNiaDataImportDataSource source, ICalveNiaDataImportRuntimeParameters parameters, IFogProgressBar trackCancel)
      {
      base.Init(source, parameters, trackCancel);

      m_weirOutletStrategy = CreateOutletForWeirStrategy();
      m_weirOutletStrategy.WeirElement = Structure[HeStructureConstants.Weirs.ELEMENT_NAME];
      m_weirOutletStrategy.ExistingManholesCache = Cache.Manholes;
      m_weirOutletStrategy.TransferMode = m_transferMode;
      m_weirOutletStrategy.OutletConstructor = WeirOutletConstructor;
      }

    protected override void Import()
      {
      // Starts empty on every run, so weir conversions queued in an earlier run do not carry over.
      m_pipesToReset = new HashSet<string>();
      ICalveNiaTableImportInfo table;
      // When area values are imported, the progress maximum grows by the pipe table's row count to
      // cover the CreateAreas pass over that same table.
      if( m_options.ImportAreaValues && m_sourceTables.TryGetValue(StructureConstants.Pipes.ELEMENT_NAME, out table) )
        m_trackCancel.Update(string.Empty, m_trackCancel.Maximum + GdbUtils.GetRowCount(table.CorrespondingTable));

      // Replace mode: importing pipes clears both connection points and the connection table.
      // Importing only catchment elements or the connection table clears just the connection
      // table, which keeps existing connection points.
      if( m_transferMode == ImportDataTransferMode.Replace )
        {
        if( m_sourceTables.ContainsKey(StructureConstants.Pipes.ELEMENT_NAME) )
          {
          GdbUtils.ClearFeatureClass(Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME].ESRIFeatureClass);
          GdbUtils.ClearTable(Structure[StructureConstants.ConnectionTable.ELEMENT_NAME].ESRITable);
          }
        else if( Structure.Catchment.FOGCatchmentElementNames.Any(catchmentElementName => m_sourceTables.ContainsKey(catchmentElementName)) ||
                 m_sourceTables.ContainsKey(StructureConstants.ConnectionTable.ELEMENT_NAME) )
          GdbUtils.ClearTable(Structure[StructureConstants.ConnectionTable.ELEMENT_NAME].ESRITable);
        }

      RunPersonalImportIfIncluded(HeStructureConstants.Subcatchments.ELEMENT_NAME);
      // The connection table is dropped from the not-imported list because ImportConnections
      // writes it at the end.
      m_notImportedTables.Remove(StructureConstants.ConnectionTable.ELEMENT_NAME);
      base.Import();

      // With area values, connection points of updated pipes are deleted together with their old
      // areas, and areas are rebuilt. Otherwise existing points only get their type refreshed. In
      // both cases CreateConnectionPoints then adds points for pipes that have none.
      if( m_options.ImportAreaValues )
        {
        DeleteConnectionPoints();
        CreateAreas();
        }
      else
        UpdateConnectionPoints();
      CreateConnectionPoints();
      // Connection rows are written back before ImportConnections runs.
      Structure.Catchment.GetConnectionRowDataset().SetConnectionTableRows(Connections, null);
      ImportConnections();
      }

    /// <summary>
    /// Order matters: the weir check comes before the generic pipe-structure check, and that second
    /// check excludes weirs again. Each helper returns false when the row lacks the data it needs,
    /// such as a cached manhole.
    /// </summary>
    protected override bool CustomActions(IFogElement fogElement, IRowBuffer featureBuffer, IRow externalRow)
      {
      if( fogElement.InternalName == StructureConstants.Pipes.ELEMENT_NAME )
        return PipeCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( fogElement.InternalName == StructureConstants.Manholes.ELEMENT_NAME )
        return ManholeCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( fogElement.InternalName == HeStructureConstants.Basins.ELEMENT_NAME )
        return BasinCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( fogElement.InternalName == HeStructureConstants.Outlets.ELEMENT_NAME )
        return ManholeElementCustomAction(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( IsWeirStructure(fogElement) )
        return ValidateWier(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( IsPipeStructure(fogElement) && !IsWeirStructure(fogElement) )
        return ValidatePipeStructure(fogElement, (IFeatureBuffer)featureBuffer, externalRow);

      if( fogElement.InternalName == StructureConstants.ConnectionPoints.ELEMENT_NAME )
        return ConnectionPointsCustomAction(fogElement, (IFeatureBuffer)featureBuffer);

      return base.CustomActions(fogElement, featureBuffer, externalRow);
      }

    private static bool IsWeirStructure(IFogElement fogElement)
      {
      return fogElement.InternalName == HeStructureConstants.Weirs.ELEMENT_NAME;
      }

    /// <summary>
    /// Builds the point from the row's X/Y values and rejects rows where either is null. Each ID is
    /// cached once; later rows with the same ID only overwrite the basin and outlet flags.
    /// </summary>
    protected override bool ManholeCustomAction(IFogElement manholeElement, IFeatureBuffer featureBuffer, IRow extenrnalRow)
      {
      if( !base.ManholeCustomAction(manholeElement, featureBuffer, extenrnalRow) )
        return false;

      string id = (string)GdbUtils.GetRowValue(featureBuffer, manholeElement.Fields.IDField.ESRIIndex);
      object xPosition = GdbUtils.GetRowValue(featureBuffer, manholeElement.Fields.FindESRIIndex(StructureConstants.Manholes.X_COORD));
      object yPosition = GdbUtils.GetRowValue(featureBuffer, manholeElement.Fields.FindESRIIndex(StructureConstants.Manholes.Y_COORD));

      int index = extenrnalRow.Fields.FindField("Art");
      // A source without an "Art" column gives type 0. That value still goes through TypeToStorage
      // and TypeToOutlet.
      short manholeType = index == -1 ? (short)0 : FogValuesConverter.ToShort(GdbUtils.GetRowValue(extenrnalRow, index), 0);

      IPoint manholePoint;
      if( !CommonUtils.IsNull(xPosition) && !CommonUtils.IsNull(yPosition) )
        manholePoint = GeometryUtils.CreatePoint((double)xPosition, (double)yPosition, m_defaultSpatialReference);
      else
        return false;
      featureBuffer.Shape = GeometryUtils.Project(manholePoint, manholeElement.ESRISpatialReference);

      ImportManholeInfo manhole = Cache.TryGetManhole(id);
      if( manhole == null )
        {
        manhole = new ImportManholeInfo(id, manholePoint.X, manholePoint.Y);
        Cache.AddManhole(manhole);
        // A buffer for an existing row (OID 5, say) gives Updated true and Added false. A new
        // buffer with OID -1 gives the reverse.
        manhole.Added = !(manhole.Updated = ((IRow)featureBuffer).OID > -1);
        }

      // The before flags come from the target row and the should-have flags from the source type.
      // Both are stored so later steps can compare them.
      manhole.HasBasinBefore = FogValuesConverter.ToBoolean(manholeElement.GetRowValue(featureBuffer, HeStructureConstants.Manholes.STORAGE), false);
      manhole.HasOutletBefore = FogValuesConverter.ToBoolean(manholeElement.GetRowValue(featureBuffer, HeStructureConstants.Manholes.OUTLET), false);
      manhole.ShouldHasBasin = TypeToStorage((HeManholeType)manholeType);
      manhole.ShouldHasOutlet = TypeToOutlet((HeManholeType)manholeType);

      return true;
      }

    protected override bool PipeCustomAction(IFogElement pipeElement, IFeatureBuffer featureBuffer, IRow extenrnalRow)
      {
      if( !base.PipeCustomAction(pipeElement, featureBuffer, extenrnalRow) )
        return false;

      IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

      // Both end manholes must already be cached, and a pipe with a missing end manhole is
      // rejected, so manholes have to be imported before pipes.
      ImportManholeInfo fromManhole = Cache.TryGetManhole((string)pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID));
      ImportManholeInfo toManhole = Cache.TryGetManhole((string)pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID));
      if( fromManhole == null || toManhole == null )
        return false;
      // The pipe becomes a straight two-point line between the cached manhole coordinates, and the
      // source shape is ignored. The length is then calculated from this line, so the slope step
      // below can use it.
      IPolyline pipePolyline = GeometryUtils.CreatePolyline(new[]
                                  {
                                    GeometryUtils.CreatePoint(fromManhole.X, fromManhole.Y, manholeElement.ESRISpatialReference),
                                    GeometryUtils.CreatePoint(toManhole.X, toManhole.Y, manholeElement.ESRISpatialReference)
                                  });
      featureBuffer.Shape = GeometryUtils.Project(pipePolyline, pipeElement.ESRISpatialReference);
      CalculatePipeLength(pipeElement, featureBuffer);

      // Slope is filled in only when it is empty and the from-level, to-level and length are all
      // present. A null in any of them leaves the slope empty.
      int slopeIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.SLOPE);
      if( GdbUtils.GetRowValue(featureBuffer, slopeIndex) == null )
        {
        object topLevel = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.FROM_LEVEL);
        object bottomLevel = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.TO_LEVEL);
        object length = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.LENGTH);
        if( topLevel != null && bottomLevel != null && length != null )
          {
          double slope = Structure.Network.CalculateSlopeInFormattedUnits(Convert.ToDouble(topLevel), Convert.ToDouble(bottomLevel), Convert.ToDouble(length));
          GdbUtils.SetRowValue(featureBuffer, slopeIndex, slope);
          }
        }

      if( IsPipeCrossSectionAreaUndefined(pipeElement, featureBuffer) )
        CrossSectionAreaUpdater.UpdateCrossSectionArea(featureBuffer);

      // Pipes backed by an existing row (OID > -1) get the Updated flag. UpdateConnectionPoints
      // and DeleteConnectionPoints later pick pipes by that flag.
      ImportPipeInfo pipe = CachePipe(featureBuffer);
      if( featureBuffer is IRow && ((IRow)featureBuffer).OID > -1 )
        pipe.Status = ObjectImportStatus.Updated;

      return true;
      }

    /// <summary>
    /// Treats null or zero as undefined. Any other value, including a negative one, counts as
    /// defined.
    /// </summary>
    private bool IsPipeCrossSectionAreaUndefined(IFogElement pipeElement, IFeatureBuffer featureBuffer)
      {
      double? crossSectionArea = pipeElement.GetNullableRowValue<double>(featureBuffer, HeStructureConstants.Pipes.CROSS_SECTION_AREA);
      if( crossSectionArea != null )
        return crossSectionArea == 0 && crossSectionArea != null;
      return true;
      }

    /// <summary>
    /// Outlets and basins share the ID of their manhole and sit on its cached coordinates. A row
    /// whose manhole is not cached is rejected.
    /// </summary>
    protected override bool ManholeElementCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer, IRow extenrnalRow)
      {
      if( !base.ManholeElementCustomAction(fogElement, featureBuffer, extenrnalRow) )
        return false;

      string manholeId = (string)GdbUtils.GetRowValue(featureBuffer, fogElement.Fields.IDField.ESRIIndex);
      IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

      ImportManholeInfo manhole = Cache.TryGetManhole(manholeId);
      if( manhole == null )
        return false;
      IPoint manholePoint = GeometryUtils.CreatePoint(manhole.X, manhole.Y, manholeElement.ESRISpatialReference);
      featureBuffer.Shape = GeometryUtils.Project(manholePoint, fogElement.ESRISpatialReference);
      return true;
      }

    /// <summary>
    /// Placement runs first, so levels are adjusted only for basins whose manhole exists.
    /// </summary>
    protected virtual bool BasinCustomAction(IFogElement basinElement, IFeatureBuffer featureBuffer, IRow externalRow)
      {
      if( !ManholeElementCustomAction(basinElement, featureBuffer, externalRow) )
        return false;

      StructureAdapter.AdjustBasinLevels(basinElement, featureBuffer);
      return true;
      }

    /// <summary>
    /// Turns a weir row into a pipe-structure entry between two manholes and places the weir at the
    /// midpoint of its ends. Returns false when the ID or an end manhole is missing or, in update
    /// mode, when no pipe carries it.
    /// </summary>
    private bool ValidateWier(IFogElement weirElement, IFeatureBuffer weirFeatureBuffer, IRow extenrnalRow)
      {
      string weirId = weirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.WEIR_ID);
      string fromId = weirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.FROM_MANHOLE_ID);
      string toId = weirElement.GetRowValue<string>(weirFeatureBuffer, HeStructureConstants.Weirs.TO_MANHOLE_ID);

      const HePipeStructureType type = HePipeStructureType.Weir;

      if( string.IsNullOrEmpty(weirId) )
        return false;
      if( string.IsNullOrEmpty(fromId) )
        return false;
      ImportManholeInfo fromManhole = Cache.TryGetManhole(fromId);
      if( fromManhole == null )
        return false;

      ImportManholeInfo toManhole;
      // When the to-ID marks an outlet, the strategy builds the manhole. Its ID replaces toId so
      // the comparison with the pipe's ends below uses the created manhole.
      if( m_weirOutletStrategy.IsWeirOutlet(toId) )
      {
        toManhole = m_weirOutletStrategy.TryCreateOutletManholeForWeir(weirFeatureBuffer, extenrnalRow);
        if( toManhole == null )
          return false;
        toId = toManhole.ID;
      }
      else
        toManhole = Cache.TryGetManhole(toId);
      if( toManhole == null )
        return false;

      // The weir ID is looked up as a pipe ID, so a weir shares its ID with the pipe that carries
      // it.
      HeImportPipeInfo pipe = (HeImportPipeInfo)Cache.TryGetPipe(weirId);

      if( pipe == null )
      {
        // In replace or add mode a new pipe entry is created for the weir and read back from the
        // cache under the weir ID.
        if( m_transferMode != ImportDataTransferMode.Update ) // replace or add
        {
          CreateNewPipe(type, weirId, fromManhole, toManhole);
            pipe = (HeImportPipeInfo)Cache.TryGetPipe(weirId);
        }
        else
          {
            AddCommonWarning(HeImportWarnings.CouldNotAddStructureWithoutPipe);
            return false;
          }
      }
      else
        {
          // A pipe whose original type differs from Weir is queued in PipesToReset. The warning is
          // added only when a plain pipe not imported in this run becomes a structure.
          if( pipe.OriginalStructureType != type )
            {
              if( pipe.OriginalStructureType == HePipeStructureType.Pipe && !((pipe.Status & ObjectImportStatus.Imported) == ObjectImportStatus.Imported) )
                AddCommonWarning(HeImportWarnings.SomePipesWereTurnedToStructure);

              PipesToReset.Add(pipe.ID);
            }
          pipe.NewStructureType = type;

          // Endpoints move only for pipes not imported in this run whose end IDs differ from the
          // weir's. The Planned flag marks them.
          if( !((pipe.Status & ObjectImportStatus.Imported) == ObjectImportStatus.Imported) && (fromId != pipe.FromId || toId != pipe.ToId) )
            {
              pipe.StartX = fromManhole.X;
              pipe.StartY = fromManhole.Y;
              pipe.EndX = toManhole.X;
              pipe.EndY = toManhole.Y;
              pipe.Status |= ObjectImportStatus.Planned;
            }
        }

        pipe.StructureWasImported = true;
        // The weir sits at the midpoint of its ends: (0,0) and (10,4) give (5,2), built in the
        // manhole reference and then projected.
        IPoint weirPoint = GeometryUtils.CreatePoint((fromManhole.X + toManhole.X) / 2, (fromManhole.Y + toManhole.Y) / 2, Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference);
        weirFeatureBuffer.Shape = GeometryUtils.Project(weirPoint, weirElement.ESRISpatialReference);
        return true;
      }

    /// <summary>
    /// Created on first use and given the structure. Init reads it, so one instance is reused
    /// across imports.
    /// </summary>
    private HeOutletForWeirConstructor WeirOutletConstructor
      {
      get
        {
        if( m_weirOutletConstructor == null )
          {
          m_weirOutletConstructor = CreateWeirOutletConstructor();
          m_weirOutletConstructor.Structure = Structure;
          }
        return m_weirOutletConstructor;
        }
      }

    protected virtual HeOutletForWeirConstructor CreateWeirOutletConstructor()
      {
      return new HeOutletForWeirConstructor();
      }

    /// <summary>
    /// Runs when area values are not imported. Only connection points whose ID matches an Updated
    /// pipe are read. Points of pipes that were originally pumps are deleted, and their IDs leave
    /// ConnectionPoints, so CreateConnectionPoints can add a new point if the pipe now qualifies.
    /// </summary>
    private void UpdateConnectionPoints()
      {
      if( Cache == null )
        return;
      IFogElement connectionPointsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

      IEnumerable<string> pipesToUpdate = Cache.Pipes.
      Where(pipe => (pipe.Status & ObjectImportStatus.Updated) == ObjectImportStatus.Updated).
      Select(pipe => pipe.ID).ToList();

      // Nothing to query when no pipe was updated.
      if( !pipesToUpdate.Any() )
        return;

      var queryFilter = GdbUtils.CreateQueryFilter(
        FOGCursor.MakeFieldsList(connectionPointsElement, true, false,  StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, HeStructureConstants.ConnectionPoints.TYPE),
        FogQueryConstructor.IdFieldInList(connectionPointsElement, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, pipesToUpdate));

      FOGCursor featureCursor = FOGCursor.MakeUpdateCursor(connectionPointsElement.ESRIFeatureClass, queryFilter);
      // The cursor is disposed in finally, so it is released even if a row update throws.
      try
      {
        foreach( IRow feature in featureCursor.Rows )
        {
          HeImportPipeInfo pipe = (HeImportPipeInfo)Cache.TryGetPipe(connectionPointsElement.GetRowValue<string>(feature, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID));
        
          if( pipe.OriginalStructureType == HePipeStructureType.Pump )
          {
            ConnectionPoints.Remove(pipe.ID);
            featureCursor.DeleteCurrent();
          } 
          else
            {
            HePipeStructureType? type = connectionPointsElement.GetNullableRowValue<HePipeStructureType>(feature, HeStructureConstants.ConnectionPoints.TYPE);
            // The type is rewritten when it is null or differs from the pipe's original structure
            // type.
            if( (pipe.OriginalStructureType) != type || type == null )
              {
              connectionPointsElement.SetRowValue(feature, HeStructureConstants.ConnectionPoints.TYPE, pipe.OriginalStructureType);
              featureCursor.UpdateCurrent();
              }
          }
        }
      }
      finally
      {
        featureCursor?.Dispose();
      }
      }

    /// <summary>
    /// Adds a line feature for each cached pipe that has an import status, has no connection point
    /// yet and is a plain pipe. A plain pipe is one whose new type is Pipe, or whose new type is
    /// unset (0) and whose original type is Pipe.
    /// </summary>
    private void CreateConnectionPoints()
      {
      IFogElement connectionsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
      IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
      IFogField idField = connectionsElement.Fields.IDField;

      foreach( HeImportPipeInfo pipe in Cache.Pipes)
      {
        if( pipe.Status != ObjectImportStatus.Nothing && !ConnectionPoints.Contains(pipe.ID) )
        {
        if( pipe.NewStructureType == HePipeStructureType.Pipe || ((short)pipe.NewStructureType == 0 && pipe.OriginalStructureType == HePipeStructureType.Pipe))
          {
          var featureBuffer = GdbUtils.CreateFeatureBuffer(connectionsElement.ESRIFeatureClass);
        
          IPolyline geometry = GeometryUtils.CreatePolyline(new[]
                                      {
                                        GeometryUtils.CreatePoint(pipe.StartX, pipe.StartY, pipesElement.ESRISpatialReference),
                                        GeometryUtils.CreatePoint(pipe.EndX, pipe.EndY, pipesElement.ESRISpatialReference)
                                      });
          featureBuffer.Shape = GeometryUtils.Project(geometry, connectionsElement.ESRISpatialReference);
          GdbUtils.SetRowValue(featureBuffer, idField.ESRIIndex, pipe.ID);
          // The stored type is pipe.Type cast to short, which is not necessarily the structure
          // type tested above.
          connectionsElement.SetRowValue(featureBuffer, HeStructureConstants.ConnectionPoints.TYPE, (short)pipe.Type);

          ConnectionPointFeatureCursor.InsertFeature(featureBuffer);

          // Recording the ID keeps a pipe from being inserted twice, both in this loop and against
          // points that already exist.
          ConnectionPoints.Add(pipe.ID);
          // A fresh buffer is made for each pipe and released right after its insert.
          featureBuffer.ReleaseComObject();
        }
      }
      }
      }

    /// <summary>
    /// ConnectionPoints.Remove returns true only when the ID was present. So only updated pipes
    /// that had a point lose their old areas, once each, and then all their points go in one IN
    /// query.
    /// </summary>
    private void DeleteConnectionPoints()
      {
      IFogElement connectionsElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
      IFogField idField = connectionsElement.Fields.IDField;

      var ids = new HashSet<string>();
      foreach( var pipe in Cache.Pipes )
        if( ((pipe.Status & ObjectImportStatus.Updated) == ObjectImportStatus.Updated) && ConnectionPoints.Remove(pipe.ID) )
          {
          DeleteOldAreas(pipe);
          ids.Add(pipe.ID);
          }

      // Skips the delete when no IDs were gathered, since an empty IN list is invalid SQL.
      if( ids.Count > 0 )
      {
        IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0} IN ({1})", idField.ESRIName, FOGCursor.CreateCommaSeparatedList(ids, true)));
        GdbUtils.ClearTable(connectionsElement.ESRITable, queryFilter);
        queryFilter.ReleaseComObject();
        }
      }

    /// <summary>
    /// Runs only when the pipe table is among the source tables. The connection points' association
    /// for that table supplies the field information passed to the derived area constructor.
    /// </summary>
    protected void CreateAreas()
      {
      ICalveNiaTableImportInfo pipeTettingArea;
      if( m_sourceTables.TryGetValue(StructureConstants.Pipes.ELEMENT_NAME, out pipeTettingArea) )
        {
        var areasConstructor = CreateAreaConstructor();
        ITable areasTable = pipeTettingArea.CorrespondingTable;
        var contextualFieldInfo = ((TableAssociations)m_associationsFactory[StructureConstants.ConnectionPoints.ELEMENT_NAME])[((IDataset)areasTable).Name];

        areasConstructor.CreateAreas(pipeTettingArea, contextualFieldInfo);
        }
      }

    protected abstract HeMdbAreasConstructor CreateAreaConstructor();

    /// <summary>
    /// Each connection row of the pipe is marked changed and unassigned. Rows that name both an
    /// area dataset and a catchment ID also lose that area's features.
    /// </summary>
    private void DeleteOldAreas(ImportPipeInfo pipe)
      {
      foreach( HeConnectionVisualizationRow connectionRow in Connections.FindItemsByConnectionPointID(pipe.ID) )
        {
        connectionRow.SetChanged();
        connectionRow.Assigned = false;
        if( !string.IsNullOrEmpty(connectionRow.AreaDatasetName) && !string.IsNullOrEmpty(connectionRow.CatchmentID) )
          DeleteAreasById(Structure.GetElementByDatabaseName(connectionRow.AreaDatasetName), connectionRow.CatchmentID);
        }
      }

    private void DeleteAreasById(IFogElement fogElement, string id)
      {
      IFogField idField = fogElement.Fields.IDField;
      // Single quotes are doubled for the SQL literal, so A'1 becomes A''1 inside the quoted where
      // clause.
      string escapedId = id == null ? null : id.Replace("'", "''");
      IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty, string.Format("{0}='{1}'", idField.ESRIName, escapedId));
      GdbUtils.ClearTable(fogElement.ESRITable, queryFilter);
      queryFilter.ReleaseComObject();
      }

    #endregion Methods
    }
  }
