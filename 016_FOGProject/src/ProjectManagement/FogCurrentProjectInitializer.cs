/*
 * Prepares an opened project for use. When the repository is a workspace, it re-derives the site
 * and computation data paths from the hive directory that each store type points to. When the
 * project's metadata is not yet marked initialized, it sets the map's spatial reference, zooms to
 * the combined extent of the manhole and catchment layers, marks the metadata initialized and
 * saves the map document. Context and Repository must both be set before InitializeCurrentProject
 * is called, or Validate throws.
 */
namespace FOG.Project.ProjectManagement
{
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common;
    using FOG.Interfaces;
    using System;
    using System.IO;

    internal class FogCurrentProjectInitializer
    {
        public FOG.Common.ApplicationContext Context { get; set; }

        /// <summary>
        /// Reached by casting Repository to IFOGRepository, so it throws an InvalidCastException if
        /// Repository does not implement that interface.
        /// </summary>
        private IFogConfigurationManager ConfigurationManager
        {
            get
            {
                return ((IFOGRepository)Repository).ConfigurationManager;
            }
        }

        public FOG.Interfaces.ICalveNiaRepository Repository { get; set; }

        /// <summary>
        /// A null project returns before Validate runs, so a missing Context or Repository goes
        /// unnoticed in that case. The path update always runs before the first-time map setup.
        /// </summary>
        public void InitializeCurrentProject(ICalveNia currentProject)
        {
            if (currentProject == null)
            {
                return;
            }
            Validate();
            if (((IFOGRepository)Repository).IsWorkspace)
            {
                UpdateSiteAndComputationPathsIfRequired(currentProject);
            }
            if (!currentProject.Metadata.Initialized)
            {
                InitializeMapAndMetadataForNewlyCreatedProject(currentProject);
            }
        }

        /// <summary>
        /// Workspace hives resolve to the workspace directory, server hives to the server directory
        /// and relative hives to the external directory. A missing server or external directory, or
        /// any other enum value, yields an empty string, and the path constructor receives that
        /// empty string as is.
        /// </summary>
        private string GetHiveDirectoryPath(WorkspaceHiveType hiveType)
        {
            switch (hiveType)
            {
                case WorkspaceHiveType.WorkspaceHives:
                    return Repository.WorkspaceDir.FullName;

                case WorkspaceHiveType.ServerHives:
                    if (Repository.ServerDir == null)
                    {
                        return string.Empty;
                    }
                    return Repository.ServerDir.FullName;

                case WorkspaceHiveType.RelativeHives:
                    if (Repository.ExternalDir == null)
                    {
                        return string.Empty;
                    }
                    return Repository.ExternalDir.FullName;
            }
            return string.Empty;
        }

        /// <summary>
        /// The map setup is wrapped in a catch-all, which also swallows the exception
        /// UpdateMapBySpatialReference rethrows. Either way the metadata is still marked
        /// initialized and the document is saved.
        /// </summary>
        private void InitializeMapAndMetadataForNewlyCreatedProject(ICalveNia project)
        {
            try
            {
                ISpatialReference mapSpatialReference = project.Metadata.MapSpatialReference;
                UpdateMapBySpatialReference(project, mapSpatialReference);
                // The manhole layer's extent is the starting envelope. If it is empty, no
                // catchment layer is examined and the map extent is left as it was.
                FOG.Interfaces.IFogDataLayerSet set = (FOG.Interfaces.IFogDataLayerSet)((IFogDbContext<IFogElement>)project.Structure)[StructureConstants.Manholes.ELEMENT_NAME];
                IEnvelope commonEnvelope = GdbUtils.GetCommonEnvelope(set.ESRIFeatureClass);
                if (!GeometryUtils.IsNullOrEmpty(commonEnvelope))
                {
                    IEnvelope catchmentEnvelope;
                    foreach (string catchmentElementName in project.Structure.Catchment.FOGCatchmentElementNames)
                    {
                        catchmentEnvelope = GdbUtils.GetCommonEnvelope(((FOG.Interfaces.IFogDataLayerSet)((IFogDbContext<IFogElement>)project.Structure)[catchmentElementName]).ESRIFeatureClass);
                        if (!GeometryUtils.IsNullOrEmpty(catchmentEnvelope))
                        {
                            // Each catchment envelope is projected into the manhole envelope's
                            // spatial reference before the union, and is checked for emptiness
                            // again after projecting.
                            GeometryUtils.Project<IEnvelope>(catchmentEnvelope, commonEnvelope.SpatialReference);
                            if (!GeometryUtils.IsNullOrEmpty(catchmentEnvelope))
                            {
                                commonEnvelope.Union(catchmentEnvelope);
                            }
                        }
                        // Each catchment envelope is released as a COM object whether or not it
                        // was merged.
                        CommonUtils.ReleaseComObject(catchmentEnvelope);
                    }
                    // The combined envelope is projected into the focus map's reference, which
                    // UpdateMapBySpatialReference may have just replaced, before it is set as the
                    // view extent.
                    commonEnvelope.Project(Context.FocusMap.SpatialReference);
                    Context.DefaultMapContext.SetMapExtent(commonEnvelope, 5);
                    Context.DefaultMapContext.Refresh();
                }
                CommonUtils.ReleaseComObject(commonEnvelope);
            }
            catch (Exception)
            {
            }
            // Set outside the try block, so it is set even when map setup failed; a later
            // InitializeCurrentProject on the same project then skips this method.
            project.Metadata.Initialized = true;
            project.Metadata.SaveLastModifiedNow(false);
            FileInfo fileInfo = new FileInfo(ConfigurationManager.CurrentMxdFile);
            // XOR is applied only after testing that the flag is set, because XOR on an unset
            // ReadOnly flag would turn it on instead of clearing it.
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) != 0)
            {
                fileInfo.Attributes ^= FileAttributes.ReadOnly;
            }
            ConfigurationManager.Application.SaveDocument(ConfigurationManager.CurrentMxdFile);
        }

        /// <summary>
        /// Pending edits in the project's workspace are saved through the UI first. The map's
        /// reference is replaced only when it is unlocked and the factory codes differ, so equal
        /// codes leave the map untouched. A geographic system sets distance units to decimal
        /// degrees, a projected one sets them to meters, and an unknown one sets both map and
        /// distance units to meters. Any failure is rethrown wrapped with a message.
        /// </summary>
        private void UpdateMapBySpatialReference(ICalveNia project, ISpatialReference mapSpatialReference)
        {
            try
            {
                FogEditorContext context = new FogEditorContext(Context.Editor);
                if (context.IsWorkspaceInEditState(((IFogDbContext)project.Structure).Workspace))
                {
                    context.SaveWithUi(Context.ApplicationWnd);
                }
                if (!Context.FocusMap.SpatialReferenceLocked && (mapSpatialReference.FactoryCode != Context.FocusMap.SpatialReference.FactoryCode))
                {
                    Context.FocusMap.SpatialReference = mapSpatialReference;
                    if (mapSpatialReference is IGeographicCoordinateSystem)
                    {
                        Context.FocusMap.DistanceUnits = esriUnits.esriDecimalDegrees;
                    }
                    else if (mapSpatialReference is IProjectedCoordinateSystem)
                    {
                        Context.FocusMap.DistanceUnits = esriUnits.esriMeters;
                    }
                    else if (mapSpatialReference is IUnknownCoordinateSystem)
                    {
                        Context.FocusMap.MapUnits = esriUnits.esriMeters;
                        Context.FocusMap.DistanceUnits = esriUnits.esriMeters;
                    }
                }
            }
            catch (Exception exception)
            {
                throw new Exception("Could not set specified coordinate system.\r\nDefault coordinate system will be used.", exception);
            }
        }

        /// <summary>
        /// Both paths are recomputed from each store type's hive directory, and a path is written
        /// back only when it differs ignoring case. For example, "C:\Data" versus "c:\data" is not
        /// a change. An empty computed path keeps the stored one, and the last-modified stamp is
        /// saved once, only if a path changed.
        /// </summary>
        private void UpdateSiteAndComputationPathsIfRequired(ICalveNia project)
        {
            ICalveNiaMetadata metadata = project.Metadata;
            FogRepositoryPathConstructor constructor = new FogRepositoryPathConstructor(ConfigurationManager);
            string siteDataPath = constructor.GetSiteDataPath(this.GetHiveDirectoryPath(metadata.SiteStoreType), metadata);
            bool sitePathChanged = !string.IsNullOrEmpty(siteDataPath) && (metadata.SitePath.ToLower() != siteDataPath.ToLower());
            if (sitePathChanged)
            {
                metadata.SetValue("Site Path", siteDataPath);
            }
            string computationDataPath = constructor.GetComputationDataPath(this.GetHiveDirectoryPath(metadata.ComputationStoreType), metadata);
            bool computationPathChanged = !string.IsNullOrEmpty(computationDataPath) && (metadata.ComputationPath.ToLower() != computationDataPath.ToLower());
            if (computationPathChanged)
            {
                metadata.SetValue("Computation Path", computationDataPath);
            }
            if (sitePathChanged || computationPathChanged)
            {
                metadata.SaveLastModifiedNow(false);
            }
        }

        /// <summary>
        /// Both properties are publicly settable, so either may still be null when the entry point
        /// runs.
        /// </summary>
        private void Validate()
        {
            if (Repository == null)
            {
                throw new InvalidOperationException("Repository is null");
            }
            if (Context == null)
            {
                throw new InvalidOperationException("Context is null");
            }
        }
    }
}
