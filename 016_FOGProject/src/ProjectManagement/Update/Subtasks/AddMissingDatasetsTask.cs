/*
 * Copies each template dataset that the project workspace lacks into the project, and lists the
 * copied names in NewDatasetNames. When a template name is already taken in the project by a
 * dataset of another type, a warning is logged and nothing is copied. Copy errors are logged as
 * critical rather than thrown, so the loop continues. Datasets the iterator could not open are
 * logged at the end.
 */
using System;
using System.Collections.Generic;
using FOG.Common.Properties;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
  public class AddMissingDatasetsTask : ProjectUpdateSubTask
  {
    public ICalveNiaTemplateDataset TemplateDataset { get; set; }

    public IList<DatasetName> NewDatasetNames { get; set; }

    protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
    {
      // The list is replaced on every run, so it describes only the latest perform.
      NewDatasetNames = new List<DatasetName>();
      var projectWorkspace = (IWorkspace2) workspaceName.Workspace;
      var templateWorkspace = TemplateDataset.OpenTemplateWorkspace(workspaceName.GetTemplateName());

      // The names are collected once, before any copy, so datasets added during the loop are not
      // in this dictionary.
      var existingDatasetNames = CollectExistingDatasetNames(workspaceName.Workspace);

      using (var iter = new SafeDatasetIterator()) {
        iter.Initalize(templateWorkspace, esriDatasetType.esriDTAny);
        foreach (IDataset templateDataset in iter) {
          // NameExists checks the name together with the type. A template feature class "A" is
          // missing if the project has no feature class "A". If the project has a table "A", the
          // dictionary lookup below finds it and a warning is logged.
          if (!projectWorkspace.NameExists[templateDataset.Type, templateDataset.Name]) {
            if (!existingDatasetNames.ContainsKey(templateDataset.Name)) {
              CopyDatasetToWorkspace(templateDataset, workspaceName.Workspace);

              NewDatasetNames.Add(new DatasetName
                                    {
                                      Name = templateDataset.Name,
                                      Type = templateDataset.Type
                                    });
            }
            else {
              Log.AddEntry(
                TaskName,
                string.Format(
                  Resources.REPLACE_ERROR_ANOTHER_DATASET_IS_TAKING_PLACE_TEMPLATE,
                  templateDataset.Name,
                  existingDatasetNames[templateDataset.Name]
                  ),
                EventType.Warning
                );
            }
          }
        }
        LogUnopenedDatasets(iter);
      }
    }

    /// <summary>
    /// Keyed by name only, so a lookup matches a dataset of any type.
    /// </summary>
    private static IDictionary<string, esriDatasetType> CollectExistingDatasetNames(IWorkspace workspace)
    {
      IEnumDatasetName enumDatasetName = workspace.get_DatasetNames(esriDatasetType.esriDTAny);
      IDictionary<string, esriDatasetType> existingDatasetNames = new Dictionary<string, esriDatasetType>();

      IDatasetName datasetName;
      while ((datasetName = enumDatasetName.Next()) != null) {
        existingDatasetNames.Add(datasetName.Name, datasetName.Type);
      }
      return existingDatasetNames;
    }

    /// <summary>
    /// Logs the error as critical and returns normally, so the caller goes on to record the name.
    /// </summary>
    private void CopyDatasetToWorkspace(IDataset dataset, IWorkspace workspace)
    {
      var copyPaste = new CopyPasteGdbData();

      try {
        copyPaste.CopyPasteGeodatabaseData(dataset, workspace);
      }
      catch (Exception error) {
        Log.AddEntry(TaskName, error.Message, EventType.Critical);
      }
    }

    public override string TaskName
    {
      get { return FOG.Common.Properties.Resources.ADD_MISSING_DATASETS_TASK_NAME; }
    }

    /// <summary>
    /// The name and type of one dataset copied from the template.
    /// </summary>
    public class DatasetName
    {
      public string Name { get; set; }

      public esriDatasetType Type { get; set; }
    }
  }
}
