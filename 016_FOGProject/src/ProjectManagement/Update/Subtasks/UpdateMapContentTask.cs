/*
 * Adds each newly found feature-class dataset to the project map as a layer, then saves the map
 * once. The project context must be set before the task runs, because it both opens the map for
 * the given workspace and saves it afterwards. An empty name list, or a map that cannot be opened,
 * ends the task without saving. Validation failures are logged as warnings instead of being
 * rethrown, so the update goes on.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Controls;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    public class UpdateMapContentTask : ProjectUpdateSubTask
    {
        public IList<AddMissingDatasetsTask.DatasetName> NewDatasetNames { get; set; }

        public override string TaskName
        {
            get { return FOG.Common.Properties.Resources.ADD_MISSING_DATASETS_TO_MAP_TASK; }
        }

        public CalveNiaUpdaterProjectContext ProjectContext { get; set; }

        protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
        {
            try
            {
                if (ProjectContext == null)
                {
                    throw new System.InvalidOperationException("ProjectContext is null");
                }

                // With nothing to add, no map is opened and nothing is saved.
                if (NewDatasetNames.Count == 0)
                {
                    return;
                }

                // The new datasets are feature classes of layers in the map;
                // each of them is added to the map as a layer.

                var ws = (IFeatureWorkspace)workspaceName.Workspace;

                IMap map = ProjectContext.OpenMap(workspaceName);
                if (map == null)
                {
                    return;
                }

                foreach (AddMissingDatasetsTask.DatasetName dataset in NewDatasetNames)
                {
                    // Datasets of any other type, such as plain tables, get no layer here.
                    if (dataset.Type == esriDatasetType.esriDTFeatureClass)
                    {
                        IFeatureClass featClass = ws.OpenFeatureClass(dataset.Name);
                        IFeatureLayer featLayer = CartoUtils.CreateFeatureLayer(featClass);
                        // Layers are added in the order of NewDatasetNames.
                        map.AddLayer(featLayer);
                    }
                }

                // Saving comes only after every layer is added, so an exception while opening a
                // feature class leaves the map unsaved.
                ProjectContext.SaveMap();
            }
            catch (FogValidationException ex)
            {
                Log.AddEntry(TaskName, ex.Message, EventType.Warning);
            }
        }
    }
}
