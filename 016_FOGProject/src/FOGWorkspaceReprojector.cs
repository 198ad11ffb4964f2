/*
 * Changes the spatial reference of feature classes in file geodatabases under a template folder,
 * one geodatabase per Stepped call. Started finds all folders named *.gdb at any depth and sizes
 * the progress to their count. Each step opens one geodatabase and visits feature classes at its
 * root and inside its feature datasets. It alters those whose current spatial reference has the
 * factory code given as fromCoordinateSystemCode. Failures are collected as text rather than
 * thrown, and any text from a step sets the error flag.
 */
using System;
using System.IO;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project
{
    internal sealed class FOGWorkspaceReprojector : BaseFOGProcess
    {
        private DirectoryInfo m_templateDirectory;
        private ISpatialReference m_newSpatialReference;
        private int m_fromCoordinateSystemCode;
        private float m_recommendedGridSize;

        /// <summary>
        /// Filled by Started; Stepped handles the folder at m_directoryIndex and then advances it.
        /// </summary>
        private DirectoryInfo[] m_geodatabaseFolders;
        private int m_directoryIndex;

        public FOGWorkspaceReprojector(DirectoryInfo templateDirectory, ISpatialReference newSpatialReference, int fromCoordinateSystemCode, float recommendedGridSize, IFogConfigurationManager configManager)
            : base(configManager)
        {
            m_templateDirectory = templateDirectory;
            m_newSpatialReference = newSpatialReference;
            m_fromCoordinateSystemCode = fromCoordinateSystemCode;
            m_recommendedGridSize = recommendedGridSize;
        }

        /// <summary>
        /// Returns -1 when no geodatabase folder exists, ending the process before any Stepped
        /// call; otherwise 1, so Stepped can rely on at least one folder.
        /// </summary>
        public override long Started()
        {
            m_geodatabaseFolders = m_templateDirectory.GetDirectories("*.gdb", SearchOption.AllDirectories);

            m_directoryIndex = 0;
            if (m_geodatabaseFolders == null || m_geodatabaseFolders.Length == 0)
            {
                return -1;
            }
            m_progressUI.CountSteps = m_geodatabaseFolders.Length;

            return 1;
        }

        public override long Stepped()
        {
            // Returned error text marks the process as failed and is shown; nothing here checks
            // for abort or cancellation.
            string errorMessages = ChangeWorkspaceProjection(m_geodatabaseFolders[m_directoryIndex].FullName, m_newSpatialReference, m_fromCoordinateSystemCode, m_recommendedGridSize, null);
            if (errorMessages.Length > 0)
            {
                m_errorOccured = true;
                new FOGException(errorMessages, null, true);
            }

            // E.g. with 3 folders, the third call moves the index to 3 and returns -1.
            m_directoryIndex++;
            if (m_directoryIndex >= m_geodatabaseFolders.Length)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Returns the collected error text, trimmed. Each matched class appends its result plus a
        /// newline even on success, so successful classes add only whitespace that Trim removes,
        /// and an empty result means no failures. Exceptions from opening the workspace or
        /// enumerating datasets are not caught here.
        /// </summary>
        private string ChangeWorkspaceProjection(string workspacePath, ISpatialReference newSpatialReference, int fromCoordinateSystemCode, float recommendedGridSize, ITrackCancel trackCancel)
        {
            string errorMessages = string.Empty;
            IWorkspace ifOpenWorkspace = GdbUtils.OpenWorkspaceFromFile(workspacePath, WorkspaceType.FileGeodatabase);
            IEnumDataset pEnumDataset = ifOpenWorkspace.get_Datasets(esriDatasetType.esriDTFeatureClass);
            pEnumDataset.Reset();
            IDataset pEnDataset = null;
            while ((pEnDataset = pEnumDataset.Next()) != null)
            {
                IGeoDataset geoDataset = pEnDataset as IGeoDataset;
                IFeatureClass curFeatureClass = pEnDataset as IFeatureClass;
                // Feature classes listed at the workspace root are matched here; those inside
                // feature datasets are handled below.
                if (geoDataset != null && geoDataset.SpatialReference != null && geoDataset.SpatialReference.FactoryCode == fromCoordinateSystemCode)
                {
                    errorMessages += ChangeFeatureClassProjection(curFeatureClass, newSpatialReference, workspacePath, recommendedGridSize, trackCancel) + Environment.NewLine;
                }
                // Each COM object is released as soon as it has been examined.
                CommonUtils.ReleaseComObject(pEnDataset);
            }

            IEnumDataset pEnumFeatureDatasets = ifOpenWorkspace.get_Datasets(esriDatasetType.esriDTFeatureDataset);
            pEnumFeatureDatasets.Reset();
            IDataset pFeatureDataset = null;
            while ((pFeatureDataset = pEnumFeatureDatasets.Next()) != null)
            {
                // Feature classes inside a feature dataset are only reachable through its Subsets.
                IEnumDataset pSubsets = ((IFeatureDataset)pFeatureDataset).Subsets;
                pSubsets.Reset();
                IDataset pSubset = null;
                while ((pSubset = pSubsets.Next()) != null)
                {
                    IGeoDataset subGeoDataset = pSubset as IGeoDataset;
                    IFeatureClass subFeatureClass = pSubset as IFeatureClass;
                    if (subFeatureClass != null && subGeoDataset != null && subGeoDataset.SpatialReference != null && subGeoDataset.SpatialReference.FactoryCode == fromCoordinateSystemCode)
                    {
                        errorMessages += ChangeFeatureClassProjection(subFeatureClass, newSpatialReference, workspacePath, recommendedGridSize, trackCancel) + Environment.NewLine;
                    }
                    CommonUtils.ReleaseComObject(pSubset);
                }
                CommonUtils.ReleaseComObject(pSubsets);
                CommonUtils.ReleaseComObject(pFeatureDataset);
            }
            CommonUtils.ReleaseComObject(pEnumFeatureDatasets);

            CommonUtils.ReleaseComObject(pEnumDataset);
            pEnumDataset = null;

            CommonUtils.ReleaseComObject(ifOpenWorkspace);
            ifOpenWorkspace = null;

            return errorMessages.Trim();
        }

        /// <summary>
        /// Gives the feature class the new spatial reference and returns error text or an empty
        /// string. The existing reference first receives the new reference's XY domain, then
        /// AlterSpatialReference swaps in the new one, and UpdateExtent recalculates the class
        /// extent. A null class or reference returns empty with no change; any exception's message
        /// is returned with a trailing newline.
        /// </summary>
        private string ChangeFeatureClassProjection(IFeatureClass featureClass, ISpatialReference newSpatialReference, string workspacePath, float recommendedGridSize, ITrackCancel trackCancel)
        {
            string errorMessages = string.Empty;

            try
            {
                if (featureClass == null || newSpatialReference == null)
                {
                    return errorMessages;
                }

                double xMin, xMax, yMin, yMax;
                newSpatialReference.GetDomain(out xMin, out xMax, out yMin, out yMax);
                double xyResolution = (newSpatialReference as ISpatialReferenceResolution).get_XYResolution(false);

                IGeoDataset geoDataset = featureClass as IGeoDataset;
                if (geoDataset is IGeoDatasetSchemaEdit)
                {
                    geoDataset.SpatialReference.SetDomain(xMin, xMax, yMin, yMax);
                    (geoDataset as IGeoDatasetSchemaEdit).AlterSpatialReference(newSpatialReference);
                }

                IFeatureClassManage featureManager = (IFeatureClassManage)featureClass;
                // Runs even when the dataset lacks IGeoDatasetSchemaEdit and no reference was
                // changed.
                featureManager.UpdateExtent();
            }
            catch (Exception exception)
            {
                errorMessages += exception.Message + Environment.NewLine;
            }
            return errorMessages;
        }
    }
}
