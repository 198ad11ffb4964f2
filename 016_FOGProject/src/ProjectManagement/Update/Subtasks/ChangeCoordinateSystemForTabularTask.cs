/*
 * Brings tabular-data feature classes in the project into line with the template's coordinate
 * system. For each template feature class that the project has under the same name and type, and
 * that counts as tabular data, the two spatial references are compared. If they are not
 * compatible, the project class is renamed with a hash suffix and the template class is copied in
 * under the original name. The rows of the renamed class are then inserted into the fresh copy,
 * keeping their coordinates, and the renamed class is deleted. If the copy fails, the error is
 * logged as critical and the renamed class stays in place.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.Utilities;
using FOG.Common.Utilities.Mapping;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
  public class ChangeCoordinateSystemForTabularTask : ProjectUpdateSubTask
  {
    private readonly ShaHasher m_hasher = new ShaHasher();

    public ChangeCoordinateSystemForTabularTask()
    {
      // The task is marked as included as soon as it is built.
      IsIncluded = true;
    }

    public ICalveNiaTemplateDataset TemplateDataset { get; set; }

    protected override void DoPerform(ICalveNiaWorkspaceName workspaceName)
    {
      var projectWorkspace = (IWorkspace2) workspaceName.Workspace;
      var templateWorkspace = TemplateDataset.OpenTemplateWorkspace(workspaceName.GetTemplateName());

      using (var iter = new SafeDatasetIterator()) {
        iter.Initalize(templateWorkspace, esriDatasetType.esriDTFeatureClass);
        foreach (IDataset templateDataset in iter) {
          if (projectWorkspace.NameExists[templateDataset.Type, templateDataset.Name] &&
              CanPerformSpatialReferenceUpdateFor(templateDataset)) {
            var targetDataset = FindTargetDataset(templateDataset, workspaceName.Workspace);
            if (!IsSpatialReferenceSimilarToTemplate(targetDataset, templateDataset)) {
              // The five-character suffix comes from a hash of the name. It frees the original
              // name for the template copy while the old rows are still needed.
              var newName = targetDataset.Name + CreateShortHash(targetDataset.Name);
              targetDataset.Rename(newName);

              var sourceFeatureClass = CopyDatasetToWorkspace(templateDataset,
                workspaceName.Workspace
                );

              // A null here means the copy failed and was logged. The renamed class is then
              // neither emptied into a copy nor deleted.
              if (sourceFeatureClass != null) {
                // The renamed project class is passed first and the fresh template copy second:
                // rows flow from the renamed class into the copy.
                CopyDatasetFeaturesIgnoringSpatialReference(
                  (IFeatureClass) targetDataset, sourceFeatureClass
                  );

                // The renamed class is deleted only after its rows have been copied without an
                // exception.
                targetDataset.Delete();
              }
            }
          }
        }
        LogUnopenedDatasets(iter);
      }
    }

    public bool CanPerformSpatialReferenceUpdateFor(IDataset templateDataset)
    {
      return FogTabularDataDestinctor.Default.IsTabularDataDataset(templateDataset);
    }

    public bool IsSpatialReferenceSimilarToTemplate(IDataset targetDataset, IDataset templateDataset)
    {
      var targetSpatialReference = GdbUtils.GetSpatialReference((IFeatureClass) targetDataset);
      var templateSpatialReference = GdbUtils.GetSpatialReference((IFeatureClass) templateDataset);
      return GeometryUtils.AreCoordinateSystemsCompatible(targetSpatialReference, templateSpatialReference);
    }

    private string CreateShortHash(string name)
    {
      // Slashes, plus signs and equals signs are dropped so the suffix is a valid name part; the
      // first five characters that remain are used.
      return m_hasher.GetSHA1HashData(name).Replace("/", "").Replace("+", "").Replace("=", "").Substring(0, 5);
    }

    private IFeatureClass CopyDatasetToWorkspace(IDataset dataset, IWorkspace workspace)
    {
      var copyPaste = new CopyPasteGdbData();
      try {
        copyPaste.CopyPasteGeodatabaseData(dataset, workspace);
        // Reopens the copy by the template dataset's name, which the rename above has just freed.
        return GdbUtils.OpenFeatureClassFromWorkspace(workspace, dataset.Name);
      }
      catch (System.Exception error) {
        Log.AddEntry(TaskName, error.Message, EventType.Critical);
      }
      return null;
    }

    private void CopyDatasetFeaturesIgnoringSpatialReference(
      IFeatureClass sourceDataset, IFeatureClass targetDataset
      )
    {
      // The copy made from the template may already hold rows, so it is emptied and ends up with
      // only the project's rows.
      GdbUtils.ClearFeatureClass(targetDataset);
      var fieldMappingFactory = new FogFieldMappingFactory();

      // Fields are matched by name, with support for value converters.
      var deltaMapping = fieldMappingFactory
        .CreateMapperSupportingConverters((ITable) sourceDataset, (ITable) targetDataset)
        .UsingSimpleFieldNameMapping()
        .Value;

      var tabularDataWorkspace = GdbUtils.GetWorkspaceByFeatureClass(targetDataset);

      //Create a operation without document for the tabular data workspace 
      var transaction = FogWorkspaceEditingOperation.CreateWithoutEditor(tabularDataWorkspace);

      // A failure to insert aborts the edit session and rethrows, so no partial insert is saved.
      // The caller then skips the delete.
      transaction.StartEditing();
      try {
        var exportWorkflow = new Project.ExportImport.Core.Export.
          TableToTableExportCopyingStrategy
        {
          CopyingStrategy = new Project.ExportImport.Core.Copying.FogSimpleRowCopyingStrategy
          {
            FieldMapping = deltaMapping,
            Projector = new Project.ExportImport.Core.FogKeepGeometryCoordinatesProjector()
          },

          RowFilter = new Project.ExportImport.Core.DummySingleRowFilter(),
          SortingFilter = new Project.ExportImport.Core.FogAlwaysInsertSortingFilter(),
          IdAdapter = new Project.ExportImport.Core.DummyIdAdapterForExport(),
          ProgressBar = new FOG.Common.ProgressBars.DummyProgressBar()
        };

        // The geometry projector keeps coordinates as they are, with no projection between the two
        // coordinate systems.
        exportWorkflow.InsertNewRows((ITable) sourceDataset, (ITable) targetDataset);

        transaction.StopEditing(string.Empty);
      }
      catch {
        transaction.AbortEditing();
        throw;
      }
    }

    public override string TaskName
    {
      get { return FOG.Common.Properties.Resources.UPDATE_TABULAR_DATA_COORDINATE_SYSTEM_TASK_NAME; }
    }
  }
}
