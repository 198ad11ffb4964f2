/*
 * Keeps database rows consistent during editing. It listens to editor events, runs ordered rule
 * chains on rows being created or changed, and records deleted rows during an edit operation. Just
 * before that operation stops, it deletes the objects that depend on those rows. Initialize must
 * run first: it sets Structure, subscribes the handlers and builds both rule collections. Dispose
 * removes the subscriptions. The change registrator is cleared when an operation starts, aborts or
 * stops, and again right after the pre-stop deletion step.
 */
namespace FOG.Project.Objects.Synchronization
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;
    using FOG.Project.Objects;
    using FOG.Project.Objects.Row;
    using FOG.Project.Objects.Synchronization.Rules;
    using FOG.Project.Structure;

    /// <summary>
    /// Keeps consistency of the objects stored in the database and updates additional information.
    /// To cooperate with other components does in following ways:
    ///     - catches and handles events of the editor
    ///     - provides interface to inform FogDatasetRowsUpdater about changes for
    ///         cooperating.
    /// Database consistency guarantee:
    ///     - deletes objects which are associated with the deleted row.
    /// Programming notes:
    ///     - each object should pass throw the follow series of FogDatasetRowUpdateRule
    ///         which are expected to be responsible for updating particular component
    ///         in the row attribute records by taking into account the nature of the row.
    /// </summary>
    public abstract class FogDatasetRowsUpdater : IFogDatasetRowsUpdater, IDisposable, IFogDatasetRowsUpdaterImpl
    {
        /// <summary>
        /// True between a start-operation event and the next stop or abort event; the pre-stop step
        /// does nothing while it is false.
        /// </summary>
        protected bool m_isOperationBeingProcessed;
        /// <summary>
        /// Kept so that Dispose can unsubscribe from the same editor events that Initialize
        /// subscribed to.
        /// </summary>
        protected IFogExtension m_extension;
        
        /// <summary>
        /// The rules for changed rows, which are also passed to every row update session.
        /// </summary>
        private FogDatasetRowUpdateRuleCollection m_rowUpdateRules;
        /// <summary>
        /// The rules for new row buffers.
        /// </summary>
        private FogDatasetRowUpdateRuleCollection m_rowCreateRules;

        protected FogDatasetRowsUpdater()
        {
            ChangesRegistrator = new FogDatasetChangesRegistrator();
        }

        /// <summary>
        /// The finalizer passes false, so it neither unsubscribes from editor events nor touches
        /// the registrator; only Dispose performs that cleanup.
        /// </summary>
        ~FogDatasetRowsUpdater()
        {
            Dispose(false);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null project. Each call adds another set of event
        /// subscriptions.
        /// </summary>
        public virtual void Initialize(ICalveNia project)
        {       
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            Structure = project.Structure;

            IFogExtension ext = project.ConfigurationManager.Extension;
            m_extension = ext;

            IFogEditorEvents editorEvents = ext.Editor.EditorEvents;

            editorEvents.OnCreateFeature += OnEditorCreateObject;
            editorEvents.OnChangeFeature += OnEditorChangeObject;
            editorEvents.OnDeleteFeature += OnEditorDeleteObject;
            editorEvents.OnStopEditing += OnStopEditing;
            editorEvents.OnUndo += OnUndo;

            editorEvents.OnStartOperation += OnEditorStartOperation;
            editorEvents.OnStopOperation += OnEditorStopOperation;
            editorEvents.BeforeStopOperation += BeforeEditorStopOperation;
            editorEvents.OnAbortOperation += OnEditorAbortOperation;

            // The rule collections come from virtual factories, so derived updaters can replace or
            // extend them.
            m_rowUpdateRules = CreateExistingRowUpdateRules();
            m_rowCreateRules = CreateNewRowInitializationRules();
        }

        protected virtual FogDatasetRowUpdateRuleCollection CreateExistingRowUpdateRules()
        {
            // Rules run in list order, and each one is applied only when its IsApplicableTo
            // returns true.
            return new FogDatasetRowUpdateRuleCollection
                       {
                           new UpdateManholeCoordinatesRule(),
                           CreatePipeLengthRule(),
                           new UpdateConnectionPointPositionRule(),
                           new UpdateFogObjectGeometryRule(),
                           new MoveAssociatedFogObjectsRule(),
                           new UpdatePipeSlopeRule()
                       };
        }

        protected virtual FogDatasetRowUpdateRuleCollection CreateNewRowInitializationRules()
        {
            // New rows only receive manhole coordinates and the pipe length rule.
            return new FogDatasetRowUpdateRuleCollection
                       {
                           new UpdateManholeCoordinatesRule(),
                           CreatePipeLengthRule(),
                       };
        }

        /// <summary>
        /// The pipe length rule of both rule sets; a project type's updater gives one that also
        /// calculates its pipe attributes.
        /// </summary>
        protected virtual UpdatePipeLengthRule CreatePipeLengthRule()
        {
            return new UpdatePipeLengthRule();
        }

        protected IFogStructure Structure { get; private set; }

        protected FogDatasetChangesRegistrator ChangesRegistrator { get; private set; }

        /// <summary>
        /// Invokes when the editor stop working with some object.
        /// </summary>
        /// <param name="save">True if the results should be kept</param>
        private void OnStopEditing(bool save)
        {
        }

        private void OnUndo()
        {
        }

        public void OnCreatingFeature(IFeatureBuffer featureBuffer, IFeatureClass featureClass)
        {
            try
            {
                // The feature class is passed as a table; the as cast gives null if it is not one.
                OnCreatingRow(featureBuffer, featureClass as ITable);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public void OnChangingFeature(IFeature feature)
        {
            try
            {
                OnChangingRow(feature);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public void OnDeletingFeature(IFeature feature)
        {
            try
            {
            OnDeletingRow(feature);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            } 
        }

        public void OnCreatingRow(IRowBuffer rowBuffer, ITable table)
        {
            try
            {
                // The element is found by dataset name and must also match the table through
                // GdbUtils.Equals; rows from any other table are ignored.
                IFogElement element = Structure.GetElementByDatabaseName(((IDataset)table).Name);

                if (element == null || !GdbUtils.Equals(table, element.ESRITable))
                {
                    return;
                }

                OnCreatingRow(rowBuffer, element);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected virtual void OnCreatingRow(IRowBuffer rowBuffer, IFogElement element)
        {
                // All rules write into the same buffer, so a later rule sees the values written by
                // earlier ones.
                foreach (var rule in m_rowCreateRules)
                {
                    if (rule.IsApplicableTo(rowBuffer, element))
                    {
                        rule.Apply(rowBuffer, element);
                    }
                }
        }

        public void OnChangingRow(IRow row)
        {
            // A null row is ignored.
            if (row == null) return;
            try
            {
                IFogElement element = Structure.GetElementByDatabaseName(((IDataset)row.Table).Name);

                if (element == null || !GdbUtils.Equals(row.Table, element.ESRITable))
                {
                    return;
                }

                OnChangingRow(row, element);
             }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

        }

        protected virtual void OnChangingRow(IRow row, IFogElement element)
        {
                foreach (var rule in m_rowUpdateRules)
                {
                    if (rule.IsApplicableTo(row, element))
                    {
                        rule.Apply(row, element);
                    }
                }
        }

        /// <summary>
        /// Invoked when the object was deleting.
        /// </summary>
        /// <param name="row">A row is referred by the deleting object</param>
        public virtual void OnDeletingRow(IRow row)
        {
            // There is no try/catch here, so exceptions reach the caller. OnDeletingFeature
            // catches them, but the editor delete event path does not.
            IFogElement element = Structure.GetElementByDatabaseName(((IDataset)row.Table).Name);
            if (element == null || !GdbUtils.Equals(row.Table, element.ESRITable))
            {
                return;
            }

            // The row's OID, and its string ID when the element has an ID field, are captured
            // while the row is still available.
            IFogRowName rowName = new FogRowName(element)
            {
                OID = row.OID,
                ID = !string.IsNullOrEmpty(element.Fields.IDFieldName)
                    ? element.GetRowValue<string>(row, element.Fields.IDFieldName)
                    : null
            };

            ChangesRegistrator.RegisterDeleted(rowName);
        }

        /// <summary>
        /// The session shares this updater's own update rule collection.
        /// </summary>
        public IFogDatasetRowUpdateSession CreateRowUpdateSession()
        {
            return new FogDatasetRowUpdateSesion(Structure, m_rowUpdateRules);
        }

        private void OnEditorCreateObject(IObject obj)
        {
                OnCreatingRow(obj, obj.Table);
        }

        private void OnEditorChangeObject(IObject obj)
        {
                OnChangingRow(obj);
        }

        private void OnEditorDeleteObject(IObject obj)
        {
                OnDeletingRow(obj);
        }

        /// <summary>
        /// Clears registrations left over from any earlier operation.
        /// </summary>
        protected void OnEditorStartOperation()
        {
            m_isOperationBeingProcessed = true;
            ChangesRegistrator.Reset();
        }

        protected void OnEditorAbortOperation()
        {
            m_isOperationBeingProcessed = false;
            ChangesRegistrator.Reset();
        }

        /// <summary>
        /// Runs only inside an operation. Any error is shown in a message box owned by the project
        /// window. The registrator is reset either way, so a failed deletion is not retried at the
        /// next stop.
        /// </summary>
        private void BeforeEditorStopOperation()
        {
            if (!m_isOperationBeingProcessed) return;
            try
            {
                DoBeforeEditorStopOperation();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(Structure.Project.OwnerHWnd, ex.ToString());
            }
            ChangesRegistrator.Reset();
        }

        /// <summary>
        /// Derived updaters can add steps here, and should call the base method to keep the
        /// dependent-object deletion.
        /// </summary>
        protected virtual void DoBeforeEditorStopOperation()
        {
            DeleteDependentObjects();
        }

        /// <summary>
        /// For each feature-class element that has an object group, the deleted names are converted
        /// to group names and their dependents are collected recursively. All results are merged
        /// into one selection together with the deleted names themselves, and each group then
        /// deletes its own share.
        /// </summary>
        private void DeleteDependentObjects()
        {
            IFogRowNameCollection deletedRows = ChangesRegistrator.DeletedNames;
            if (!deletedRows.Elements.Any()) return;

            IFOGObjectNameSelection objectsToDelete = null;

            foreach (IFogElement element in deletedRows.Elements)
            {
                // Elements that are not feature classes, or that have no object group, are
                // skipped.
                if (element.IsFeatureClass && element.FogObjectGroup != null)
                {
                    IFogElementRowNames affectedNamesInElement = deletedRows.GetAllFromGroup(element);
                    if (affectedNamesInElement.Any())
                    {
                        IFOGGroupObjectNamesList groupedNames = affectedNamesInElement.ToObjectGroupNames();

                        var dependentObjects = element.FogObjectGroup.GetAllDependentNames(groupedNames, recursive: true);
                        if (objectsToDelete == null)
                        {
                            // The first element's dependent set becomes the accumulator, and the
                            // results of later elements are merged into it.
                            objectsToDelete = dependentObjects;
                        }
                        else
                        {
                            objectsToDelete.Include(dependentObjects);
                        }

                        objectsToDelete.Add(groupedNames);
                    }
                }
            }

            if (objectsToDelete != null)
            {
                foreach (string groupName in objectsToDelete.GroupNames)
                {
                    IFOGGroupObjectNamesList namesInGroup = objectsToDelete.GetAllFromGroup(groupName);
                    // Each group named in the merged selection deletes its own names.
                    Structure.ObjectGroupFactory.GetGroup(groupName).DeleteObjectsWithoutAssociation(namesInGroup);
                }
            }
        }

        protected virtual void OnEditorStopOperation()
        {
            // This runs after BeforeEditorStopOperation, so clearing the flag and registrations
            // here ends the operation's bookkeeping.
            m_isOperationBeingProcessed = false;
            ChangesRegistrator.Reset();
        }

        protected string GetFreeObjectName(IFogElement element, string prefix)
        {
            return element.GetNewUniqueId(prefix);
        }
        #region Dispose

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// When disposing is true, finalization is suppressed, the editor handlers are removed, and
        /// the registrator and extension are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);

                // m_extension is null if Initialize never ran, and then there is nothing to
                // unsubscribe.
                if (m_extension != null)
                {
                    IFogEditorEvents editorEvents = m_extension.Editor.EditorEvents;
                    if (editorEvents != null)
                    {
                        editorEvents.OnCreateFeature -= OnEditorCreateObject;
                        editorEvents.OnChangeFeature -= OnEditorChangeObject;
                        editorEvents.OnDeleteFeature -= OnEditorDeleteObject;
                        editorEvents.OnStopEditing -= OnStopEditing;
                        editorEvents.OnUndo -= OnUndo;
                        editorEvents.OnStartOperation -= OnEditorStartOperation;
                        editorEvents.OnStopOperation -= OnEditorStopOperation;
                        editorEvents.BeforeStopOperation -= BeforeEditorStopOperation;
                        editorEvents.OnAbortOperation -= OnEditorAbortOperation;
                    }
                }

                ChangesRegistrator.Reset();
                ChangesRegistrator = null;
                m_extension = null;
            }
        }
        #endregion
    }
}
