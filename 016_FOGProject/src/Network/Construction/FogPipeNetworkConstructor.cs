/*
 * Builds a new sewer path of manholes and connecting pipes from points and polylines picked on a
 * map, and writes it to the project's geodatabase. The interactive entry point first gathers
 * parameters from the map data. It checks the counts, loads an optional prototype manhole row,
 * reads the stored levels of existing manholes by OID and measures pipe lengths in the calculation
 * spatial reference. It then shows a dialog supplied by a subclass and, on OK, builds the path
 * inside one workspace edit operation. Construction picks a levels calculator and hands manhole
 * creation to ManholeConstructor. It then inserts one pipe per polyline, linking each pair of
 * neighbouring constructed manholes. ManholeConstructor and SlopeCalculator are dereferenced
 * without checks, so they must be assigned before any construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.Network.Construction
{
    /// <summary>
    /// Провайдер по конструированию труб
    /// </summary>
    public abstract class FogPipeNetworkConstructor
    {
        /// <summary>
        /// Диспетчер по конструированию колодцев
        /// </summary>
        public FogManholeConstructor ManholeConstructor { get; set; }

        /// <summary>
        /// Калькулятор уклонов
        /// </summary>
        public FogNetworkSlopeCalculator SlopeCalculator { get; set; }

        /// <summary>
        /// Экстеншн
        /// </summary>
        protected IFogExtension Extension { get; private set; }

        /// <summary>
        /// Проект
        /// </summary>
        protected ICalveNia CurrentProject
        {
            get
            {
                // Read through Extension on every access, so a project switched in the repository
                // is picked up without resetting this object.
                return Extension.ProjectRepository.CurrentProject;
            }
        }

        /// <summary>
        /// Структура
        /// </summary>
        protected IFogStructure Structure
        {
            get
            {
                // The chain CurrentProject → Structure → Network yields null as soon as any link
                // is missing, for example when no project is open.
                if (CurrentProject != null)
                {
                    return CurrentProject.Structure;
                }
                return null;
            }
        }

        /// <summary>
        /// Сеть
        /// </summary>
        protected IFogNetwork Network
        {
            get
            {
                if (Structure != null)
                {
                    return Structure.Network;
                }
                return null;
            }
        }

        /// <summary>
        /// Пространственная ссылка для карты
        /// </summary>
        public ISpatialReference MapSpatialReference { get; set; }

        /// <summary>
        /// Инциализирует новый экземпляр
        /// </summary>
        /// <param name="extension"></param>
        protected FogPipeNetworkConstructor(IFogExtension extension)
        {
            // The factory is created here but has a protected setter, so a derived class can swap
            // in another factory after construction.
            this.Extension = extension;
            this.NetworkLevelsCalculatorFactory = new NetworkLevelsCalculatorFactory();
        }

        /// <summary>
        /// Показывает диалог для создания новой трассы
        /// </summary>
        /// <param name="pathSource"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        protected abstract DialogResult ShowDialogForCreatePipeNetwork(INewNetworkPathSource pathSource, INewNetworkPathParameters parameters);

        /// <summary>
        /// Показывает диалог для создания новой трассы и конструирует её если пользователь нажал Ok
        /// </summary>
        /// <param name="pathSource"></param>
        /// <returns></returns>
        public bool CreatePipeNetwork(INewNetworkPathSource pathSource)
        {
            // Any exception from collecting parameters, the dialog or the construction ends in
            // returning false. A failure during construction has already aborted the edit
            // operation in CreatePipeNetworkWithinOperation.
            try
            {
                INewNetworkPathParameters parameters = CollectMapDefinedNewNetworkParameters(pathSource);

                // диалог для работы с труборезом
                DialogResult dlgResult = ShowDialogForCreatePipeNetwork(pathSource, parameters);

                // Any dialog result other than OK returns false without touching the workspace.
                if (dlgResult == DialogResult.OK)
                {
                    CreatePipeNetworkWithinOperation(pathSource, parameters);

                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Конструирует трубу с указанными в <paramref name="modifyParameters"/> параметрами.
        /// Этот метод предназначен для тестирования.
        /// </summary>
        /// <param name="pathSource"></param>
        /// <param name="modifyParameters"></param>
        public void CreatePipeNetworkForTest(INewNetworkPathSource pathSource, Action<INewNetworkPathParameters> modifyParameters)
        {
            // Uses the same map-derived parameters as the interactive path, but the optional
            // delegate takes the place of the dialog for editing them before construction.
            INewNetworkPathParameters parameters = CollectMapDefinedNewNetworkParameters(pathSource);

            if (modifyParameters != null)
            {
                modifyParameters(parameters);
            }

            CreatePipeNetworkWithinOperation(pathSource, parameters);
        }

        /// <summary>
        /// Validates the path and fills new parameters so that ManholeLevelsCollection lines up
        /// index for index with pathSource.Manholes and PipeLengths lines up with PipeGeometries.
        /// </summary>
        private INewNetworkPathParameters CollectMapDefinedNewNetworkParameters(INewNetworkPathSource pathSource)
        {
            var manholeCenters = pathSource.Manholes;
            var pipeGeometries = pathSource.PipeGeometries;

            // A path needs at least two manholes and one pipe; a single picked manhole, or
            // manholes with no polylines, throws before anything is read from the geodatabase.
            if (manholeCenters.Count <= 1 ||
                pipeGeometries.Count == 0)
            {
                throw new InvalidOperationException("Not enough manholes and pipes to build new network path");
            }

            INewNetworkPathParameters parameters = CreateNewNetworkPathParameters();
            parameters.ManholePrototype = GetManholePrototype(pathSource.ManholePrototype);

            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];

            // All existing manholes are read in one query up front, rather than one lookup per
            // manhole inside the loop below.
            Dictionary<int, IManholeLevels> manholeLevelsByOid = CollectExistingManholeLevelsByOid(manholeCenters);

            // Exactly one levels entry is added per manhole, whatever its kind, so the index of
            // each entry matches the index of its manhole in the path.
            for (int i = 0; i < manholeCenters.Count; i++)
            {
                IManholeLevels levels = null;
                if (manholeCenters[i] is INewManholeToCreate)
                {
                    // Only new manholes have their location passed through projection to the
                    // manholes feature class; existing ones are referenced by OID instead.
                    GeometryUtils.Project(manholeCenters[i].Location, manholeElement.ESRIFeatureClass);
                }
                else if (manholeCenters[i] is IExistingManholeReference)
                {
                    var manholeRef = (IExistingManholeReference)manholeCenters[i];
                    int oid = manholeRef.FeatureOid;
                    // TryGetValue leaves levels null when the OID was not returned by the query,
                    // so that manhole falls through to empty levels below.
                    manholeLevelsByOid.TryGetValue(oid, out levels);
                }

                parameters.ManholeLevelsCollection.Add(levels ?? CreateEmptyManholeLevels());
            }

            for (int i = 0; i < pipeGeometries.Count; i++)
            {
                var geometry = pipeGeometries[i];
                // Pipe geometries are projected to the pipes feature class and kept in the source
                // list for later use as feature shapes.
                GeometryUtils.Project(geometry, pipeElement.ESRIFeatureClass);

                pipeGeometries[i] = geometry;
            }

            // полилинии проецируются в координатную систему расчётов (возможно местную),
            // и затем по этим проекциям рассчитываются длины труб
            ISpatialReference calculationSpatialReference = Structure.CalculationSpatialReference;
            // Each polyline is copied before projecting to the calculation reference, so the
            // stored geometries stay in the pipe class reference while lengths come from the
            // calculation system. For example, pipes measuring 12.5 and 7.5 add 12.5 and 7.5 to
            // PipeLengths and 20 to TotalLength.
            for (int i = 0; i < pipeGeometries.Count; i++)
            {
                IPolyline geometry = GeometryUtils.CreateCopy(pipeGeometries[i]);
                GeometryUtils.Project(geometry, calculationSpatialReference);

                double length = geometry.Length;
                parameters.PipeLengths.Add(length);
                parameters.TotalLength += length;
            }

            return parameters;
        }

        /// <summary>
        /// Virtual so a derived class can supply its own empty levels for new manholes and for
        /// existing ones without a stored row.
        /// </summary>
        protected virtual IManholeLevels CreateEmptyManholeLevels()
        {
            return new ManholeLevels();
        }

        /// <summary>
        /// Builds a comma-separated OID list from the existing manhole references only; if the path
        /// contains only new manholes, the list stays empty and an empty dictionary is returned
        /// without querying.
        /// </summary>
        private Dictionary<int, IManholeLevels> CollectExistingManholeLevelsByOid(IList<IManholeToCreate> manholes)
        {
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            string oidList = "";

            for (int i = 0; i < manholes.Count; i++)
            {
                if (manholes[i] is IExistingManholeReference)
                {
                    var oid = ((IExistingManholeReference)manholes[i]).FeatureOid;
                    // The separator is added only once the list is non-empty; OIDs 17 and 42 give
                    // "17,42".
                    oidList += (string.IsNullOrEmpty(oidList) ? "" : ",") + oid;
                }
            }

            var manholeLevels = !string.IsNullOrEmpty(oidList) ? CollectExistingManholeLevels(manholeElement, oidList) :
                                                                 new Dictionary<int, IManholeLevels>();
            return manholeLevels;
        }

        /// <summary>
        /// Returns null when no prototype is referenced; otherwise it reads the prototype feature
        /// and loads its values into a row created with the same OID.
        /// </summary>
        private IFogRow GetManholePrototype(IExistingManholeReference manholePrototype)
        {
            if (manholePrototype == null)
            {
                return null;
            }

            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];

            IFeature feature = manholeElement.ESRIFeatureClass.GetFeature(manholePrototype.FeatureOid);
            IFogRow row = manholeElement.CreateRow(manholePrototype.FeatureOid);
            row.FromRowBuffer(feature);
            // The COM feature is released once its values have been read into the row, which is
            // the only thing returned.
            CommonUtils.ReleaseComObject(feature);
            return row;
        }
        
        // сделано как protected virtual для того, чтобы вызывающий код мог
        // предоставить фиктивную коллекцию колодцев (заглушка) для модульного тестирования
        // (фактически вместо чтения levels из fcManholes будет возвращаться Dictionary с требуемыми null или реальными значениями
        // в зависимости от oidList)
        protected virtual Dictionary<int, IManholeLevels> CollectExistingManholeLevels(IFogElement manholeElement, string oidList)
        {
            // Reads top and bottom levels and statuses with one search cursor. Levels stay
            // nullable, while a null status becomes Unknown.
            IFeatureClass fcManholes = manholeElement.ESRIFeatureClass;

            var levels = new Dictionary<int, IManholeLevels>();

            // The where clause takes the class's own OID field name, for example "<OID field> IN
            // (17,42)" for the list built above.
            IQueryFilter filter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(manholeElement, true, false,
                                                                        StructureConstants.Manholes.TOP_LEVEL,
                                                                        StructureConstants.Manholes.TOP_STATUS,
                                                                        StructureConstants.Manholes.BOTTOM_LEVEL,
                                                                        StructureConstants.Manholes.BOTTOM_STATUS),
                                                                  string.Format("{0} IN ({1})", fcManholes.OIDFieldName, oidList));

            // The using block disposes the cursor even if reading a row throws.
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(fcManholes, filter, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    ManholeLevels mhLevels = new ManholeLevels
                    {
                        TopLevel = manholeElement.GetNullableRowValue<double>(row, StructureConstants.Manholes.TOP_LEVEL),
                        TopStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Manholes.TOP_STATUS)
                                                  .GetValueOrDefault(fogMeasurementTypes.Unknown),
                        BottomLevel = manholeElement.GetNullableRowValue<double>(row, StructureConstants.Manholes.BOTTOM_LEVEL),
                        BottomStatus = manholeElement.GetNullableRowValue<fogMeasurementTypes>(row, StructureConstants.Manholes.BOTTOM_STATUS)
                                                     .GetValueOrDefault(fogMeasurementTypes.Unknown)
                    };
                    // Entries are keyed by the OID of each returned row, so an OID with no row in
                    // the class simply has no entry.
                    levels[row.OID] = mhLevels;
                }
            }

            return levels;
        }

        /// <summary>
        /// Runs construction inside one edit operation so the whole path of manholes and pipes is
        /// stored as one undo step under the resource label. On any exception, the partial edits
        /// are aborted before the exception is rethrown.
        /// </summary>
        private void CreatePipeNetworkWithinOperation(INewNetworkPathSource pathSource, INewNetworkPathParameters parameters)
        {
            FogWorkspaceEditingOperation newPathOperation = FogWorkspaceEditingOperation.Create(Structure.Workspace);

            try
            {
                newPathOperation.StartEditing();

                CreatePipeNetwork(pathSource, parameters);

                newPathOperation.StopEditing(Resources.UNDO_REDO_CREATE_PIPE_NETWORK);
            }
            catch (Exception)
            {
                newPathOperation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Создаёт новую трассу колодцев и труб
        /// </summary>
        /// <param name="pathSource"></param>
        /// <param name="parameters"></param>
        public void CreatePipeNetwork(INewNetworkPathSource pathSource, INewNetworkPathParameters parameters)
        {
            // Public and callable without the collection step, so the same null and count checks
            // are repeated here.
            var manholeCenters = pathSource.Manholes;
            var geometries = pathSource.PipeGeometries;

            // проверка правильности переданных параметров.
            // прямой вызов метода через тестовый класс - не защищён
            if (manholeCenters == null || geometries == null || parameters == null)
            {
                throw new InvalidOperationException("Manholes, pipes and parameters must be defined for this method");
            }
            if (manholeCenters.Count <= 1 || geometries.Count == 0)
            {
                throw new InvalidOperationException("Not enough manholes and pipes for building path");
            }

            // TotalLength is the sum of pipe lengths in the calculation reference, as filled
            // during parameter collection.
            var totalLength = parameters.TotalLength;
            
            // The calculator is chosen from the parameters and prepared with the manhole list
            // before any manhole is created, because ManholeConstructor uses it while building
            // them.
            NetworkLevelsCalculator levelsCalculator = CreateLevelsCalculator(parameters);
            levelsCalculator.Prepare(manholeCenters);

            // The overall slope is computed only when both path end levels are known, over the
            // full path length; otherwise it is reported as 0.
            if (!Double.IsNaN(parameters.StartLevel) && !Double.IsNaN(parameters.EndLevel))
            {
                parameters.Slope = SlopeCalculator.CalculateSlopeInFormattedUnits(parameters.StartLevel, parameters.EndLevel, totalLength);
                parameters.PreciseSlope = SlopeCalculator.CalculateSlopePrecise(parameters.StartLevel, parameters.EndLevel, totalLength);
            }
            else
            {
                parameters.Slope = 0.0;
                parameters.PreciseSlope = 0.0;
            }

            // Returns the constructed manholes in path order, which CreatePipes relies on to link
            // pipe i to manholes i and i+1.
            var constructedManholes = ManholeConstructor.CreateManholes(manholeCenters, parameters, levelsCalculator);

            CreatePipes(geometries, parameters, constructedManholes);
        }

        protected virtual INewNetworkPathParameters CreateNewNetworkPathParameters()
        {
            return new NewNetworkPathParameters();
        }

        protected virtual INewPipeParameters CreateNewPipeParameters()
        {
            return new NewPipeParameters();
        }

        // прототип нужен для того, чтобы протестировать создание труб с уклоном/перепадом
        // относительно земли (инжекция мок-фабрики)
        protected NetworkLevelsCalculatorFactory NetworkLevelsCalculatorFactory { get; set; }

        /// <summary>
        /// Precedence: both end levels give interpolation between them; failing that, a
        /// BelowTerrain depth uses the raster layer and map reference; otherwise a dummy calculator
        /// is used. For example, StartLevel 10 with EndLevel NaN and BelowTerrain 1.5 selects the
        /// terrain calculator.
        /// </summary>
        protected virtual NetworkLevelsCalculator CreateLevelsCalculator(INewNetworkPathParameters parameters)
        {
            NetworkLevelsCalculator calculator;

            if (!Double.IsNaN(parameters.StartLevel) && !Double.IsNaN(parameters.EndLevel))
            {
                calculator = NetworkLevelsCalculatorFactory.CreateFromToInterpolationLevelsCalculator(parameters, SlopeCalculator);
            }
            else if (!Double.IsNaN(parameters.BelowTerrain))
            {
                calculator = NetworkLevelsCalculatorFactory.CreateBelowTerrainLevelsCalculator(parameters,
                                                                  Structure.RasterLayer,
                                                                  MapSpatialReference);
            }
            else
            {
                // уровни могут содержать null
                calculator = NetworkLevelsCalculatorFactory.CreateDummyCalculator();
            }

            // Level precision from the project settings is applied to whichever calculator was
            // chosen.
            calculator.Precision = Extension.Options.ProjectSettings.NetworkLevelPrecision;

            return calculator;
        }

        /// <summary>
        /// Lets a subclass write its own fields into the buffer after the common fields and before
        /// the insert.
        /// </summary>
        protected abstract void CreatePipe(IFeatureBuffer featureBuffer, IFogElement pipeElement, INewPipeParameters parameters);

        /// <summary>
        /// Inserts one pipe per polyline. Because pipe i links constructedManholes[i] and [i+1],
        /// the manhole list must hold at least one more entry than there are pipes.
        /// </summary>
        private void CreatePipes(IList<IPolyline> pipes, INewNetworkPathParameters parameters,
            List<FogConstructedManhole> constructedManholes)
        {
            short type = parameters.Type;
            // при создании трубы dbParameter с типом DBNull - ошибки не генерируется и тип заполняется значением по умолчанию
            string subType = !String.IsNullOrEmpty(parameters.SubType) ? parameters.SubType : String.Empty;

            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFeatureClass fcPipes = pipeElement.ESRIFeatureClass;

            // The subtype is written only when the pipes class has a field with this name, that
            // is, when the returned index is non-negative.
            Int32 subTypeIndex = pipeElement.Fields.FindESRIIndex("SubType");

            // entity в сети ссылаются друг на друга
            // по идентификаторам а не по плановым номерам, поэтому при создании
            // сетей нужно получение полей ID
            var newNetworkPipeIds = FogElementExtension.GetNewUniqueIds(pipeElement, pipes.Count);

            for (Int32 index = 0; index < pipes.Count; index++)
            {
                IPolyline shape = pipes[index];

                GeometryUtils.Project(shape, fcPipes);

                string id = newNetworkPipeIds[index];

                // вот так по-дурацки, потому что оракловый идентификатор
                // должен иметь тип string
                string id1 = constructedManholes[index].Id;
                // Pipe 0 connects manholes 0 and 1, and pipe 2 connects manholes 2 and 3, so
                // neighbouring pipes share a manhole ID.
                string id2 = constructedManholes[index + 1].Id;

                INewPipeParameters pipeParameters = parameters.CreatePipeParameters(index);

                // Levels must be set before the slope, because the slope step reads FromLevel and
                // ToLevel.
                UpdateLevelInformation(pipeParameters, constructedManholes[index], constructedManholes[index + 1]);

                UpdateSlopeInformation(pipeParameters);

                Int32 pipeId;

                // A new insert cursor is opened and disposed for each pipe.
                using (FOGCursor insertCursor = FOGCursor.MakeInsertCursor(fcPipes))
                {
                    IFeatureBuffer fb = GdbUtils.CreateFeatureBuffer(fcPipes);

                    fb.Shape = shape;
                    pipeElement.SetRowValue(fb, StructureConstants.Pipes.PIPE_ID, id);
                    pipeElement.SetRowValue(fb, StructureConstants.Pipes.FROM_MANHOLE_ID, id1);
                    pipeElement.SetRowValue(fb, StructureConstants.Pipes.TO_MANHOLE_ID, id2);

                    // Level fields are written only when both end levels are known, so a pipe
                    // never gets just one end level.
                    if (!Double.IsNaN(pipeParameters.FromLevel) && !Double.IsNaN(pipeParameters.ToLevel))
                    {
                        pipeElement.SetRowValue(fb, StructureConstants.Pipes.FROM_LEVEL, pipeParameters.FromLevel);
                        pipeElement.SetRowValue(fb, StructureConstants.Pipes.TO_LEVEL, pipeParameters.ToLevel);
                    }
                    // The length is rounded to the network level precision; with precision 2, a
                    // length of 12.3456 is stored as 12.35.
                    pipeElement.SetRowValue(fb, StructureConstants.Pipes.LENGTH, Math.Round(pipeParameters.Length, Extension.Options.ProjectSettings.NetworkLevelPrecision));
                    pipeElement.SetRowValue(fb, StructureConstants.Pipes.TYPE, type);
                    if (subTypeIndex >= 0)
                    {
                        GdbUtils.SetRowValue(fb, subTypeIndex, subType);
                    }

                    // The subclass hook runs before the rows updater and the insert, so the values
                    // it writes are part of the inserted feature.
                    CreatePipe(fb, pipeElement, pipeParameters);

                    Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(fb, fcPipes);

                    // InsertFeature returns the new feature's OID, which is then passed to the
                    // object group and to OnPipeCreated.
                    pipeId = insertCursor.InsertFeature(fb);

                    pipeElement.FogObjectGroup.DisposeObject(pipeId);
                }

                // Called once per pipe, after its insert cursor has been disposed.
                OnPipeCreated(pipeId, pipeElement, pipeParameters);
            }
        }
        
        /// <summary>
        /// Copies each end's level and status from the constructed manholes; a missing levels
        /// object or a null Level gives NaN with status Unknown, so the later NaN checks skip level
        /// fields and slope.
        /// </summary>
        private void UpdateLevelInformation(INewPipeParameters pipeParameters, FogConstructedManhole fromManhole, FogConstructedManhole toManhole)
        {
            if (fromManhole.Levels != null)
            {
                pipeParameters.FromLevel = fromManhole.Levels.Level != null ? fromManhole.Levels.Level.Value : Double.NaN;
                pipeParameters.FromStatus = fromManhole.Levels.Level != null ? fromManhole.Levels.Status : fogMeasurementTypes.Unknown;
            }
            else
            {
                pipeParameters.FromLevel = Double.NaN;
                pipeParameters.FromStatus = fogMeasurementTypes.Unknown;
            }

            if (toManhole.Levels != null)
            {
                pipeParameters.ToLevel = toManhole.Levels.Level != null ? toManhole.Levels.Level.Value : Double.NaN;
                pipeParameters.ToStatus = toManhole.Levels.Level != null ? toManhole.Levels.Status : fogMeasurementTypes.Unknown;
            }
            else
            {
                pipeParameters.ToLevel = Double.NaN;
                pipeParameters.ToStatus = fogMeasurementTypes.Unknown;
            }
        }

        /// <summary>
        /// A slope is computed only when both end levels and the length are known; otherwise both
        /// slope values are set to 0.
        /// </summary>
        private void UpdateSlopeInformation(INewPipeParameters pipeParameters)
        {
            if (!Double.IsNaN(pipeParameters.FromLevel) && !Double.IsNaN(pipeParameters.ToLevel) && !Double.IsNaN(pipeParameters.Length))
            {
                pipeParameters.Slope = SlopeCalculator.CalculateSlopeInFormattedUnits(pipeParameters.FromLevel, pipeParameters.ToLevel, pipeParameters.Length);
                pipeParameters.PreciseSlope = SlopeCalculator.CalculateSlopePrecise(pipeParameters.FromLevel, pipeParameters.ToLevel, pipeParameters.Length);
            }
            else
            {
                pipeParameters.Slope = 0.0;
                pipeParameters.PreciseSlope = 0.0;
            }
        }

        /// <summary>
        /// Empty by default; a subclass can override it to act on each new pipe by its OID within
        /// the open edit operation.
        /// </summary>
        protected virtual void OnPipeCreated(int oid, IFogElement pipeElement, INewPipeParameters parameters)
        {
        }
    }
}
