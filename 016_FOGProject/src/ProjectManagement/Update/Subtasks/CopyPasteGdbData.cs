/*
 * Copies one dataset into another geodatabase workspace using geodatabase data transfer. It takes
 * the source dataset's name and the target workspace's name from their FullName values. It then
 * generates a name mapping for that single dataset and passes it to Transfer. The call throws when
 * either workspace is a file system workspace, before anything is copied.
 */
using System;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Project.ProjectManagement.Update.Subtasks;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
namespace FOG.Project.ProjectManagement.Update.Subtasks
{
  internal class CopyPasteGdbData
  {
    public void CopyPasteGeodatabaseData(IDataset sourceDataset, IWorkspace targetWorkspace)
    {
      IWorkspace inWorkspace = sourceDataset.Workspace;
      if (inWorkspace.Type == esriWorkspaceType.esriFileSystemWorkspace ||
          targetWorkspace.Type == esriWorkspaceType.esriFileSystemWorkspace) {
        throw new Exception(Resources.IN_OR_OUT_DATASET_TYPE_IS_WRONG);
      }
      IWorkspaceName targetWorkspaceName = GetTargetWorkspaceName(targetWorkspace);
      IDatasetName datasetName = GetSourceDatasetName(sourceDataset);
      Transfer(datasetName, targetWorkspaceName);
    }

    private static void Transfer(IDatasetName datasetName, IWorkspaceName targetWorkspaceName)
    {
      // A new transfer object is made for each call, and its mapping and transfer run on that same
      // object.
      IGeoDBDataTransfer geoDbDataTransfer = new GeoDBDataTransferClass();
      IEnumNameMapping mappings = PrepareNameMapping(datasetName, targetWorkspaceName, geoDbDataTransfer);
      geoDbDataTransfer.Transfer(mappings, (IName) targetWorkspaceName);
    }

    private static IEnumNameMapping PrepareNameMapping(
      IDatasetName datasetName, IWorkspaceName targetWorkspaceName, IGeoDBDataTransfer geoDbDataTransfer
      )
    {
      IEnumNameMapping enumNameMapping;
      IEnumName enumName = new NamesEnumeratorClass();
      ((IEnumNameEdit) enumName).Add((IName) datasetName);
      // The mapping goes to Transfer as generated, with no change to target names.
      geoDbDataTransfer.GenerateNameMapping(enumName, (IName) targetWorkspaceName, out enumNameMapping);
      return enumNameMapping;
    }

    private static IWorkspaceName GetTargetWorkspaceName(IWorkspace targetWorkspace)
    {
      // The workspace is read as an IDataset only to get its FullName, which is cast to a
      // workspace name.
      var parentDataset = (IDataset) targetWorkspace;
      var targetWorkspaceName = (IWorkspaceName) parentDataset.FullName;
      return targetWorkspaceName;
    }

    private static IDatasetName GetSourceDatasetName(IDataset sourceDataset)
    {
      return (IDatasetName) sourceDataset.FullName;
    }
  }
}
