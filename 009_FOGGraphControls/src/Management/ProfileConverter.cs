/*
 * Links a project's manhole and pipe feature layers with longitudinal profile data. Map selections
 * are collected into network paths and turned into section objects or profile datasets, and
 * section objects are pushed back as map selections. Datasets are written back to the database
 * through a writer. Setting CurrentProject must come first: it builds the application context,
 * takes the profile elements updater and sets the node and pipe element descriptions, whose
 * setters cache the two feature layers. Most methods check those layers before working, and
 * network or result-manager failures are rethrown as ProfileDatasetConstructionException.
 */
using System;
using FOG.Common;
using FOG.Common.Properties;
using FOG.GraphControls.Management.ProfileAdapting;
using FOG.Interfaces;

namespace FOG.GraphControls.Management
{
    /// <summary>
    /// Converts content items of a longitudinal profile data set to visual elements on the map and vice versa.
    /// </summary>
    public sealed class ProfileConverter
    {
        #region Private

        /// <summary>
        /// Project that supplies the structure, network, GUI configuration and simulation results.
        /// Every query in this class goes through it.
        /// </summary>
        private ICalveNia m_currentProject;
        /// <summary>
        /// Feature layers cached from the element descriptions' ESRIFeatureLayer.
        /// ValidateMapLayerLinks requires both to be non-null before map or network work.
        /// </summary>
        private ESRI.ArcGIS.Carto.IGeoFeatureLayer m_pipesLayer;
        private ESRI.ArcGIS.Carto.IGeoFeatureLayer m_nodesLayer;
        private IFogElement m_nodeElement;
        private IFogElement m_pipeElement;
        /// <summary>
        /// Built from the project's application configuration; its DefaultMapContext performs the
        /// feature selection.
        /// </summary>
        private ApplicationContext m_appContext;

        #endregion Private

        #region Public

        public ICalveNia CurrentProject
        {
            get { return m_currentProject; }
            set
            {
                m_currentProject = value;
                // Assigning null only replaces the reference, so the context, updater, elements
                // and layers keep what the previous project set.
                if (m_currentProject != null)
                {
                    m_appContext = new ApplicationContext(m_currentProject.ConfigurationManager.Application);
                    // The updater must be assigned before the two element descriptions below,
                    // because their setters hand each element to it.
                    ProfileElementsUpdater = m_currentProject.GuiConfiguration.ProfileElementsUpdater;
                    NodesClassDescription = m_currentProject.Structure[FOG.Interfaces.StructureConstants.Manholes.ELEMENT_NAME];
                    PipesClassDescription = m_currentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];
                }
            }
        }

        private IFogElement PipesClassDescription
        {
            get { return m_pipeElement; }
            set
            {
                m_pipeElement = value;
                if (m_pipeElement != null)
                {
                    // The layer is replaced only for a non-null element, so a null description
                    // keeps the previous layer while the updater still receives null.
                    m_pipesLayer = (ESRI.ArcGIS.Carto.IGeoFeatureLayer)m_pipeElement.ESRIFeatureLayer;
                }
                ProfileElementsUpdater.PipeElement = m_pipeElement;
            }
        }

        private IFogElement NodesClassDescription
        {
            get { return m_nodeElement; }
            set
            {
                m_nodeElement = value;
                if (m_nodeElement != null)
                {
                    m_nodesLayer = (ESRI.ArcGIS.Carto.IGeoFeatureLayer)m_nodeElement.ESRIFeatureLayer;
                }
                ProfileElementsUpdater.NodeElement = m_nodeElement;
            }
        }

        private ILongitudinalProfileElementsUpdater ProfileElementsUpdater { get; set; }

        public void SetSelectionInMapBySectionObject(IFOGLongitudinalSectionContent sectionObject)
        {
            // Throws ArgumentException before the application context is touched if either layer
            // is missing.
            ValidateMapLayerLinks();

            // For each layer, the element's ID field is mapped to its ESRI field name, and the
            // features whose IDs are listed in the section object are selected.
            m_appContext.DefaultMapContext.SelectFeatures(m_nodesLayer, m_nodeElement.Fields.FindESRIName(m_nodeElement.Fields.IDFieldName), sectionObject.Manholes, false);
            m_appContext.DefaultMapContext.SelectFeatures(m_pipesLayer, m_pipeElement.Fields.FindESRIName(m_pipeElement.Fields.IDFieldName), sectionObject.Pipes, false);

            // Redraws only the selection draw phase of both layers so the new selection shows on
            // the map.
            m_nodeElement.Refresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
            m_pipeElement.Refresh(ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
        }

        /// <exception cref="ProfileDatasetConstructionException">If selected elements doesnt form a single path.</exception>
        internal IFOGLongitudinalSectionContent GetSectionObjectBySelection()
        {
            // Starts empty, so without a project the caller gets a section with no manholes or
            // pipes rather than null.
            IFOGLongitudinalSectionContent result = new FOGLongitudinalSectionObject();

            if (CurrentProject != null)
            {
                ValidateMapLayerLinks();

                IFogNetworkPath netPath;
                try
                {
                    // Builds one network path from the current map selection. The documented case
                    // of a selection that is not a single path surfaces here.
                    netPath = CurrentProject.Structure.Network.CollectSelectionToNetworkPath(ProfileElementsUpdater, true);
                }
                catch (Exception e)
                {
                    // Keeps the caught exception's message and its inner exception, and marks the
                    // report to be shown without details.
                    throw new ProfileDatasetConstructionException(e.Message, e.InnerException, true);
                }
                // Only IDs are stored, in the order the path yields them.
                // RestoreExistingNetworkPath later takes these lists back to rebuild the path.
                foreach (var man in netPath.Manholes)
                {
                    result.Manholes.Add(man.ID);
                }
                foreach (var pipe in netPath.Pipes)
                {
                    result.Pipes.Add(pipe.ID);
                }
            }
            return result;
        }


        /// <summary>
        /// Rebuilds a dataset from stored IDs: the network restores the path, the constructor fills
        /// the dataset from it, and simulation curves are loaded. Without a project, the newly
        /// created empty dataset is returned.
        /// </summary>
        internal ILongitudinalProfileDataset GetProfileBySectionObject(IFOGLongitudinalSectionContent sectionObject)
        {
            ValidateMapLayerLinks();

            FOG.GraphControls.Management.ProfileAdapting.ProfileDatasetConstructor typeAdapter = CreateProfileDatasetConstructor();

            typeAdapter.CreateNewProfileDataset();
            ILongitudinalProfileDataset result = typeAdapter.ProfileDatasetObject;
            if (CurrentProject != null)
            {
                IFogNetworkPath finalPath;
                try
                {
                    finalPath = CurrentProject.Structure.Network.RestoreExistingNetworkPath(ProfileElementsUpdater,
                                                                                             sectionObject.Manholes,
                                                                                            sectionObject.Pipes, true);
                }
                catch (Exception e)
                {
                    // Any restore failure is reported with a fixed message about an incomplete
                    // path. The original exception is kept as the inner exception.
                    throw new ProfileDatasetConstructionException(Resources.PROFILE_IS_BASED_ON_NOT_COMPLETE_PATH, e, true);
                }

                typeAdapter.FillContentFromPathSelection(finalPath);
                UpdateResultCurves(result);
            }
            return typeAdapter.ProfileDatasetObject;
        }

        internal ILongitudinalProfileDataset ConvertMapSelectionToProfile()
        {
            // Selection to path to dataset. Without a project the path is null, and the result is
            // an empty dataset.
            return ConvertNetworkPathToProfileDataset(ConvertMapSelectionToNetworkPath());
        }

        public ILongitudinalProfileDataset ConvertNetworkPathToProfileDataset(IFogNetworkPath pathSelection)
        {
            FOG.GraphControls.Management.ProfileAdapting.ProfileDatasetConstructor typeAdapter = CreateProfileDatasetConstructor();

            typeAdapter.CreateNewProfileDataset();

            // A null path leaves the dataset freshly created and empty, with no result curves
            // loaded.
            if (pathSelection != null)
            {
                typeAdapter.FillContentFromPathSelection(pathSelection);
                UpdateResultCurves(typeAdapter.ProfileDatasetObject);
            }
            return typeAdapter.ProfileDatasetObject;
        }

        private IFogNetworkPath ConvertMapSelectionToNetworkPath()
        {
            ValidateMapLayerLinks();

            IFogNetworkPath result = null;
            if (CurrentProject != null)
            {
                try
                {
                    result = CurrentProject.Structure.Network.CollectSelectionToNetworkPath(ProfileElementsUpdater, true);
                }
                catch (Exception e)
                {
                    // Unlike GetSectionObjectBySelection, this keeps the whole exception as inner
                    // and marks the report to show details.
                    throw new ProfileDatasetConstructionException(e.Message, e, false);
                }
            }
            return result;
        }

        internal void UpdateCurrentProfileValues(ILongitudinalProfileDataset longitudinalProfileDataset, bool reinitializeCurves)
        {
            // An empty dataset returns before validation, so it never throws for missing layers.
            if (longitudinalProfileDataset.IsEmpty)
            {
                return;
            }

            ValidateMapLayerLinks();

            FOG.GraphControls.Management.ProfileAdapting.ProfileDatasetConstructor constructor = CreateProfileDatasetConstructor();
            // The constructor is pointed at the existing dataset instead of creating one, so its
            // network data is refreshed in place.
            constructor.ProfileDatasetObject = longitudinalProfileDataset;
            constructor.UpdateProfileNetwork();

            // Curves are reloaded only on request, because UpdateResultCurves clears the result
            // set and loads both permanent and current results again.
            if (reinitializeCurves)
            {
                UpdateResultCurves(longitudinalProfileDataset);
            }

            longitudinalProfileDataset.UpdateAllProfileElements();
        }

        internal void UpdateCurrentResultsInProfileDataset(ILongitudinalProfileDataset longitudinalProfileDataset)
        {
            try
            {
                // Loads only current results into the existing result set without clearing it. A
                // dataset without manholes is left unchanged. Inside the try, a missing layer is
                // also wrapped with the curve error message.
                if (longitudinalProfileDataset.Manholes.Count > 0)
                {
                    ValidateMapLayerLinks();

                    if (CurrentProject != null)
                    {
                        if (CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists)
                        {
                            CurrentProject.Structure.Simulation.ResultManager.LoadCurrentResultsToLPDataSet(longitudinalProfileDataset.ResultElementSet,
                                                                             longitudinalProfileDataset.GetManholeIds(),
                                                                             longitudinalProfileDataset.GetPipeIds());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new ProfileDatasetConstructionException(Resources.ERROR_PROFILE_CONVERTER_CURVE, e);
            }
        }

        public void ConvertFromProfile(ILongitudinalProfileDataset profileDataset)
        {
            ProfileDatasetWriter writer = CreateProfileDatasetWriter(profileDataset);

            // The writer validates the dataset as part of writing it to the database for the
            // current project.
            writer.WriteToDatabaseWithValidation();
        }

        /// <summary>
        ///Validates if object has all prerequisites to succesfully query database and to select necessary elements in the map
        /// </summary>
        /// <exception cref="ArgumentException">
        /// If attempts to convert data with no layers being assigned- this would cause massive
        /// NullPointers (user might have deleted needed layers).
        /// </exception>
        private void ValidateMapLayerLinks()
        {
            // The node layer is checked first, so when both layers are missing the node-layer
            // message is the one reported.
            if (m_nodesLayer == null)
            {
                throw new ArgumentException(Resources.ERROR_PROFILE_CONVERTER_NODE_LAYER);
            }

            if (m_pipesLayer == null)
            {
                throw new ArgumentException(Resources.ERROR_PROFILE_CONVERTER_PIPE_LAYER);
            }
        }

        private FOG.GraphControls.Management.ProfileAdapting.ProfileDatasetConstructor CreateProfileDatasetConstructor()
        {
            // Each call returns a fresh constructor that shares the current project and both
            // element descriptions.
            return new FOG.GraphControls.Management.ProfileAdapting.ProfileDatasetConstructor
                       {
                           CurrentProject = CurrentProject,
                           NodesClassDescription = NodesClassDescription,
                           PipesClassDescription = PipesClassDescription,
                       };
        }

        private ProfileDatasetWriter CreateProfileDatasetWriter(ILongitudinalProfileDataset profileDataset)
        {
            return new ProfileDatasetWriter(profileDataset)
                       {
                           CurrentProject = CurrentProject,
                       };
        }

        private void UpdateResultCurves(ILongitudinalProfileDataset profileDataset)
        {
            if (CurrentProject != null)
            {
                try
                {
                    // The set is cleared before the simulation checks. A dataset with a project
                    // but no simulation or no stored results therefore ends with no curves.
                    profileDataset.ResultElementSet.Clear();

                    if (CurrentProject.Structure.Simulation != null)
                    {
                        if (CurrentProject.Structure.Simulation.ResultManager.SimulationResultExists)
                        {
                            string[] nodeIDs = profileDataset.GetManholeIds();
                            string[] pipeIDs = profileDataset.GetPipeIds();

                            // Permanent results go into the set first, then current results, both
                            // keyed by the same manhole and pipe ID arrays.
                            CurrentProject.Structure.Simulation.ResultManager.LoadPermanentResultsToLPDataSet(profileDataset.ResultElementSet, nodeIDs, pipeIDs);
                            CurrentProject.Structure.Simulation.ResultManager.LoadCurrentResultsToLPDataSet(profileDataset.ResultElementSet, nodeIDs, pipeIDs);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new ProfileDatasetConstructionException(Resources.ERROR_PROFILE_CONVERTER_CURVE, e);
                }
            }
        }

        #endregion Public
    }
}
