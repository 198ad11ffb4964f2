/*
 * Creates manhole features in the current project's manholes feature class, either from single
 * sources or from a network path description. CreateSeparateManhole wraps CreateManholeUnsafe in a
 * workspace edit operation, and CreateManholeUnsafe inserts a buffer built by
 * CreateDefaultManholeBuffer through an insert cursor. Every buffer-building path reassigns the
 * initializer's Structure, fills the buffer through ManholeBufferInitializer, then passes it to
 * the structure's DatasetRowsUpdater. ManholeBufferInitializer is dereferenced without a null
 * check, so it must be set before any creation call. Subclasses choose the concrete parameter type
 * through CreateNewManholeParameters.
 */
namespace FOG.Project.Network.Construction
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Structure;

    using ESRI.ArcGIS.Geodatabase;

    /// <summary>
    /// Базовый класс FOG-процессора создания люков
    /// </summary>
    public abstract class FogManholeConstructor
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса FogManholeConstructor
        /// </summary>
        /// <param name="extension">
        /// Расширение FOG
        /// </param>
        protected FogManholeConstructor(IFogExtension extension)
        {
            this.Extension = extension;
        }

        /// <summary>
        /// Gets Extension.
        /// </summary>
        protected IFogExtension Extension { get; private set; }

        /// <summary>
        /// Проект, загруженный расширением
        /// </summary>
        protected ICalveNia CurrentProject
        {
            get
            {
                // Can be null when no project is loaded; Structure and Network below pass that
                // null on instead of throwing.
                return this.Extension.ProjectRepository.CurrentProject;
            }
        }

        /// <summary>
        /// Структура текущего проекта.
        /// </summary>
        protected IFogStructure Structure
        {
            get { return this.CurrentProject != null ? this.CurrentProject.Structure : null; }
        }

        protected IFogNetwork Network
        {
            get { return this.Structure != null ? this.Structure.Network : null; }
        }

        /// <summary>
        /// Shared by all creation methods, which set its Structure to the current structure right
        /// before each fill, so a stale structure from an earlier project is never used.
        /// </summary>
        protected FogNewManholeBufferInitializer ManholeBufferInitializer { get; set; }

        /// <summary>
        /// Добавить люк, совместимый с операцией Отменить действие.
        /// </summary>
        /// <param name="manholeSource">
        /// Истоник создания люка.
        /// </param>
        /// <returns>
        /// Возвращает ID созданного люка.
        /// </returns>
        public int CreateSeparateManhole(INewManholeSource manholeSource)
        {
            int manholeId;
            // Starts as null so the catch block can tell whether the edit operation was created
            // before the failure.
            FogWorkspaceEditingOperation editing = null;
            try
            {
                var manholesElement = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                editing = FogWorkspaceEditingOperation.Create(manholesElement.Workspace);

                editing.StartEditing();

                manholeId = this.CreateManholeUnsafe(manholeSource);
                // Stopping with the create-manhole resource text gives the undo entry its label;
                // this runs only if the insert succeeded.
                editing.StopEditing(FOG.Common.Properties.Resources.UNDO_REDO_CREATE_MANHOLE);
            }
            catch (Exception)
            {
                // Aborts only an operation that exists, then `throw;` rethrows the original
                // exception with its stack intact, so callers see the insert failure rather than a
                // result.
                if (editing != null)
                {
                    editing.AbortEditing();
                }

                throw;
            }

            return manholeId;
        }

        /// <summary>
        /// Добавить люк, не совместимый с операцией Отменить действие.
        /// </summary>
        /// <param name="manholeSource">
        /// Истоник создания люка.
        /// </param>
        /// <returns>
        /// Возвращает ID созданного люка.
        /// </returns>
        public int CreateManholeUnsafe(INewManholeSource manholeSource)
        {
            int manholeOid;
            var manholesElement = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureClass esriFeatureClass = manholesElement.ESRIFeatureClass;

            // The string id is the element's unique identifier, distinct from the geodatabase OID
            // this method returns.
            string manholeId = manholesElement.GetNewUniqueId();
            // The using block disposes the insert cursor even when building or inserting the
            // buffer throws.
            using (FOGCursor manholesCursor = FOGCursor.MakeInsertCursor(esriFeatureClass, false))
            {
                IFeatureBuffer newFeatureBuffer = this.CreateDefaultManholeBuffer(manholeSource, manholeId);
                manholeOid = manholesCursor.InsertFeature(newFeatureBuffer);
                // Called with the OID just assigned by the insert, before the cursor is disposed.
                manholesElement.FogObjectGroup.DisposeObject(manholeOid);
            }

            return manholeOid;
        }

        /// <summary>
        /// Создать буфер объекта создаваемого люка по умолчанию.
        /// </summary>
        /// <param name="manholeSource">
        /// Источник создания люка.
        /// </param>
        /// <param name="manholeId">
        /// ID нового люка.
        /// </param>
        /// <returns>
        /// Возвращает буфер объекта создаваемого люка по умолчанию.
        /// </returns>
        public IFeatureBuffer CreateDefaultManholeBuffer(INewManholeSource manholeSource, string manholeId)
        {
            INewManholeParameters newManholeParameters = this.CreateNewManholeParameters();
            // A source without a prototype reference yields a null prototype, which is passed to
            // the initializer as is.
            newManholeParameters.ManholePrototype = this.GetManholePrototype(manholeSource.ManholePrototype);
            var manholesElement = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureBuffer newFeatureBuffer = GdbUtils.CreateFeatureBuffer(manholesElement.ESRIFeatureClass);
            this.ManholeBufferInitializer.Structure = this.Structure;
            this.ManholeBufferInitializer.FillBuffer(
                newFeatureBuffer, 
                new FogBufferInitializeParameters
                    {
                        Id = manholeId, 
                        Location = manholeSource.ManholeToCreate.Location, 
                        Parameters = newManholeParameters
                    });

            // Runs after FillBuffer so the updater sees the filled attribute values and location.
            this.Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(
                newFeatureBuffer, manholesElement.ESRIFeatureClass);

            return newFeatureBuffer;
        }
        
        /// <summary>
        /// Создать буфер объекта создаваемого люка по умолчанию.
        /// </summary>
        /// <param name="manholeSource">
        /// Источник создания люка.
        /// </param>
        /// <param name="manholeId">
        /// ID нового люка.
        /// </param>
        /// <returns>
        /// Возвращает буфер объекта создаваемого люка по умолчанию.
        /// </returns>
        public IFeatureBuffer CreateDefaultManholeBufferFast(INewManholeSource manholeSource, string manholeId)
        {
            INewManholeParameters newManholeParameters = this.CreateNewManholeParameters();
            newManholeParameters.ManholePrototype = this.GetManholePrototype(manholeSource.ManholePrototype);
            var manholesElement = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureBuffer newFeatureBuffer = GdbUtils.CreateFeatureBuffer(manholesElement.ESRIFeatureClass);
            this.ManholeBufferInitializer.Structure = this.Structure;
            // Same steps as CreateDefaultManholeBuffer except that the fill goes through
            // FillBufferFast.
            this.ManholeBufferInitializer.FillBufferFast(
                newFeatureBuffer, 
                new FogBufferInitializeParameters
                    {
                        Id = manholeId, 
                        Location = manholeSource.ManholeToCreate.Location, 
                        Parameters = newManholeParameters
                    });

            this.Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(
                newFeatureBuffer, 
                manholesElement.ESRIFeatureClass);

            return newFeatureBuffer;
        }

        /// <summary>
        /// Создать параметры создания люков.
        /// </summary>
        /// <param name="manholeSources">
        /// Источники создания люков.
        /// </param>
        /// <returns>
        /// Возвращает параметры создания люков.
        /// </returns>
        public List<INewManholeParameters> CreateManholeCostructionParameters(
            IEnumerable<INewManholeSource> manholeSources)
        {
            // One parameter object per source, in source order; an empty sequence gives an empty
            // list. Each prototype lookup reads a feature from the feature class.
            var parameters = new List<INewManholeParameters>();
            foreach (var item in manholeSources)
            {
                INewManholeParameters manholeParams = this.CreateNewManholeParameters();
                manholeParams.ManholePrototype = this.GetManholePrototype(item.ManholePrototype);
                parameters.Add(manholeParams);
            }

            return parameters;
        }

        /// <summary>
        /// Создать параметры создания люка
        /// </summary>
        /// <returns>
        /// Возвращает параметры создания люка.
        /// </returns>
        protected virtual INewManholeParameters CreateNewManholeParameters()
        {
            return new NewManholeParameters();
        }

        /// <summary>
        /// Найти прототип люка.
        /// </summary>
        /// <param name="manholePrototype">
        /// Ссылка на люк-прототип.
        /// </param>
        /// <returns>
        /// Возвращает прототип люка.
        /// </returns>
        private IFogRow GetManholePrototype(IExistingManholeReference manholePrototype)
        {
            // No reference means no prototype; no feature is read.
            if (manholePrototype == null)
            {
                return null;
            }

            var manholesElement = this.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The feature is read by OID, copied into a new row with FromRowBuffer, and the COM
            // object is released; the returned row keeps only the copied values.
            IFeature manholeFeature =
                manholesElement.ESRIFeatureClass.GetFeature(manholePrototype.FeatureOid);
            IFogRow manholeRow = manholesElement.CreateRow(manholePrototype.FeatureOid);
            manholeRow.FromRowBuffer(manholeFeature);
            CommonUtils.ReleaseComObject(manholeFeature);
            return manholeRow;
        }

        /// <summary>
        /// Создать созданные люки.
        /// </summary>
        /// <param name="manholes">
        /// Люки.
        /// </param>
        /// <param name="parameters">
        /// Параметры создания сети.
        /// </param>
        /// <param name="levelsCalculator">
        /// Калькулятор уровней.
        /// </param>
        /// <returns>
        /// Возвращает созданные люки.
        /// </returns>
        public List<FogConstructedManhole> CreateManholes(
            IList<IManholeToCreate> manholes,
            INewNetworkPathParameters parameters,
            NetworkLevelsCalculator levelsCalculator)
        {
            var created = new List<FogConstructedManhole>();
            var manholesElement = this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureClass manholesFc = manholesElement.ESRIFeatureClass;

            // Ids are requested for every entry, but only new manholes consume them through
            // counter. For [existing, new, reference to 0, new], four ids are requested and the
            // two new manholes take ids[0] and ids[1].
            var manholeIds = manholesElement.GetNewUniqueIds(manholes.Count);

            var counter = 0;
            for (var collectionIndex = 0; collectionIndex < manholes.Count; collectionIndex++)
            {
                IManholeToCreate manholeToCreate = manholes[collectionIndex];
                // The type checks run in this order, so an entry implementing more than one of
                // these interfaces is handled by the first match. An entry matching none is
                // skipped, which makes the result shorter and shifts the positions later
                // references rely on.
                if (manholeToCreate is IExistingManholeReference)
                {
                    // Existing manholes keep their own FeatureId and are not inserted. Their
                    // levels come from ManholeLevelsCollection at the same index, so that
                    // collection must be at least as long as manholes.
                    var manholeRef = (IExistingManholeReference)manholes[collectionIndex];
                    created.Add(
                        new FogConstructedManhole
                            {
                                Id = manholeRef.FeatureId,
                                Levels =
                                    levelsCalculator.GetPipeBindingAtManhole(
                                        parameters.ManholeLevelsCollection[collectionIndex], collectionIndex)
                            });
                }
                else if (manholeToCreate is IManholeToCreateReference)
                {
                    var manholeRef = (IManholeToCreateReference)manholes[collectionIndex];
                    // Adds the same instance already stored at CollectionIndex, so both entries
                    // share one object. The index must point to an earlier position in created,
                    // otherwise the indexer throws.
                    created.Add(created[manholeRef.CollectionIndex]);
                }
                else if (manholeToCreate is INewManholeToCreate)
                {
                    var manholeId = manholeIds[counter++];
                    // Levels stays null unless a binding level is computed below.
                    var retValue = new FogConstructedManhole { Id = manholeId, Levels = null };

                    // Each new manhole opens and disposes its own insert cursor.
                    using (FOGCursor manholesCursor = FOGCursor.MakeInsertCursor(manholesFc))
                    {
                        INewManholeParameters manholeParameters =
                            parameters.CreateManholeParameters();

                        // устанавливаем отм. дна люка
                        manholeParameters.Level = levelsCalculator.GetManholeBindingLevel(collectionIndex);

                        // A NaN binding level means no bottom level is defined at this index, so
                        // the returned Levels stay null. Otherwise they carry the pipe bottom
                        // level at this index with the Project status.
                        if (!double.IsNaN(manholeParameters.Level))
                        {
                            var manLev = new LevelInManhole();
                            manLev.Level = levelsCalculator.GetPipeBottomLevelAtManhole(collectionIndex);
                            manLev.Status = fogMeasurementTypes.Project;
                            retValue.Levels = manLev;    
                        }
                    
                        IFeatureBuffer newFeatureBuffer = GdbUtils.CreateFeatureBuffer(manholesElement.ESRIFeatureClass);
                        // Same fill and updater sequence as CreateDefaultManholeBuffer, but with
                        // the path's parameters and the calculated level.
                        this.ManholeBufferInitializer.Structure = this.Structure;
                        this.ManholeBufferInitializer.FillBuffer(
                            newFeatureBuffer, 
                            new FogBufferInitializeParameters
                                {
                                    Id = manholeId, 
                                    Location = manholeToCreate.Location, 
                                    Parameters = manholeParameters
                                });

                        this.CurrentProject.Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(
                            newFeatureBuffer, manholesFc);
                        // The OID is used only for DisposeObject; the returned Id is the string
                        // unique id taken from manholeIds.
                        int manholeOid = manholesCursor.InsertFeature(newFeatureBuffer);
                        manholesElement.FogObjectGroup.DisposeObject(manholeOid);
                    }

                    created.Add(retValue);
                }
            }

            // When every entry matches one of the three cases, item i of the result describes
            // manholes[i].
            return created;
        }
    }
}
