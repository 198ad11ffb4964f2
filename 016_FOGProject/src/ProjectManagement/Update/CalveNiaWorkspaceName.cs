/*
 * Describes a project workspace and builds its template name from the project type and a main
 * spatial reference. The main reference is the one used by the most feature classes in the
 * workspace, compared by name. A workspace with no feature class that has a spatial reference
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement.Update
{
    public class CalveNiaWorkspaceName : ICalveNiaWorkspaceName
    {
        #region ICalveNiaWorkspaceName Members

        public IWorkspace Workspace
        {
            get;
            set;
        }

        public ProjectTypes ProjectType
        {
            get;
            set;
        }

        public ICalveNiaTemplateName GetTemplateName()
        {
            return new CalveNiaTemplateName
            {
                ProjectType = ProjectType,
                MainSpatialReference = GetMainSpatialReference(Workspace)
            };
        }

        /// <summary>
        /// One pass counts feature classes per spatial reference name and keeps the last reference
        /// object seen for each name.
        /// </summary>
        private ISpatialReference GetMainSpatialReference(IWorkspace workspace)
        {
            var typeUsages = new Dictionary<string, int>();
            var spatialReferences = new Dictionary<string, ISpatialReference>();
            using (var classIterator = new SafeDatasetIterator())
            {
                classIterator.Initalize(workspace, esriDatasetType.esriDTFeatureClass);
                foreach (IDataset dataset in classIterator)
                {
                    var spatialReference = ((IGeoDataset)dataset).SpatialReference;
                    if (spatialReference != null)
                    {
                        string srName = spatialReference.Name;
                        spatialReferences[srName] = spatialReference;
                        int typeUsage;
                        // If the name is new, TryGetValue leaves typeUsage at 0, so the increment
                        // records 1.
                        typeUsages.TryGetValue(srName, out typeUsage);
                        typeUsages[srName] = ++typeUsage;
                    }
                }
            }

            // Feature classes without a spatial reference are not counted, so this also throws
            // when every class lacks one.
            if (typeUsages.Count == 0)
            {
                throw new Exception(
                    string.Format(Resources.DATABASE_TO_UPDATE_HAS_NO_FEATURE_CLASSES_TEMPLATE, 
                    workspace.PathName));
            }
            // Keeps the highest count, and on a tie the pair met first in enumeration wins because
            // of >=; counts A:3, B:5, C:5 give B.
            string key = typeUsages.Aggregate((frequencyPair1, frequencyPair2) => 
                                              frequencyPair1.Value >= frequencyPair2.Value
                                                  ? frequencyPair1
                                                  : frequencyPair2).Key;

            return spatialReferences[key];
        }

        #endregion
    }
}
