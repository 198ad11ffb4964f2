/*
 * Extends the generic smart importer with the pipe, manhole and connection rules of one structure
 * family. Pipes can carry a structure type, and manholes can own basins and outlets. Per-row hooks
 * validate source rows, fill missing geometry from cached manhole coordinates and record what each
 * pipe or manhole gained or lost in the shared Cache. After the base import, Import applies the
 * recorded geometry edits and settles each pipe's structure type. It then imports connection
 * points, resets pipe fields and updates manhole flags. Last it deletes structures, controllers
 * and manhole elements that are no longer backed, and turns the collected warning codes into
 * messages. StructureAdapter must be assigned before Init, which throws without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia.DataTransferWizard.Importers;

namespace FOG.Project.DorneTia.DataTransfer.Importers
{
    /// <summary>
    /// Abstract base whose per-structure reading, field resets, layer lookup and deletions are
    /// delegated to StructureAdapter, while the decisions about what to keep, reset or delete are
    /// made here from the cached import state.
    /// </summary>
    public abstract class HeSmartImporter : SmartImporter
    {
        #region class PipeStructure
        /// <summary>
        /// Plain holder for one row of a pipe structure layer as read by
        /// StructureAdapter.ReadPipeStructure: its pipe ID, its structure type and the IDs of its
        /// upper and lower manholes.
        /// </summary>
        public class PipeStructure
        {
            public string Id { get; set; }

            public HePipeStructureType Type { get; set; }

            public string FromManholeId { get; set; }

            public string ToManholeId { get; set; }

            /// <summary>
            /// True when either manhole ID is null or empty; ValidatePipeStructure rejects such a
            /// structure row with a common warning before any cache lookup is made.
            /// </summary>
            public Boolean IsUpperOrLowerManholeIdInvalid
            {
                get
                {
                    return String.IsNullOrEmpty(FromManholeId) || String.IsNullOrEmpty(ToManholeId);
                }
            }
        }
        #endregion class PipeStructure
        #region Members

        /// <summary>
        /// Spatial reference of the manholes element, captured once in the constructor;
        /// ManholeCustomAction reads raw X/Y coordinate values in this reference before projecting
        /// them into the element's own reference.
        /// </summary>
        private readonly ISpatialReference m_defaultSpatialReference;

        /// <summary>
        /// Pipe IDs whose fields must be overwritten with the adapter's reset values and whose
        /// structure type must be rewritten; filled by the custom actions and CheckPipeStructures,
        /// consumed by ResetPipeValues and set back to null in FinalizeImport.
        /// </summary>
        protected HashSet<string> m_pipesToReset;

        /// <summary>
        /// Distinct warning codes gathered during the import; AddCommonWarning keeps each code at
        /// most once, and GenerateCommonWarnings turns them into message texts and then empties the
        /// list.
        /// </summary>
        protected List<HeImportWarnings> m_commonWarnings;

        /// <summary>
        /// Pipe IDs grouped by the structure type whose old structure records must be removed;
        /// filled by CheckPipeStructures and handed to StructureAdapter.DeletePipeStructures.
        /// </summary>
        protected Dictionary<HePipeStructureType, HashSet<string>> m_structuresToDelete;

        /// <summary>
        /// Manhole IDs grouped under Basin or Outlet whose attached element must be removed; filled
        /// by UpdateManholesTypes and handed to StructureAdapter.DeleteManholeStructures.
        /// </summary>
        protected Dictionary<HeManholeType, HashSet<String>> m_elementsToDelete;

        /// <summary>
        /// IDs of pipes that had an H controller before the import but whose cached info reports it
        /// explicitly as not imported (false, not null); these controllers are deleted.
        /// </summary>
        protected HashSet<string> m_hControllersToDelete;

        /// <summary>
        /// Same rule as the H controller set, for Q controllers: filled in CheckPipeStructures and
        /// passed to StructureAdapter.DeleteQControllers.
        /// </summary>
        protected HashSet<string> m_qControllersToDelete;

        /// <summary>
        /// Backing field of ConnectionPointDataset; null until first use and again after
        /// FinalizeImport disposes it.
        /// </summary>
        private HeConnectionPointsDataset m_connectionPointDataset;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Installs the pipe info factory of this family, so the pipe infos it creates are the
        /// HeImportPipeInfo type that the casts throughout this class expect.
        /// </summary>
        protected HeSmartImporter(IFogStructure structure, IAssociationsFactory associationsFactory)
            : base(structure, associationsFactory)
        {
            PipeInfoFactory = new HeImportPipeInfoFactory();
            // Reads the manholes element from the structure, so the structure must define it when
            // the importer is built.
            m_defaultSpatialReference =
                structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Must be assigned by the derived importer before Init runs; Init throws
        /// InvalidOperationException when it is null and then binds it to the current structure.
        /// </summary>
        protected HeStructureAdapterForSmartImporter StructureAdapter { get; set; }

        /// <summary>
        /// The connection points and connection rows of the structure for this import, shared
        /// with the area constructors and the connections importer; created on first use and
        /// disposed when the import ends.
        /// </summary>
        protected HeConnectionPointsDataset ConnectionPointDataset
        {
            get
            {
                if (m_connectionPointDataset == null)
                    m_connectionPointDataset = new HeConnectionPointsDataset(Structure);
                return m_connectionPointDataset;
            }
        }

        /// <summary>
        /// Each of these three forwards goes through ConnectionPointDataset, so the first access of
        /// any of them creates the shared dataset.
        /// </summary>
        protected HeConnectionTableRowCollection Connections { get { return ConnectionPointDataset.Connections; } }
        protected FOGCursor ConnectionPointFeatureCursor { get { return ConnectionPointDataset.ConnectionPointFeatureCursor; } }
        protected HashSet<string> ConnectionPoints { get { return ConnectionPointDataset.ConnectionPoints; } }

        /// <summary>
        /// Supplies the cache type of this family, whose manhole and pipe infos carry the basin,
        /// outlet, controller and structure-type flags read throughout this class.
        /// </summary>
        protected override SmartImporterCache InstantiateCache()
        {
            return new HeSmartImporterCache();
        }

        /// <summary>
        /// Created on first access, so code that only adds IDs can use it without checking for
        /// null; ResetPipeValues reads the field directly and treats null as nothing to do.
        /// </summary>
        protected HashSet<string> PipesToReset
        {
            get
            {
                if (m_pipesToReset == null)
                {
                    m_pipesToReset = new HashSet<string>();
                }
                return m_pipesToReset;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// The steps run in a fixed order. The base import runs the per-row hooks that fill the
        /// cache. Geometry edits and structure types are then settled. Only after that are
        /// connection points imported, because ConnectionPointsCustomAction accepts a point only
        /// when its pipe ends up as a plain pipe.
        /// </summary>
        protected override void Import()
        {
            // Takes the connection point table out of m_notImportedTables before the base import
            // starts; the table is imported explicitly further down.
            m_notImportedTables.Remove(StructureConstants.ConnectionPoints.ELEMENT_NAME);

            base.Import();

            // Applies the endpoint moves that ValidatePipeStructure flagged with GeometryEdited
            // while structure rows were being imported.
            UpdatePipeGeometries();
            // Fixes each pipe's NewStructureType and queues old structures and controllers for
            // deletion; connection points are checked against these final types.
            CheckPipeStructures();

            ICalveNiaTableImportInfo structureTableInfo;
            // The connection point table is imported only when it is among the source tables of
            // this import.
            if (m_sourceTables.TryGetValue(StructureConstants.ConnectionPoints.ELEMENT_NAME, out structureTableInfo))
            {
                ImportTable(structureTableInfo);
            }
            // Runs after CheckPipeStructures, which can add IDs to PipesToReset, so those pipes
            // are reset in the same pass.
            ResetPipeValues();

            // Manhole flags are compared only now, after every basin and outlet row has passed
            // ManholeElementCustomAction and recorded itself in the cache.
            CheckManholeStructures();
            // Deletions add their own common warnings, so they must run before
            // GenerateCommonWarnings converts the codes to messages.
            DeleteAllOldStructuresAndElements();
            GenerateCommonWarnings();
        }

        /// <summary>
        /// Runs the base initialisation first, then creates empty warning and deletion collections
        /// for this import; an import that calls Import without Init would find these fields null.
        /// </summary>
        protected override void Init(FOG.Interfaces.ICalveNiaDataImportDataSource source, ICalveNiaDataImportRuntimeParameters parameters, IFogProgressBar trackCancel)
        {
            base.Init(source, parameters, trackCancel);

            if (StructureAdapter == null)
            {
                throw new InvalidOperationException("Structure adapter is not specified");
            }
            StructureAdapter.Structure = Structure;
            m_commonWarnings = new List<HeImportWarnings>();
            m_structuresToDelete = new Dictionary<HePipeStructureType, HashSet<string>>();
            m_elementsToDelete = new Dictionary<HeManholeType, HashSet<string>>();

            m_qControllersToDelete = new HashSet<string>();
            m_hControllersToDelete = new HashSet<string>();
        }


        /// <summary>
        /// Row hook for pipes: returns false to skip the row. It rejects rows without an ID,
        /// feature rows with an empty shape and table rows whose manholes cannot be found. It marks
        /// missing levels and checks structure-type changes against source layers and the transfer
        /// mode. Table rows get a straight line between their manholes as geometry.
        /// </summary>
        protected virtual bool PipeCustomAction(IFogElement pipeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            // Reads the pipe ID through the ID field's index on the buffer being written, not from
            // the external source row.
            string pipeId = GdbUtils.GetRowValue(featureBuffer, pipeElement.Fields.IDField.ESRIIndex) as string;
            //все участки без иденитификатора игнорируются
            if (String.IsNullOrEmpty(pipeId))
            {
                return false;
            }
            string fromManholeId = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID) as string;
            string toManholeId = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID) as string;
            //все участки без геометрии игнорируются
            if ((externalRow is IFeature) && 
                (((IFeature) externalRow).Shape.IsNullOrEmpty()))
            {
                Warnings.Add(String.Format(Properties.Resources.PIPE_HAS_NO_GEOMETRY_TEMPLATE, pipeId));
                return false;
            }
            //случай когда участки не имеют геометрии и установленных верхних или нижних смотровых
            //кодов смотровых игнорируются (невозможно определить местоположение)
            if (String.IsNullOrEmpty(fromManholeId) || String.IsNullOrEmpty(toManholeId) || 
                !Cache.Manholes.ContainsId(fromManholeId) || !Cache.Manholes.ContainsId(toManholeId))
            {
                // A table row has no shape of its own, so without both cached manholes there is no
                // way to place it and it is rejected; a feature row keeps its own shape and is
                // imported with only a warning.
                if (!(externalRow is IFeature))
                {
                    Warnings.Add(String.Format(Properties.Resources.ERROR_COULD_NOT_IMPORT_PIPE_WITHOUT_GEOMETRY_NOR_MANHOLES_TEMPLATE,
                        pipeId));
                    return false;
                }
                Warnings.Add(String.Format(Properties.Resources.WARNING_PIPE_WITH_MISSING_MANHOLE_TEMPLATE, pipeId));
            }
            // Structure type of the buffer; HePipeStructureType.Pipe is passed to ToEnum as the
            // fallback value.
            int iMapStructureType = pipeElement.Fields.FindESRIIndex(HeStructureConstants.Pipes.STRUCTURE_TYPE);
            HePipeStructureType structureType = GdbUtils.GetRowValue(featureBuffer, iMapStructureType).ToEnum(HePipeStructureType.Pipe);
            // Plain pipes get their level status set to measure missed on each end whose level is
            // null, for example a row with only FROM_LEVEL filled gets TO_STATUS set to missed.
            if (structureType == HePipeStructureType.Pipe)
            {
                object topLevel = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.TO_LEVEL);
                if (CommonUtils.IsNull(topLevel))
                {
                    pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.TO_STATUS, fogMeasurementTypes.fMEASURE_MISSED);
                }
                object bottomLevel = pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.FROM_LEVEL);
                if (CommonUtils.IsNull(bottomLevel))
                {
                    pipeElement.SetRowValue(featureBuffer, StructureConstants.Pipes.FROM_STATUS, fogMeasurementTypes.fMEASURE_MISSED);
                }
            }
            else
            {
                /*если пытаемся добавить участок в структурный режиме или 
                 * добавить участок не соответствующий таблице структур в структурном режиме
                 * то игнорируем
                 * */
                string structTableName;
                // A row of any other structure type is accepted only when StructureAdapter finds a
                // source layer for that type among the imported tables.
                if (!IsLayerExists(structureType, out structTableName))
                {
                    // The code treats an OID of -1 as a row that is being added rather than
                    // updated, and picks the warning accordingly.
                    AddCommonWarning(((IRow)featureBuffer).OID == -1
                                         ? HeImportWarnings.CouldNotAddStructureWithoutLayer
                                         : HeImportWarnings.CouldNotUpdateStructureWithoutLayer);
                    return false;
                }
                if ((((IRow)featureBuffer).OID != -1))
                {
                    // For an existing row, IRowChanges.get_OriginalValue gives the structure type
                    // stored before this import wrote the buffer, so a change of type can be
                    // detected.
                    HePipeStructureType oldStructureType =
                        ((((IRowChanges)featureBuffer).get_OriginalValue(iMapStructureType))).ToEnum(
                            HePipeStructureType.Pipe);
                    if (structureType != oldStructureType)
                    {
                        // Update mode never changes the structure type of an existing pipe; the
                        // row is skipped with a warning.
                        if (m_transferMode == ImportDataTransferMode.Update)
                        {
                            AddCommonWarning(HeImportWarnings.CouldNotAddStructureInUpdateMode);
                            return false;
                        }
                        // Queued so ResetPipeValues later overwrites the fields that the old type
                        // used and writes the new type.
                        PipesToReset.Add(pipeId);
                        // The warning about pipes becoming structures is raised only when the old
                        // type was a plain pipe.
                        if (oldStructureType == HePipeStructureType.Pipe)
                        {
                            AddCommonWarning(HeImportWarnings.SomePipesWereTurnedToStructure);
                        }
                    }
                }
            }
            //для случая когда участок без геометрии у него описаны верхняя и нижняя смотровые
            //был удален или заново создан в обоих случаях геометрию нужно создать или изменить заново
            if (!(externalRow is IFeature))
            {
                FOG.Interfaces.IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                ImportManholeInfo fromManhole = Cache.TryGetManhole(pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID) as string);
                ImportManholeInfo toManhole = Cache.TryGetManhole(pipeElement.GetRowValue(featureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID) as string);
                // Two-point line from the upper to the lower manhole, built in the manholes'
                // spatial reference and projected into the pipes' reference.
                IPolyline pipeGeometry = GeometryUtils.CreatePolyline(new[]{GeometryUtils.CreatePoint(fromManhole.X, fromManhole.Y, manholesElement.ESRISpatialReference),
                        GeometryUtils.CreatePoint(toManhole.X, toManhole.Y, manholesElement.ESRISpatialReference)});
                featureBuffer.Shape = GeometryUtils.Project(pipeGeometry, pipeElement.ESRISpatialReference);
            }
            return true;
        }
        
        /// <summary>
        /// Builds a pipe info from the buffer and caches it; throws when the cache does not exist
        /// yet, and returns the info uncached when its ID is null or empty.
        /// </summary>
        protected ImportPipeInfo CachePipe(IFeatureBuffer pipeFeatureBuffer)
        {
            if(Cache == null)
            {
                throw new InvalidOperationException("Cache is not initialized");
            }
            ImportPipeInfo pipeInfo = GetPipeInfo(pipeFeatureBuffer);
            if (!String.IsNullOrEmpty(pipeInfo.ID))
            {
                Cache.AddPipe(pipeInfo);
            }
            return pipeInfo;
        }

        /// <summary>
        /// Row hook for pipe structure layers. It rejects rows without an ID or with unknown
        /// manholes, and finds or creates the owning pipe. It records the new structure type and,
        /// when the manholes changed, the new pipe endpoints. Then it places the structure feature
        /// between its two manholes.
        /// </summary>
        protected virtual bool ValidatePipeStructure(IFogElement fogElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            PipeStructure pipeStructure = StructureAdapter.ReadPipeStructure(fogElement, featureBuffer);
            if (String.IsNullOrEmpty(pipeStructure.Id))
            {
                AddCommonWarning(HeImportWarnings.CouldNotAddStructureWithoudId);
                return false;
            }
            if (pipeStructure.IsUpperOrLowerManholeIdInvalid)
            {
                AddCommonWarning(HeImportWarnings.CouldNotAddStructureWithoudUpperOrLowerManhole);
                return false;
            }
            // Both manhole IDs must be present in the cache, which means they were known or
            // imported earlier in this import.
            ImportManholeInfo fromManhole = Cache.TryGetManhole(pipeStructure.FromManholeId);
            ImportManholeInfo toManhole = Cache.TryGetManhole(pipeStructure.ToManholeId);
            if ((fromManhole == null) || (toManhole == null))
            {
                AddCommonWarning(HeImportWarnings.CouldNotAddStructureWithoudUpperOrLowerManhole);
                return false;
            }
            HeImportPipeInfo ehPipeInfo = (HeImportPipeInfo)Cache.TryGetPipe(pipeStructure.Id);
            if (ehPipeInfo == null)
            {
                // A structure whose pipe is not cached gets a new pipe in every mode except
                // Update, where the row is rejected.
                if (m_transferMode != ImportDataTransferMode.Update)
                {
                    CreateNewPipe(pipeStructure.Type, pipeStructure.Id, fromManhole, toManhole);
                    // Read back from the cache, where CreateNewPipe stored the new info; the ID is
                    // known to be non-empty here, so it was added.
                    ehPipeInfo = (HeImportPipeInfo)Cache.TryGetPipe(pipeStructure.Id);
                    // This warning is raised only when the source workspace is a geodatabase.
                    if (m_sourceWorkspace.WorkspaceType == ImportWorkspaceType.Geodatabase)
                    {
                        AddCommonWarning(HeImportWarnings.SomeGDBStructuresDidNotHavePipeInSource);
                    }
                }
                else
                {
                    AddCommonWarning(HeImportWarnings.CouldNotAddStructureWithoutPipe);
                    return false;
                }
            }
            else
            {
                // A structure type that differs from the pipe's original one queues the pipe for a
                // field reset.
                if (ehPipeInfo.OriginalStructureType != pipeStructure.Type)
                {
                    // The pipe-became-structure warning is limited to pipes that were plain pipes
                    // and existed before this import, since the status lacks the New flag.
                    if ((ehPipeInfo.OriginalStructureType == HePipeStructureType.Pipe) &&
                        ((ehPipeInfo.Status & ObjectImportStatus.New) != ObjectImportStatus.New))
                    {
                        AddCommonWarning(HeImportWarnings.SomePipesWereTurnedToStructure);
                    }
                    PipesToReset.Add(ehPipeInfo.ID);

                }
                ehPipeInfo.NewStructureType = pipeStructure.Type;
                //если новая или пересозданная линия
                if ((ehPipeInfo.Status & ObjectImportStatus.New) != ObjectImportStatus.New)
                {
                    // For a pipe not created in this import, a change of either manhole ID moves
                    // its endpoints to the manholes' coordinates and sets GeometryEdited, which
                    // UpdatePipeGeometries applies after the base import.
                    if ((pipeStructure.FromManholeId != ehPipeInfo.FromId) ||
                        (pipeStructure.ToManholeId != ehPipeInfo.ToId))
                    {
                        ehPipeInfo.StartX = fromManhole.X;
                        ehPipeInfo.StartY = fromManhole.Y;
                        ehPipeInfo.EndX = toManhole.X;
                        ehPipeInfo.EndY = toManhole.Y;
                        ehPipeInfo.Status |= ObjectImportStatus.GeometryEdited;
                    }
                }
            }
            // CheckPipeStructures reads this flag to decide whether the pipe's old structure
            // record can be deleted.
            ehPipeInfo.StructureWasImported = true;
            //переписываем геометрию всех участков с геометрией в любом случае,
            //чтобы регенерировать геометрию для перепривязанных участков

            IPoint middlePoint = GeometryUtils.CreatePoint(
                (fromManhole.X + toManhole.X) / 2
                , (fromManhole.Y + toManhole.Y) / 2
                , Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference);
            // The structure point is the midpoint of the two manholes, e.g. manholes at (100, 200)
            // and (300, 400) give (200, 300), computed in the manholes' reference and projected
            // into the structure element's reference.
            featureBuffer.Shape = GeometryUtils.Project(middlePoint, fogElement.ESRISpatialReference);
            return true;
        }

        /// <summary>
        /// Inserts a new pipe feature running straight from the upper to the lower manhole and adds
        /// its info to the cache, marked as New with its structure already imported.
        /// </summary>
        protected void CreateNewPipe(HePipeStructureType structureType, string pipeId, 
            ImportManholeInfo fromManhole, ImportManholeInfo toManhole)
        {
            IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            ISpatialReference manholesSpatialReference = Structure[StructureConstants.Manholes.ELEMENT_NAME].
                ESRISpatialReference; 
            // An insert cursor is opened for this single pipe and closed when the using block
            // ends.
            using (FOGCursor featureCursor = FOGCursor.MakeInsertCursor(pipesElement.ESRIFeatureClass))
            {
                IFeatureBuffer pipeFeatureBuffer = GdbUtils.CreateFeatureBuffer(pipesElement.ESRIFeatureClass);
                IPoint fromPoint = GeometryUtils.CreatePoint(fromManhole.X, 
                    fromManhole.Y, manholesSpatialReference);
                IPoint toPoint = GeometryUtils.CreatePoint(toManhole.X, toManhole.Y, manholesSpatialReference);
                IPolyline pipeGeometry = GeometryUtils.CreatePolyline(new[]{fromPoint, toPoint});
                pipeFeatureBuffer.Shape = GeometryUtils.Project(pipeGeometry, pipesElement.ESRISpatialReference);
                // Non-pipe structure types start with the adapter's reset values, the same values
                // ResetPipeValues writes to pipes that change type.
                if (structureType != HePipeStructureType.Pipe)
                {
                    /*ставим дефолтное заглушку значений на случай если новые поля 
                      * со значениями недопустимыми по смыслу
                      * для участков определенного типа
                      * если в установке участка есть ошибки мы
                      * будем их исправлять позже*/
                    var valuesToReset = GetNecessaryFieldsForResetPipeValues();
                    foreach (KeyValuePair<FOG.Interfaces.IFogField,object> pair in valuesToReset)
                    {
                        GdbUtils.SetRowValue(pipeFeatureBuffer, pair.Key.ESRIIndex, pair.Value);
                    }
                }
                pipesElement.SetRowValue(pipeFeatureBuffer, StructureConstants.Pipes.PIPE_ID, pipeId);
                pipesElement.SetRowValue(pipeFeatureBuffer, StructureConstants.Pipes.FROM_MANHOLE_ID, fromManhole.ID);
                pipesElement.SetRowValue(pipeFeatureBuffer, StructureConstants.Pipes.TO_MANHOLE_ID, toManhole.ID);
                pipesElement.SetRowValue(pipeFeatureBuffer, HeStructureConstants.Pipes.STRUCTURE_TYPE, structureType);

                //наполняем кеш по новосозданному участку
                Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(pipeFeatureBuffer, pipesElement.ESRIFeatureClass);
                HeImportPipeInfo cashedPipeInfo = (HeImportPipeInfo)PipeInfoFactory.Create(pipesElement, pipeFeatureBuffer);
                // The New status stops ValidatePipeStructure from moving this pipe's endpoints and
                // stops the pipe-became-structure warning from being raised for it.
                cashedPipeInfo.Status = ObjectImportStatus.New;
                cashedPipeInfo.NewStructureType = cashedPipeInfo.OriginalStructureType;
                // Copying the before-flags into the imported flags keeps CheckPipeStructures from
                // queuing controller deletions for this pipe: a controller that existed is marked
                // as imported, and a missing one as not present before.
                cashedPipeInfo.HasImportedHController = cashedPipeInfo.HasHControllerBefore;
                cashedPipeInfo.HasImportedQController = cashedPipeInfo.HasQControllerBefore;
                cashedPipeInfo.StructureWasImported = true;
                if (Cache == null)
                {
                    throw new InvalidOperationException("Cache is not initialized");
                }
                // Only pipes with a non-empty ID are cached, the same rule as CachePipe.
                if (!String.IsNullOrEmpty(cashedPipeInfo.ID))
                {
                    Cache.AddPipe(cashedPipeInfo);
                }
                // The buffer is inserted after its info is cached and then released.
                featureCursor.InsertFeature(pipeFeatureBuffer);
                CommonUtils.ReleaseComObject(pipeFeatureBuffer);
            }
        }

        /// <summary>
        /// Rewrites the shape of every stored pipe whose cached info has GeometryEdited, as a line
        /// from (StartX, StartY) to (EndX, EndY) in the manholes' reference, projected into the
        /// pipes' reference.
        /// </summary>
        private void UpdatePipeGeometries()
        {
            // The update cursor is skipped entirely when no cached pipe is flagged.
            if (NeedUpdatePipesGeometries())
            {
                FOG.Interfaces.IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                ISpatialReference manholesSpatialReference = Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRISpatialReference;
                FOG.Interfaces.IFogField pipeId = pipesElement.Fields.IDField;
                // Only pipes with a non-null ID are visited, since rows without an ID cannot be
                // matched to a cache entry.
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(String.Empty, String.Format("{0} IS NOT NULL", pipeId.ESRIName));
                using (FOGCursor pipeCursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRIFeatureClass, queryFilter))
                {
                    foreach (IFeature currentPipeFeature in pipeCursor.Features)
                    {
                        string currentPipeId = currentPipeFeature.Value[pipeId.ESRIIndex] as string;
                        ImportPipeInfo pipeInfo = Cache.TryGetPipe(currentPipeId);
                        if (pipeInfo != null)
                        {
                            if (pipeInfo.Status.HasFlag(ObjectImportStatus.GeometryEdited))
                            {
                                IPolyline pipeGeometry = GeometryUtils.CreatePolyline(new[]{
                                    GeometryUtils.CreatePoint(pipeInfo.StartX, pipeInfo.StartY, manholesSpatialReference),
                                    GeometryUtils.CreatePoint(pipeInfo.EndX, pipeInfo.EndY, manholesSpatialReference)});
                                currentPipeFeature.Shape = GeometryUtils.Project(pipeGeometry, pipesElement.ESRISpatialReference);
                                // Only flagged rows are written back; other rows pass through the
                                // cursor unchanged.
                                pipeCursor.UpdateCurrent();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the adapter's reset fields on every stored pipe whose ID is in
        /// m_pipesToReset, and writes the cached NewStructureType to pipes that are cached.
        /// </summary>
        protected void ResetPipeValues()
        {
            // A null set, which happens when nothing was queued or after FinalizeImport, and an
            // empty set both skip the query.
            if ((m_pipesToReset != null) && (m_pipesToReset.Count > 0))
            {
                Dictionary<FOG.Interfaces.IFogField, object> wrongValuesReplacers = GetNecessaryFieldsForResetPipeValues();
                IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogField pipeIdField = pipesElement.Fields.IDField;
                IFogField pipeStructureField = pipesElement.Fields[HeStructureConstants.Pipes.STRUCTURE_TYPE];
                string fieldsList = FOGCursor.MakeFieldsList(wrongValuesReplacers.Keys.Select(fogField => fogField.ESRIName).ToArray());
                // Selects the queued pipes with an IN clause on the ID field built from the whole
                // set, so one cursor covers every pipe to reset.
                string whereClause = String.Format("{0} IN ({1})", pipeIdField.ESRIName, FOGCursor.CreateCommaSeparatedList(m_pipesToReset, true));
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fieldsList, whereClause);
                using (FOGCursor pipesCursor = FOGCursor.MakeUpdateCursor(pipesElement.ESRITable, queryFilter))
                {
                    foreach (IRow pipeRow in pipesCursor.Rows)
                    {
                        var currentPipeId = (string)(GdbUtils.GetRowValue(pipeRow, pipeIdField.ESRIIndex));
                        // Every selected row gets every reset value, whatever its old or new type.
                        foreach (var pair in wrongValuesReplacers)
                        {
                            GdbUtils.SetRowValue(pipeRow, pair.Key.ESRIIndex, pair.Value);
                        }
                        HeImportPipeInfo pipeInfo = (HeImportPipeInfo)Cache.TryGetPipe(currentPipeId);
                        if (pipeInfo != null)
                        {
                            // The structure type is written as a short value; pipes missing from
                            // the cache keep their stored type.
                            GdbUtils.SetRowValue(pipeRow, pipeStructureField.ESRIIndex, (short)pipeInfo.NewStructureType);
                        }
                        pipesCursor.UpdateCurrent();
                    }
                }
                // The filter is released after the cursor's using block has closed the cursor.
                global::FOG.Common.CommonUtils.ReleaseComObject(queryFilter);
            }
        }

        /// <summary>
        /// Reset values come from StructureAdapter as a map from field to value; CreateNewPipe and
        /// ResetPipeValues write the same map.
        /// </summary>
        protected Dictionary<FOG.Interfaces.IFogField, object> GetNecessaryFieldsForResetPipeValues()
        {
            return StructureAdapter.GetNecessaryFieldsForResetPipeValues();
        }

        /// <summary>
        /// True when at least one cached pipe has the GeometryEdited flag; an empty cache gives
        /// false.
        /// </summary>
        private Boolean NeedUpdatePipesGeometries()
        {
            return Cache.Pipes.Any(pipe => ((pipe.Status & ObjectImportStatus.GeometryEdited) == ObjectImportStatus.GeometryEdited));
        }

        /// <summary>
        /// Fills the length field from the geometry only when the source table's field map has no
        /// entry for it, so a mapped length is kept. A copy of the shape is used, leaving the
        /// buffer's own shape in its stored reference. The length is taken after projecting to the
        /// structure's calculation spatial reference.
        /// </summary>
        protected void CalculatePipeLength(IFogElement pipeElement, IFeatureBuffer pipeFeatureBuffer)
        {
            ICalveNiaTableImportInfo pipeTableInfo = m_sourceTables[pipeElement.InternalName];
            IFogField lengthField = pipeElement.Fields[StructureConstants.Pipes.LENGTH];
            if (!pipeTableInfo.Map.ContainsKey(lengthField.ESRIName))
            {
                IGeometry geometry = pipeFeatureBuffer.Shape;
                // A buffer without a shape keeps its length value unchanged.
                if (geometry != null)
                {
                    var polyLineGeometry = (IPolyline)geometry.CreateCopy();
                    GeometryUtils.Project(polyLineGeometry, Structure.CalculationSpatialReference);
                    pipeFeatureBuffer.set_Value(lengthField.ESRIIndex, polyLineGeometry.Length);
                }
            }
        }

        /// <summary>
        /// Row hook for manholes: rejects rows without a manhole ID and feature rows with an empty
        /// shape, marks missing top or bottom levels as measure missed, and gives table rows a
        /// point built from their X and Y coordinate fields.
        /// </summary>
        protected virtual bool ManholeCustomAction(IFogElement manholeElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            string manholeId = manholeElement.GetRowValue(featureBuffer, StructureConstants.Manholes.MANHOLE_ID) as string;
            //все смотровые без кода игнорируются
            if (String.IsNullOrEmpty(manholeId))
            {
                return false;
            }
            //все смотровые без геометрии игнорируются
            if ((externalRow is IFeature) &&
                ((IFeature)externalRow).Shape.IsNullOrEmpty())
            {
                Warnings.Add(String.Format(Properties.Resources.MANHOLE_HAS_NO_GEOMETRY_TEMPLATE, manholeId));
                return false;
            }
            // Each null level only affects its own status field, so a row with a top level but no
            // bottom level gets only BOTTOM_STATUS set to missed.
            object topLevel = manholeElement.GetRowValue(featureBuffer, StructureConstants.Manholes.TOP_LEVEL);
            if (CommonUtils.IsNull(topLevel))
            {
                manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.TOP_STATUS, fogMeasurementTypes.fMEASURE_MISSED);
            }
            object bottomLevel = manholeElement.GetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_LEVEL);
            if (CommonUtils.IsNull(bottomLevel))
            {
                manholeElement.SetRowValue(featureBuffer, StructureConstants.Manholes.BOTTOM_STATUS, fogMeasurementTypes.fMEASURE_MISSED);
            }
            /*для случая когда смотровая без геометрии но с указанием Х и У координат геометрию
              нужно сгенерить по точкам отсчета*/
            if (!(externalRow is IFeature))
            {
                // Coordinates are read from the buffer's X and Y fields, located by name through
                // FindESRIIndex.
                object x = featureBuffer.get_Value(manholeElement.Fields.FindESRIIndex(StructureConstants.Manholes.X_COORD));
                object y = featureBuffer.get_Value(manholeElement.Fields.FindESRIIndex(StructureConstants.Manholes.Y_COORD));
                if ((!CommonUtils.IsNull(x)) && (!CommonUtils.IsNull(y)))
                {
                    // The casts need both values to be boxed doubles; they are read as coordinates
                    // in the manholes element's spatial reference and projected into the element's
                    // reference.
                    IPoint geometry = GeometryUtils.CreatePoint((double)x,
                                                                (double)y, m_defaultSpatialReference);
                    featureBuffer.Shape = GeometryUtils.Project(geometry, manholeElement.ESRISpatialReference);
                }
                else
                {
                    // Without both coordinates the row is kept only if the buffer already has a
                    // shape; otherwise it is skipped with a warning naming the manhole.
                    if (featureBuffer.Shape == null)
                    {
                        // Если нет геометрии и не указана координата Х или Y, то игнорируем
                        Warnings.Add(String.Format(FOG.Project.DorneTia.Properties.Resources.COULD_NOT_ADD_MANHOLE_WITHOUT_COORDINATES, manholeId));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shared handler for basins, outlets and other manhole-attached elements. The element's ID
        /// field holds the owning manhole's ID, and the manhole must already be cached. Basins and
        /// outlets each set their own flag and mark the other as false only when it is not already
        /// true.
        /// </summary>
        protected virtual bool ManholeElementCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer, IRow extenrnalRow)
        {
            // The owning manhole is found in the cache through the element's ID value; elements
            // whose manhole was not cached are rejected with one common warning.
            string fromManholeId = (string)GdbUtils.GetRowValue(featureBuffer, fogElement.Fields.IDField.ESRIIndex);
            ImportManholeInfo fromManhole = Cache.TryGetManhole(fromManholeId);
            if (fromManhole == null)
            {
                AddCommonWarning(HeImportWarnings.CannotImportElementWithoutManhole);
                return false;
            }
            if (fogElement.InternalName == HeStructureConstants.Basins.ELEMENT_NAME)
            {
                fromManhole.HasImportedBasin = true;
                // Comparing the nullable flag with true turns null into false and leaves true or
                // false unchanged, e.g. null becomes false, so the manhole records that its outlet
                // was considered but not imported.
                fromManhole.HasImportedOutlet = fromManhole.HasImportedOutlet == true;
            }
            else if (fogElement.InternalName == HeStructureConstants.Outlets.ELEMENT_NAME)
            {
                fromManhole.HasImportedOutlet = true;
                fromManhole.HasImportedBasin = fromManhole.HasImportedBasin == true;
            }
            else
            {
                // Any element other than a basin is counted as an outlet for its manhole.
                fromManhole.HasImportedOutlet = true;
                fromManhole.HasImportedBasin = fromManhole.HasImportedBasin == true;
            }
            /*для случая когда смотровой элемент без геометрии у него генерим
              точку по установленным координатам смотровой*/
            if (featureBuffer.Shape == null)
            {
                // An element without a shape is placed at its manhole's coordinates, projected
                // from the manholes' reference into the element's reference.
                IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IPoint fromManholeGeometry = GeometryUtils.CreatePoint(fromManhole.X,
                    fromManhole.Y, manholesElement.ESRISpatialReference);
                featureBuffer.Shape = GeometryUtils.Project(fromManholeGeometry, fogElement.ESRISpatialReference);
            }
            return true;
        }

        /// <summary>
        /// When the source has manholes but neither basins nor outlets, only warnings are raised,
        /// and none in Update mode. Manhole flags are not touched, because no element table says
        /// what the manholes now own. In every other case, warnings are raised and the flags are
        /// updated.
        /// </summary>
        protected void CheckManholeStructures()
        {
            if ((m_sourceTables.ContainsKey(StructureConstants.Manholes.ELEMENT_NAME))
                && (!m_sourceTables.ContainsKey(HeStructureConstants.Basins.ELEMENT_NAME))
                && (!m_sourceTables.ContainsKey(HeStructureConstants.Outlets.ELEMENT_NAME)))
            {
                if (m_transferMode != ImportDataTransferMode.Update)
                {
                    AddManholeWarnings();
                }
                return;
            }
            AddManholeWarnings();
            UpdateManholesTypes();
        }

        /// <summary>
        /// Walks the stored manholes with a non-null ID and compares what each had before with what
        /// the import recorded, setting the STORAGE and OUTLET flags and queuing elements for
        /// deletion; rows are written back when dataIsChanged is set.
        /// </summary>
        private void UpdateManholesTypes()
        {
            FOG.Interfaces.IFogElement fogElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            FOG.Interfaces.IFogField idField = (fogElement.Fields).IDField;
            // These three flags tell which of the manhole, basin and outlet tables are among the
            // imported source tables.
            bool manholesTable = m_sourceTables.ContainsKey(StructureConstants.Manholes.ELEMENT_NAME);
            bool basinsTable = m_sourceTables.ContainsKey(HeStructureConstants.Basins.ELEMENT_NAME);
            bool outletsTable = m_sourceTables.ContainsKey(HeStructureConstants.Outlets.ELEMENT_NAME);
            Boolean dataIsChanged = false;
            // The filter requests only the ID, STORAGE and OUTLET fields, the only ones read or
            // written below.
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                                        FogQueryConstructor.MakeFieldsList(fogElement, true, false,
                                        idField.InternalName, HeStructureConstants.Manholes.STORAGE, HeStructureConstants.Manholes.OUTLET),
                                        FogQueryConstructor.FieldIsNotNull(idField.ESRIName));
            using (var updateCursor = FOGCursor.MakeUpdateCursor(fogElement.ESRIFeatureClass, queryFilter))
            {
                foreach (IFeature smevFeature in updateCursor.Features)
                {
                    var manholeId = fogElement.GetRowValue<string>(smevFeature, idField.InternalName);
                    if (!String.IsNullOrEmpty(manholeId))
                    {
                        ImportManholeInfo manholeCacheInfo = Cache.TryGetManhole(manholeId);
                        if (manholeCacheInfo != null)
                        {
                            // Outside Update mode, a manhole that gained a basin or outlet in this
                            // import, meaning the imported flag is true and none existed before,
                            // gets the matching STORAGE or OUTLET flag set to true.
                            if (m_transferMode != ImportDataTransferMode.Update)
                            {
                                dataIsChanged |= !manholeCacheInfo.HasBasinBefore && 
                                    (manholeCacheInfo.HasImportedBasin != null) && (manholeCacheInfo.HasImportedBasin.Value) ||
                                    !manholeCacheInfo.HasOutletBefore && 
                                    (manholeCacheInfo.HasImportedOutlet != null) && (manholeCacheInfo.HasImportedOutlet.Value);
                                if(dataIsChanged)
                                {
                                    if (manholeCacheInfo.HasImportedBasin != null && manholeCacheInfo.HasImportedBasin == true)
                                    {
                                        fogElement.SetRowValue(smevFeature, HeStructureConstants.Manholes.STORAGE, true);
                                    }
                                    if (manholeCacheInfo.HasImportedOutlet != null && manholeCacheInfo.HasImportedOutlet == true)
                                    {
                                        fogElement.SetRowValue(smevFeature, HeStructureConstants.Manholes.OUTLET, true);
                                    }
                                }
                            }
                            // Outside Concatenate mode, and only when the manholes table was
                            // imported, a basin or outlet that existed before is dropped if the
                            // import marked it explicitly false and that element's table was
                            // imported; a null flag keeps the element.
                            if (m_transferMode != ImportDataTransferMode.Concatenate)
                            {
                                if (manholesTable)
                                {
                                    dataIsChanged |= manholeCacheInfo.HasBasinBefore
                                        && (manholeCacheInfo.HasImportedBasin != null && manholeCacheInfo.HasImportedBasin == false
                                        && basinsTable)
                                        ||
                                        manholeCacheInfo.HasOutletBefore
                                        && (manholeCacheInfo.HasImportedOutlet != null && manholeCacheInfo.HasImportedOutlet == false
                                        && outletsTable);
                                    if(dataIsChanged)
                                    {
                                        if (manholeCacheInfo.HasBasinBefore && manholeCacheInfo.HasImportedBasin != null && manholeCacheInfo.HasImportedBasin == false)
                                        {
                                            if (basinsTable)
                                            {
                                                HashSet<string> basinManholes;
                                                // The per-type set is created on first use.
                                                if (!m_elementsToDelete.TryGetValue(HeManholeType.Basin, out basinManholes))
                                                {
                                                    m_elementsToDelete[HeManholeType.Basin] = basinManholes = new HashSet<string>();
                                                }
                                                basinManholes.Add(manholeId);
                                                // The manhole is queued for basin deletion and its
                                                // STORAGE flag is cleared in the same step.
                                                fogElement.SetRowValue(smevFeature, HeStructureConstants.Manholes.STORAGE, false);
                                            }
                                        }
                                        if (manholeCacheInfo.HasOutletBefore && manholeCacheInfo.HasImportedOutlet != null && manholeCacheInfo.HasImportedOutlet == false)
                                        {
                                            if (outletsTable)
                                            {
                                                HashSet<string> outletManholes;
                                                if (!m_elementsToDelete.TryGetValue(HeManholeType.Outlet, out outletManholes))
                                                {
                                                    m_elementsToDelete[HeManholeType.Outlet] = outletManholes = new HashSet<string>();
                                                }
                                                outletManholes.Add(manholeId);
                                                fogElement.SetRowValue(smevFeature, HeStructureConstants.Manholes.OUTLET, false);
                                            }
                                        }
                                    }
                                }
                            }
                            if (dataIsChanged)
                            {
                                updateCursor.UpdateCurrent();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises at most one warning: it stops at the first manhole that should have a basin or
        /// outlet and for which the import found none while none existed before. With no basins
        /// table, the warning depends on whether an outlets table was imported, and outlets mirror
        /// this. Otherwise Update mode gets its own warning.
        /// </summary>
        private void AddManholeWarnings()
        {
            Boolean basinsTable = m_sourceTables.ContainsKey(HeStructureConstants.Basins.ELEMENT_NAME);
            Boolean outletsTable = m_sourceTables.ContainsKey(HeStructureConstants.Outlets.ELEMENT_NAME);
            foreach (ImportManholeInfo manholeInfo in Cache.Manholes)
            {
                if (manholeInfo.ShouldHasBasin)
                {
                    // A null imported flag means the element was never considered and raises
                    // nothing; only an explicit false does.
                    if ((manholeInfo.HasImportedBasin != null) && (!manholeInfo.HasImportedBasin.Value) && (!manholeInfo.HasBasinBefore))
                    {
                        if (!basinsTable)
                        {
                            AddCommonWarning(outletsTable
                                                 ? HeImportWarnings.CouldNotAddManholeElementWithoutLayer
                                                 : HeImportWarnings.SomeManholesShouldContainStructure);
                        }
                        else
                            if (m_transferMode == ImportDataTransferMode.Update)
                        {
                            AddCommonWarning(HeImportWarnings.CouldNotAddManholeElementInUpdateMode);
                        }
                        else
                        {
                            AddCommonWarning(HeImportWarnings.SomeManholesShouldContainStructure);
                        }
                        return;
                    }
                }
                if (manholeInfo.ShouldHasOutlet)
                {
                    if ((manholeInfo.HasImportedOutlet != null) && (!manholeInfo.HasImportedOutlet.Value) && (!manholeInfo.HasOutletBefore))
                    {
                        if (!outletsTable)
                        {
                            AddCommonWarning(basinsTable
                                                 ? HeImportWarnings.CouldNotAddManholeElementWithoutLayer
                                                 : HeImportWarnings.SomeManholesShouldContainStructure);
                        }
                        else if (m_transferMode == ImportDataTransferMode.Update)
                        {
                            AddCommonWarning(HeImportWarnings.CouldNotAddManholeElementInUpdateMode);
                        }
                        else
                        {
                            AddCommonWarning(HeImportWarnings.SomeManholesShouldContainStructure);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Basin rows pass the shared manhole element checks first; only then does StructureAdapter
        /// adjust the basin's levels on the buffer.
        /// </summary>
        protected virtual bool BasinCustomAction(IFogElement basinElement, IFeatureBuffer featureBuffer, IRow externalRow)
        {
            if (!ManholeElementCustomAction(basinElement, featureBuffer, externalRow))
            {
                return false;
            }
            StructureAdapter.AdjustBasinLevels(basinElement, featureBuffer);
            return true;
        }

        /// <summary>
        /// True for the four manhole types that include an outlet, one-way or not, with or without
        /// a basin.
        /// </summary>
        protected bool TypeToOutlet(HeManholeType type)
        {
            return ((type == HeManholeType.OneWayOutlet) || (type == HeManholeType.OneWayOutletAndBasin)
                || (type == HeManholeType.Outlet) || (type == HeManholeType.OutletAndBasin));
        }

        /// <summary>
        /// True for the three manhole types that include a basin.
        /// </summary>
        protected bool TypeToStorage(HeManholeType type)
        {
            return ((type == HeManholeType.Basin) || (type == HeManholeType.OneWayOutletAndBasin)
                    || (type == HeManholeType.OutletAndBasin));
        }

        /// <summary>
        /// Accepts a connection point only when its pipe is cached and is a plain pipe after the
        /// import. That means its new type is Pipe, or its new type is still 0 while its original
        /// type is Pipe. Points of structures and unknown pipes are skipped.
        /// </summary>
        protected bool ConnectionPointsCustomAction(IFogElement fogElement, IFeatureBuffer featureBuffer)
        {
            string pipeId = (string)fogElement.GetRowValue(featureBuffer, fogElement.Fields.IDFieldName);
            HeImportPipeInfo pipeInfo = (HeImportPipeInfo)Cache.TryGetPipe(pipeId);
            return ((pipeInfo != null) && ((pipeInfo.NewStructureType == HePipeStructureType.Pipe)
                || ((short)pipeInfo.NewStructureType == 0 && (pipeInfo.OriginalStructureType == HePipeStructureType.Pipe))));
        }

        /// <summary>
        /// Runs the base finalisation, then drops the reset set and disposes the shared connection
        /// point dataset so the next import starts fresh.
        /// </summary>
        protected override void FinalizeImport()
        {
            base.FinalizeImport();
            m_pipesToReset = null;
            // Closes the connection point insert cursor, so the points inserted are written.
            if (m_connectionPointDataset != null)
            {
                m_connectionPointDataset.Dispose();
                m_connectionPointDataset = null;
            }
        }

        /// <summary>
        /// Imports the rows of the source connection table (when it is among the imported
        /// tables) into the structure's connection table, creating the connection points of their
        /// pipes; its warnings are added to the import warnings.
        /// </summary>
        protected void ImportConnections()
        {
            // When the connection table is not among the source tables, TryGetValue leaves the
            // options null and the importer receives null.
            ICalveNiaTableImportInfo connectionTableInfo;
            m_sourceTables.TryGetValue(StructureConstants.ConnectionTable.ELEMENT_NAME, out connectionTableInfo);
            // The connections importer shares this import's cache and connection point dataset, so
            // points it creates are seen by later users of the dataset.
            using (var connectionsImporter = new HeConnectionsImporter
                                                 {
                                                     Structure = Structure,
                                                     ConnectionTableImportOptions = connectionTableInfo,
                                                     TransferMode = m_transferMode,
                                                     ProgressBar = m_trackCancel,
                                                     Cache = Cache,
                                                     ConnectionPointDataset = ConnectionPointDataset
                                                 })
            {
                connectionsImporter.ImportConnections();
                Warnings.AddRange(connectionsImporter.Warnings);
            }
        }

        /// <summary>
        /// Drops the connection rows read so far, so the next use reads the connection table
        /// again (after its rows were deleted).
        /// </summary>
        protected void ResetConnections()
        {
            ConnectionPointDataset.ResetConnections();
        }

        /// <summary>
        /// Warnings are deduplicated by a linear search; the order of first addition is the order
        /// of the final messages.
        /// </summary>
        protected void AddCommonWarning(HeImportWarnings warning)
        {
            if (!m_commonWarnings.Contains(warning))
            {
                m_commonWarnings.Add(warning);
            }
        }

        /// <summary>
        /// Asks StructureAdapter for the source layer of a structure type; an empty or null name
        /// means there is none, and the name is still returned through the out parameter.
        /// </summary>
        protected Boolean IsLayerExists(HePipeStructureType structureType, out string layerName)
        {
            layerName = StructureAdapter.GetLayerNameIfExists(structureType, m_sourceTables);
            return !String.IsNullOrEmpty(layerName);
        }

        /// <summary>
        /// Settles each cached pipe. When a structure type changed away from a non-pipe original,
        /// the old structure is deleted if the new one was imported, or if a layer for the old type
        /// was imported with the pipe table outside Concatenate mode. Otherwise the original type
        /// is kept and the pipe is reset. Controllers that were explicitly not imported are also
        /// queued for deletion.
        /// </summary>
        private void CheckPipeStructures()
        {
            List<string> pipeWereNotImported = new List<string>();
            bool modeNotConc = m_transferMode != ImportDataTransferMode.Concatenate;
            bool pipeTableIsPresented = m_sourceTables.ContainsKey(FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME);
            foreach (HeImportPipeInfo smevPipe in Cache.Pipes)
            {
                // Only changes from an existing structure type to a set new type count here; a new
                // type of 0 counts as not set and is skipped.
                if (smevPipe.OriginalStructureType != smevPipe.NewStructureType && 
                    smevPipe.OriginalStructureType != HePipeStructureType.Pipe && 
                    (short)smevPipe.NewStructureType != 0)
                {
                    string layerName;
                    if (((smevPipe.StructureWasImported) || 
                        (pipeTableIsPresented && IsLayerExists(smevPipe.OriginalStructureType, out layerName) && modeNotConc)))
                    {
                        var pipeTypeToDelete = smevPipe.OriginalStructureType;
                        HashSet<string> pipesToDelete;
                        if (!m_structuresToDelete.TryGetValue(pipeTypeToDelete, out pipesToDelete))
                        {
                            m_structuresToDelete[pipeTypeToDelete] = pipesToDelete = new HashSet<string>();
                        }
                        pipesToDelete.Add(smevPipe.ID);
                        // If the structure row itself was not imported, the pipe turns back into a
                        // plain pipe and is listed for the batch update below.
                        if (!smevPipe.StructureWasImported)
                        {
                            pipeWereNotImported.Add(smevPipe.ID);
                            smevPipe.NewStructureType = HePipeStructureType.Pipe;
                        }
                    }
                    else
                    {
                        // The original type is restored and the pipe queued for reset, which
                        // writes that type and the reset values.
                        smevPipe.NewStructureType = smevPipe.OriginalStructureType;
                        PipesToReset.Add(smevPipe.ID);
                    }
                }
                if (smevPipe.HasHControllerBefore)
                {
                    // A null imported flag leaves the controller in place; only an explicit false
                    // queues it for deletion.
                    if ((smevPipe.HasImportedHController != null) && !smevPipe.HasImportedHController.Value)
                    {
                        m_hControllersToDelete.Add(smevPipe.ID);
                    }
                }
                if (smevPipe.HasQControllerBefore)
                {
                    if ((smevPipe.HasImportedQController != null) && !smevPipe.HasImportedQController.Value)
                    {
                        m_qControllersToDelete.Add(smevPipe.ID);
                    }
                }
            }

            // All reverted pipes are updated in a single UpdateSearchedRows call: both level
            // status fields are set to 100 percent and the structure type to Pipe.
            if(pipeWereNotImported.Count > 0)
            {
                IFogElement pipesElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogField pipeStructureField = pipesElement.Fields[HeStructureConstants.Pipes.STRUCTURE_TYPE];
                IFogField fromLevelTypeField = pipesElement.Fields[StructureConstants.Pipes.FROM_STATUS];
                IFogField toLevelTypeField = pipesElement.Fields[StructureConstants.Pipes.TO_STATUS];
                string fields = FOGCursor.MakeFieldsList(fromLevelTypeField.ESRIName, toLevelTypeField.ESRIName, pipeStructureField.ESRIName);
                string where =
                    String.Format("{0} IN ({1})",
                                  pipesElement.Fields.IDField.ESRIName,
                                  FOGCursor.CreateCommaSeparatedList(pipeWereNotImported, true));
                IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(fields, where);
                try
                {
                    IRowBuffer valuesToReplace = pipesElement.ESRITable.CreateRowBuffer();
                    valuesToReplace.set_Value(fromLevelTypeField.ESRIIndex, fogMeasurementTypes.fMEASURE_PCNT_100);
                    valuesToReplace.set_Value(toLevelTypeField.ESRIIndex, fogMeasurementTypes.fMEASURE_PCNT_100);
                    valuesToReplace.set_Value(pipeStructureField.ESRIIndex, HePipeStructureType.Pipe);
                    pipesElement.ESRITable.UpdateSearchedRows(queryFilter, valuesToReplace);
                }
                finally
                {
                    // The filter is released even when the update throws.
                    CommonUtils.ReleaseComObject(queryFilter);
                }
            }
        }



        /// <summary>
        /// Maps each collected code to its resource message; a code without a case adds nothing.
        /// The list is cleared so a later call does not repeat messages.
        /// </summary>
        private void GenerateCommonWarnings()
        {
            foreach (HeImportWarnings warning in m_commonWarnings)
            {
                switch (warning)
                {
                    case HeImportWarnings.CouldNotAddStructureInUpdateMode:
                        Warnings.Add(Properties.Resources.WARNING_COULD_NOT_ADD_STRUCTURE_IN_UPDATE_MODE);
                        break;
                    case HeImportWarnings.CouldNotUpdateStructureWithoutLayer:
                        Warnings.Add(Properties.Resources.WARNING_STRUCTURE_CANNOT_UPDATED_WITHOUT_LAYER);
                        break;
                    case HeImportWarnings.CouldNotAddStructureWithoutLayer:
                        Warnings.Add(Properties.Resources.WARNING_STRUCTURE_CANNOT_ADDED_WITHOUT_LAYER);
                        break;
                    case HeImportWarnings.SomePipesWereTurnedToStructure:
                        Warnings.Add(Properties.Resources.WARNING_SOME_PIPES_WERE_TURNED_TO_STRUCTURE);
                        break;
                    case HeImportWarnings.SomeExistingStructureWereRemoved:
                        Warnings.Add(Properties.Resources.WARNING_SOME_EXISTING_STRUCTURE_WERE_REMOVED);
                        break;
                    case HeImportWarnings.SomeManholesShouldContainStructure:
                        Warnings.Add(Properties.Resources.WARNING_SOME_MANHOLES_WERE_DEFINED_AS_STRUCTURE);
                        break;
                    case HeImportWarnings.CouldNotAddManholeElementInUpdateMode:
                        Warnings.Add(Properties.Resources.WARNING_CANNOT_IMPORT_MANHOLE_STRUCTURES_UPDATE_MODE);
                        break;
                    case HeImportWarnings.SomeManholeElementsWereRemoved:
                        Warnings.Add(Properties.Resources.WARNING_SOME_MANHOLE_ELEMENTS_WERE_REMOVED);
                        break;
                    case HeImportWarnings.CannotImportElementWithoutManhole:
                        Warnings.Add(Properties.Resources.WARNING_CANNOT_IMPORT_ELEMENT_WITHOUT_MANHOLE);
                        break;
                    case HeImportWarnings.CouldNotAddManholeElementWithoutLayer:
                        Warnings.Add(Properties.Resources.COULD_NOT_ADD_MANHOLE_ELEMENT_WITHOUT_LAYER);
                        break;
                    case HeImportWarnings.CouldNotAddStructureWithoutPipe:
                        Warnings.Add(Properties.Resources.WARNING_COULD_NOT_ADD_STRUCTURE_WITHOUT_PIPE);
                        break;
                    case HeImportWarnings.SomeGDBStructuresDidNotHavePipeInSource:
                        Warnings.Add(Properties.Resources.WARNING_SOME_SOURCE_STRUCTURES_DOES_NOT_HAVE_PIPE);
                        break;
                    case HeImportWarnings.CouldNotAddStructureWithoudUpperOrLowerManhole:
                        Warnings.Add(Properties.Resources.WARNING_COULD_NOT_ADD_PIPE_STRUCTURE_WITHOUT_UPPER_OR_LOWER_MANHOLE);
                        break;
                    case HeImportWarnings.CouldNotAddStructureWithoudId:
                        Warnings.Add(Properties.Resources.WARNING_COULD_NOT_ADD_STRUCTURE_WITHOUT_ID);
                        break;
                }
            }
            m_commonWarnings.Clear();
        }

        private void DeleteAllOldStructuresAndElements()
        {
            /* важно, что идет сначала удаление участков (уже пересозданных) и шаблонов для контроллеров, 
             * так как удаление смотровых элементов запрещено если они содержат участки, другой вопрос,
             * что можно добавить логику для смотровых, удаляющих сначала такие участки (уже пересозданные)*/
            DeletePipeStructures();
            // Controllers are removed together with pipe structures, before any manhole element,
            // as the comment above explains.
            DeleteHControllers();
            DeleteQControllers();
            // One warning covers every removed pipe structure and controller, and the sets are
            // emptied once their deletions have run.
            if ((m_structuresToDelete.Count > 0) || (m_hControllersToDelete.Count > 0) || (m_qControllersToDelete.Count > 0))
            {
                AddCommonWarning(HeImportWarnings.SomeExistingStructureWereRemoved);
                m_structuresToDelete.Clear();
                m_hControllersToDelete.Clear();
                m_qControllersToDelete.Clear();
            }
            DeleteManholeStructures();
            // The manhole element sets are emptied after deletion, with one warning if any were
            // queued.
            if (m_elementsToDelete.Count > 0)
            {
                AddCommonWarning(HeImportWarnings.SomeManholeElementsWereRemoved);
                m_elementsToDelete.Clear();
            }
        }

        /// <summary>
        /// Passes the Basin and Outlet manhole sets to StructureAdapter, which performs the
        /// deletions.
        /// </summary>
        private void DeleteManholeStructures()
        {
            // удаление структур
            StructureAdapter.DeleteManholeStructures(m_elementsToDelete);
        }

        /// <summary>
        /// Passes the per-type pipe sets to StructureAdapter, which deletes the old structure
        /// records.
        /// </summary>
        private void DeletePipeStructures()
        {
            // удаление структур
            StructureAdapter.DeletePipeStructures(m_structuresToDelete);

        }

        /// <summary>
        /// Passes the queued Q controller pipe IDs to StructureAdapter for deletion.
        /// </summary>
        private void DeleteQControllers()
        {
            StructureAdapter.DeleteQControllers(m_qControllersToDelete);
        }

        /// <summary>
        /// Passes the queued H controller pipe IDs to StructureAdapter for deletion.
        /// </summary>
        private void DeleteHControllers()
        {
            StructureAdapter.DeleteHControllers(m_hControllersToDelete);
        }

        #endregion Methods
    }
}
