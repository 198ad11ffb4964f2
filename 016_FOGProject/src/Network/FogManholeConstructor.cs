using ESRI.ArcGIS.Geodatabase;
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;
using FOG.Project.Network.Construction;
using FOG.Project.Structure;
using System.Linq;
using FOG.Common.Properties;

namespace FOG.Project.Network
{
    /// <summary>
    /// FON construction system
    /// </summary>
    /// <remarks>For now it is proably the best place for utility methods on the network,
    /// because the owns IFogNetwork interface is declared in fogcore interfaces assembly,
    /// but the code, working with your fog network, references environment elements (model builder paths).</remarks>
    public abstract class FogManholeConstructor
    {
        /// <summary>
        /// Model builder extension
        /// </summary>
        protected IFogExtension Extension { get; private set; }

        protected FogManholeConstructor(IFogExtension extension)
        { 
            this.Extension = extension;
        }
        
        /// <summary>
        /// Current project
        /// </summary>
        protected ICalveNia CurrentProject { get { return Extension.ProjectRepository.CurrentProject; } }
        
        /// <summary>
        /// Current structure
        /// </summary>
        protected IFogStructure Structure { get { return (CurrentProject != null) ? CurrentProject.Structure : null; } }
        
        /// <summary>
        /// Network
        /// </summary>
        protected IFogNetwork Network { get { return (Structure != null) ? Structure.Network : null; } }

        /// <summary>
        /// Creates the manhole in the manholes layer. 
        /// </summary>
        /// <remarks>The editor must be in edit state</remarks>
        /// <param name="featureBuffer"></param>
        /// <param name="manholeElement"></param>
        /// <param name="parameters"></param>
        protected abstract void CreateManhole(IFeatureBuffer featureBuffer, IFogElement manholeElement, INewManholeParameters parameters);

        /// <summary>
        /// Service, which prepares the buffer for creating the manhole in the automated network construction
        /// </summary>
        protected FogNewManholeBufferInitializer ManholeBufferInitializer { get; set; }

        /// <summary>
        /// Creating the manhole in the fog structure
        /// </summary>
        /// <param name="manholeSource">Specification of the new manhole</param>
        /// <returns>The identifier of the new created feature</returns>
        public int CreateSeparateManhole(INewManholeSource manholeSource)
        {
            // The id is assigned only after the insert succeeds, so the return below is reached
            // only on the successful path.
            int createdFeatureId;
            // Kept outside the try so the catch block can abort an edit operation that was already
            // started.
            FogWorkspaceEditingOperation undoOperation = null; 
            try
            {
                IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // The undo operation is bound to the manholes workspace, so only edits in that
                // workspace are grouped into this single undo step.
                undoOperation = FogWorkspaceEditingOperation.Create(manholesElement.Workspace);
                undoOperation.StartEditing();

                // All inserts happen between StartEditing and StopEditing, so the created manhole
                // can be undone as one operation.
                createdFeatureId = CreateManholeUnsafe(manholeSource);

                // Reached only if the insert did not throw; the resource text is the name the undo
                // step carries.
                undoOperation.StopEditing(Resources.UNDO_REDO_CREATE_MANHOLE);
            }
            catch (Exception)
            {
                // Null when the failure happened before Create returned, and then there is no edit
                // operation to abort.
                if (undoOperation != null)
                    undoOperation.AbortEditing();
                // The exception is rethrown unchanged after the abort, so callers still see the
                // original failure.
                throw;
            }

            return createdFeatureId;
        }

        /// <summary>
        /// Creating the manhole in the fog structure, 
        /// assuming a data is opened in the editor
        /// </summary>
        /// <param name="manholeSource">Specification of the new manhole</param>
        /// <returns>The identifier of the new created feature</returns>
        public int CreateManholeUnsafe(INewManholeSource manholeSource)
        {
            IFogElement manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureClass manholesFeatures = manholesElement.ESRIFeatureClass;

            // The unique id is taken before the buffer is built because the buffer initializer
            // writes it into the new feature.
            string manholeId = manholesElement.GetNewUniqueId();

            int createdId;
            // With recycle false, each inserted buffer keeps its own state instead of reusing one
            // shared row object.
            using (FOGCursor cursor = FOGCursor.MakeInsertCursor(manholesFeatures, false))
            {
                IFeatureBuffer buffer = CreateDefaultManholeBuffer(
                    manholeSource: manholeSource,
                    manholeId: manholeId);
                createdId = cursor.InsertFeature(buffer);

                // Dispose the object, because the cursor will be released before garbage collecting.
                manholesElement.FogObjectGroup.DisposeObject(createdId);
            }
            // This is the object id the insert cursor returned, not the manhole id string built
            // above.
            return createdId;
        }

        /// <summary>
        /// Creates the default buffer for a new manhole.
        /// </summary>
        public IFeatureBuffer CreateDefaultManholeBuffer(INewManholeSource manholeSource, string manholeId)
        {
            // The prototype is optional; with a null reference the parameters keep no prototype
            // row.
            var newManholeParameters = CreateNewManholeParameters();
            newManholeParameters.ManholePrototype = GetManholePrototype(manholeSource.ManholePrototype); // need for surface level

            var manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(manholes.ESRIFeatureClass);

            // The shared initializer is pointed at the current structure on every call, so it
            // never fills the buffer against a structure set by an earlier caller.
            ManholeBufferInitializer.Structure = Structure; //for multithreading support
            ManholeBufferInitializer.FillBuffer(buffer, new FogBufferInitializeParameters
            {
                Id = manholeId,
                Location = manholeSource.ManholeToCreate.Location,
                Parameters = newManholeParameters
            });

            // The object group hook runs last, so it sees the buffer after the initializer has
            // filled it.
            Structure.ObjectGroupFactory.OnCreatingFeature(buffer, manholes.ESRIFeatureClass);
            return buffer;
        }

        /// <summary>
        /// Creates the default buffer for a new manhole.
        /// </summary>
        public IFeatureBuffer CreateDefaultManholeBufferFast(INewManholeSource manholeSource, string manholeId)
        {
            var newManholeParameters = CreateNewManholeParameters();
            newManholeParameters.ManholePrototype = GetManholePrototype(manholeSource.ManholePrototype); // need for surface level

            var manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(manholes.ESRIFeatureClass);

            ManholeBufferInitializer.Structure = Structure; //for multithreading support
            ManholeBufferInitializer.FillBufferFast(buffer, new FogBufferInitializeParameters
            {
                Id = manholeId,
                Location = manholeSource.ManholeToCreate.Location,
                Parameters = newManholeParameters
            });

            Structure.ObjectGroupFactory.OnCreatingFeature(buffer, manholes.ESRIFeatureClass);
            return buffer;
        }

        /// <summary>
        /// Creates the default buffer for a new manhole.
        /// </summary>
        public IFeatureBuffer CreateDefaultManholeBuffer(INewManholeParameters newManholeParameters, INewManholeSource manholeSource, string manholeId)
        {
            var manholesElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(manholesElement.ESRIFeatureClass);

            ManholeBufferInitializer.Structure = Structure; //for multithreading support
            ManholeBufferInitializer.FillBuffer(buffer, new FogBufferInitializeParameters
            {
                Id = manholeId,
                Location = manholeSource.ManholeToCreate.Location,
                Parameters = newManholeParameters
            });

            Structure.ObjectGroupFactory.OnCreatingFeature(buffer, manholesElement.ESRIFeatureClass);
            return buffer;
        }

        /// <summary>
        ///  Create the construction parameters for the new manholes
        /// </summary>
        /// <param name="manholeSources">Specifications of the new manholes</param>
        /// <returns>The collection of the construction parameters</returns>
        /// <remarks>The result of this method can be used in interactive data edting.
        /// The returned parameters objects may contains arbitrary additional data,
        /// so the user can edit it, if it is neccessary.
        /// The user may modify the generated parameters. In such a case, the initialization
        /// should be performed with these end-user edited parameters.</remarks>
        public List<INewManholeParameters> CreateManholeCostructionParameters(IEnumerable<INewManholeSource> manholeSources)
        { 
            var constructionParameters = new List<INewManholeParameters>();
            foreach (var pipeSource in manholeSources)
            {
                var pipeParameters = CreateNewManholeParameters();
                pipeParameters.ManholePrototype = GetManholePrototype(pipeSource.ManholePrototype);
                constructionParameters.Add(pipeParameters);        
            }
            return constructionParameters;
        }

        /// <summary>
        ///  Create the new manhole parameters
        /// </summary>
        /// <returns>The new construction parameters</returns>
        /// <remarks>In subclasses this method can return the inherited realization of the INewManholeParameters interface.</remarks>
        protected virtual INewManholeParameters CreateNewManholeParameters()
        {
            return new NewManholeParameters();
        }

        /// <summary>
        /// Builds a row object from the existing feature and then releases the COM feature, so only
        /// the copied row outlives this call.
        /// </summary>
        private IFogRow GetManholePrototype(IExistingManholeReference manholePrototype)
        {
            if (manholePrototype == null)
                return null;

            var manholes = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeature feature = manholes.ESRIFeatureClass.GetFeature(manholePrototype.FeatureOid);
            IFogRow manhole = manholes.CreateRow(manholePrototype.FeatureOid);
            // The feature is used as a row buffer so the row can take its attribute values from
            // it.
            manhole.FromRowBuffer((IRowBuffer)feature);
            CommonUtils.ReleaseComObject(feature);
            return manhole;
        }

        /// <summary>
        /// Prepares the list of the objects, which represents the manholes which created
        /// with the creation of the network
        /// </summary>
        /// <param name="manholes">Description of the manholes to create</param>
        /// <param name="parameters">Parameters of pipes and manholes constructions</param>
        /// <param name="levelsCalculator">The calculator of the new manholes' levels</param>
        /// <returns>List of the objects, which represents the manholes created
        /// with the creation of the network. The sequence of the objects is identical to the
        /// one in the <c>manholes</c> parameter.</returns>
        public List<FogConstructedManhole> CreateManholes(IList<IManholeToCreate> manholes,
            INewNetworkPathParameters parameters, NetworkLevelsCalculator levelsCalculator)
        {
            var createdManholes = new List<FogConstructedManhole>();

            var manholesElement = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFeatureClass featureClass = manholesElement.ESRIFeatureClass;

            // Ids are requested for every input, but only new manholes use them, through the
            // separate counter j, so the ids stay contiguous.
            IList<string> manholeIds = manholesElement.GetNewUniqueIds(manholes.Count);

            int j = 0;
            for (int i = 0; i < manholes.Count; i++)
            {
                var manhole = manholes[i];

                if (manhole is IExistingManholeReference)
                {
                    // An existing manhole is not inserted; only its pipe binding levels are taken
                    // from the level collection at the same index.
                    var existingManhole = (IExistingManholeReference)manholes[i];
                    createdManholes.Add(new FogConstructedManhole
                    {
                        Id = existingManhole.FeatureId,
                        Levels = levelsCalculator.GetPipeBindingAtManhole(parameters.ManholeLevelsCollection[i], i)
                    });
                    continue;
                }

                if (manhole is IManholeToCreateReference)
                { 
                    // A reference copies the entry at its CollectionIndex. That index must point
                    // to an earlier position, because only earlier entries already exist in the
                    // list.
                    var createdManhole = ((IManholeToCreateReference)manholes[i]);
                    createdManholes.Add(
                        createdManholes[createdManhole.CollectionIndex]); // use already created manhole
                    continue;
                }

                if (manhole is INewManholeToCreate)
                { 
                    // create the new manhole
                    var id = manholeIds[j++];
                    var createdManhole = new FogConstructedManhole { Id = id };

                    using (FOGCursor manholeCursor = FOGCursor.MakeInsertCursor(featureClass))
                    {
                        // Fresh parameters for each new manhole, so a binding level set for one
                        // manhole does not carry over to the next.
                        INewManholeParameters newManholeParameters = parameters.CreateManholeParameters();
                        // binding level?
                        newManholeParameters.Level = levelsCalculator.GetManholeBindingLevel(i);

                        // NaN means the manhole has no binding level. In that case it gets no
                        // level record and Levels stays unset.
                        if (!double.IsNaN(newManholeParameters.Level))
                        {
                            // create the level in the manole
                            ILevelInManhole bindedLevelInManhole = new LevelInManhole();
                            bindedLevelInManhole.Level = levelsCalculator.GetPipeBottomLevelAtManhole(i);     
                            // Levels calculated here are marked as constructive, to tell them
                            // apart from measured levels.
                            bindedLevelInManhole.Status = fogMeasurementTypes.Constructive;
                            createdManhole.Levels = bindedLevelInManhole;
                        }

                        var buffer = GdbUtils.CreateFeatureBuffer(manholesElement.ESRIFeatureClass);
                        ManholeBufferInitializer.Structure = Structure; //for multithreading support
                        ManholeBufferInitializer.FillBuffer(buffer, new FogBufferInitializeParameters
                        {
                            Id = id,
                            Location = manhole.Location,
                            Parameters = newManholeParameters
                        });

                        CurrentProject.Structure.ObjectGroupFactory.OnCreatingFeature(buffer, featureClass);

                        // The database object id is not used further; the constructed manhole is
                        // identified by its string id.
                        var createdId = manholeCursor.InsertFeature(buffer);

                        // Dispose the object, because the cursor will be released
                        // before garbage collecting.
                        manholesElement.FogObjectGroup.DisposeObject(createdId);
                    }

                    // Added after the cursor block, so a failed insert throws before the list
                    // grows and the indexes stay aligned.
                    createdManholes.Add(createdManhole);

                    continue;
                }
            }

            return createdManholes;
        }
    }
}
