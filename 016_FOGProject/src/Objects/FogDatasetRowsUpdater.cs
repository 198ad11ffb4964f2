/*
 * Keeps geodatabase rows consistent while a user edits. After Initialize subscribes it to the
 * extension's editor events, create and change notifications are matched to a structure element
 * and drive recalculation of pipe length and slope, manhole coordinates, catchment area and the
 * geometry of cached and associated objects. During an edit operation, deletions are only recorded
 * in ChangesRegistrator; just before the operation stops, the dependent objects of the recorded
 * deletions are deleted together. The registrator is reset when an operation starts, aborts or
 * stops, so it holds only the current operation's deletions, and Dispose removes the same event
 * subscriptions.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.Row;
using FOG.Project.Structure;
using System;
using System.Linq;
namespace FOG.Project.Objects
{
    public abstract class FogDatasetRowsUpdater : IFogDatasetRowsUpdater, IDisposable
    {
        private const string CATCHMENT_TOTAL_AREA_FIELD = "TotalArea";

        /// <summary>
        /// Set on operation start and cleared on stop or abort; BeforeEditorStopOperation does its
        /// work only while it is true.
        /// </summary>
        protected bool m_isOperationBeingProcessed;
        protected IFogExtension m_extension;

        protected FogDatasetRowsUpdater()
        {
            ChangesRegistrator = new FogDatasetChangesRegistrator();
        }

        /// <summary>
        /// Dispose(false) does nothing in this class, so finalization touches neither the editor
        /// events nor the registrator.
        /// </summary>
        ~FogDatasetRowsUpdater()
        {
            Dispose(false);
        }

        /// <summary>
        /// Must run before any edit event is handled, because the handlers read the Structure and
        /// m_extension values set here; a null project throws ArgumentNullException.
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

            // Create, change and delete events reach the row handlers below, and the operation
            // events drive the deletion bookkeeping; Dispose detaches exactly these handlers.
            IFogEditorEvents evtsHandler = ext.Editor.EditorEvents;
            evtsHandler.OnCreateFeature += OnEditorCreateObject;
            evtsHandler.OnChangeFeature += OnEditorChangeObject;
            evtsHandler.OnDeleteFeature += OnEditorDeleteObject;

            evtsHandler.OnStopEditing += OnStopEditing;
            evtsHandler.OnUndo += OnUndo;

            evtsHandler.OnStartOperation += OnEditorStartOperation;
            evtsHandler.OnStopOperation += OnEditorStopOperation;
            evtsHandler.BeforeStopOperation += BeforeEditorStopOperation;
            evtsHandler.OnAbortOperation += OnEditorAbortOperation;
        }

        protected IFogStructure Structure { get; private set; }                
        protected FogDatasetChangesRegistrator ChangesRegistrator { get; private set; }

        private void OnStopEditing(bool save)
        {
        }

        private void OnUndo()
        {
        }

        #region ArcMap edits events

        #region Operations

        /// <summary>
        /// Public entry point for feature edits; exceptions are written to trace rather than passed
        /// back to the caller.
        /// </summary>
        public void OnCreatingFeature(IFeatureBuffer featureBuffer, IFeatureClass featureClass)
        {
            try
            {
                OnCreatingRow(featureBuffer, (ITable)featureClass);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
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
                System.Diagnostics.Trace.WriteLine(ex);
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
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        public void OnCreatingRow(IRowBuffer rowBuffer, ITable table)
        {
            try
            {
                // Elements are looked up by dataset name only, so the table is also compared with
                // the element's own table before any update; tables outside the structure are
                // ignored.
                IFogElement element = Structure.GetElementByDatabaseName(((IDataset)table).Name);
                if (element == null || !GdbUtils.Equals(table, element.ESRITable))
                {
                    return;
                }

                OnCreatingRow(rowBuffer, element);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Geometry-derived attributes are written before the catchment area is calculated; derived
        /// classes can extend this with their own updates.
        /// </summary>
        protected virtual void OnCreatingRow(IRowBuffer rowBuffer, IFogElement rowElement)
        {
            UpdateGeometryDependentAttributes(rowBuffer, rowElement);
            UpdateCatchmentArea(rowBuffer, rowElement);
        }

        public void OnChangingRow(IRow row)
        {
            if (row == null)
            {
                return;
            }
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
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        /// <summary>
        /// Order matters: pipe length is recalculated first, so UpdatePipeSlope, which runs last
        /// and only for pipe rows, reads the newly written length.
        /// </summary>
        protected virtual void OnChangingRow(IRow row, IFogElement rowElement)
        {
            UpdateGeometryDependentAttributes(row, rowElement);
            MoveConnectionPoint(row, rowElement);
            UpdateFogObjectGeometry(row, rowElement);
            UpdateCatchmentArea(row, rowElement);
            MoveAssociatedFogObjects(row, rowElement);

            if ((rowElement as IFogDataLayerSet).InternalName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                UpdatePipeSlope(row, rowElement);
            }
        }

        private void UpdatePipeSlope(IRow row, IFogElement pipeElement)
        {
            try
            {
                // Rows without change tracking are left as they are.
                IRowChanges rowChanges = row as IRowChanges;
                if (rowChanges != null)
                {
                    int fromLevelFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.FROM_LEVEL);
                    int toLevelFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.TO_LEVEL);
                    int slopeFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.SLOPE);
                    int lengthFieldIndex = pipeElement.Fields.FindESRIIndex(StructureConstants.Pipes.LENGTH);

                    // Recalculation runs when the shape or any of the four fields changed,
                    // including the slope itself, so a slope typed in by the user is replaced by
                    // the computed value.
                    if (((IFeatureChanges)row).ShapeChanged || rowChanges.get_ValueChanged(fromLevelFieldIndex)
                        || rowChanges.get_ValueChanged(toLevelFieldIndex)
                        || rowChanges.get_ValueChanged(slopeFieldIndex)
                        || rowChanges.get_ValueChanged(lengthFieldIndex))
                    {
                        // Null levels or a null length are read as 0 before the slope is
                        // calculated in the network's formatted units.
                        double length = pipeElement.GetNullableRowValue<double>(row, StructureConstants.Pipes.LENGTH) ?? 0;
                        double fromLevel = pipeElement.GetNullableRowValue<double>(row, StructureConstants.Pipes.FROM_LEVEL) ?? 0;
                        double toLevel = pipeElement.GetNullableRowValue<double>(row, StructureConstants.Pipes.TO_LEVEL) ?? 0;
                        object slopeValue = Structure.Network.CalculateSlopeInFormattedUnits(fromLevel, toLevel, length);

                        // An object already requested from the group is updated as well as the
                        // row, so the cached object shows the same slope.
                        if (row.HasOID)
                        {
                            IFogObject obj = pipeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(row.OID);
                            if (obj != null)
                            {
                                obj.SetValue(StructureConstants.Pipes.SLOPE, slopeValue);
                            }
                        }

                        GdbUtils.SetRowValue(row, slopeFieldIndex, slopeValue);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
            }
        }

        public virtual void OnDeletingRow(IRow row)
        {
            // The row is only registered here; its dependent objects are deleted in
            // DeleteDependentObjects just before the operation stops. The ID is read only when the
            // element defines an ID field, otherwise it stays null.
            IFogElement element = Structure.GetElementByDatabaseName(((IDataset)row.Table).Name);
            if (element == null || !GdbUtils.Equals(row.Table, element.ESRITable))
            {
                return;
            }

            IFogRowName rowName = new FogRowName(element) {
                OID = row.OID,
                ID = !string.IsNullOrEmpty(element.Fields.IDFieldName) ? element.GetRowValue<string>(row, element.Fields.IDFieldName) : null
            };
            ChangesRegistrator.RegisterDeleted(rowName);
        }

        #endregion Operations

        #region After editing operation

        private void UpdateGeometryDependentAttributes(IRowBuffer manholeOrPipeRowBuffer, IFogElement element)
        {
            // Only feature buffers of feature-class elements carry geometry to derive attributes
            // from.
            if (element.ESRIFeatureClass == null || !(manholeOrPipeRowBuffer is IFeatureBuffer))
            {
                return;
            }

            IFeature feature = manholeOrPipeRowBuffer as IFeature;
            if (feature != null)
            {
                // A stored feature (OID of 0 or more) whose shape did not change keeps its
                // attributes; new buffers and reshaped features are recalculated.
                if (feature.OID >= 0 && !((IFeatureChanges)feature).ShapeChanged)
                {
                    return;
                }
            }

            if ((element as IFogDataLayerSet).InternalName == StructureConstants.Manholes.ELEMENT_NAME)
            {
                CalculateManholeCoordinates(manholeOrPipeRowBuffer);
            }
            else if ((element as IFogDataLayerSet).InternalName == StructureConstants.Pipes.ELEMENT_NAME)
            {
                if (feature != null)
                {
                    IPolyline oldPolyline = ((IFeatureChanges)feature).OriginalShape as IPolyline;
                    IPolyline curPolyline = feature.Shape as IPolyline;
                    if (oldPolyline == null && curPolyline == null)
                    {
                        return;
                    }

                    // A reshape that keeps the length within the spatial reference tolerance
                    // leaves the length as it is. For example, with tolerance 0.001 the lengths
                    // 12.3456 and 12.3459 differ by 0.0003 and are skipped. If only one of the two
                    // shapes exists, the length is recalculated.
                    bool isLengthSame = oldPolyline != null && curPolyline != null && Math.Abs(oldPolyline.Length - curPolyline.Length) < GeometryUtils.GetSpatialReferenceTolerance(oldPolyline.SpatialReference);

                    if (isLengthSame)
                    {
                        return;
                    }
                }

                CalculatePipeAttributes(manholeOrPipeRowBuffer);
            }
        }

        protected virtual void CalculatePipeAttributes(IRowBuffer pipeRowBuffer)
        {
            IFogElement pipeElement = Structure[StructureConstants.Pipes.ELEMENT_NAME];
            IFogObject pipeObject = null;
            // Only a stored feature can have an object already requested from the group; new
            // buffers update only the row value.
            if (pipeRowBuffer is IFeature && ((IFeature)pipeRowBuffer).HasOID)
            {
                pipeObject = pipeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature)pipeRowBuffer).OID);
            }

            IGeometry geometry = ((IFeatureBuffer)pipeRowBuffer).Shape;
            // The shape is copied before it is projected into the calculation spatial reference,
            // so the feature's own geometry is not changed; the projected copy is released at the
            // end.
            IPolyline pipeInCalveNiaion = GeometryUtils.Project(GeometryUtils.CreateCopy(geometry), Structure.CalculationSpatialReference) as IPolyline;
            // Length is rounded to the network level precision in digits; for example, 12.34567
            // with precision 2 becomes 12.35.
            double length = Math.Round(pipeInCalveNiaion.Length, m_extension.Options.ProjectSettings.NetworkLevelPrecision);
            if (pipeObject != null)
            {
                pipeObject.SetValue(StructureConstants.Pipes.LENGTH, length);
            }
            pipeElement.SetRowValue(pipeRowBuffer, StructureConstants.Pipes.LENGTH, length);
            CommonUtils.ReleaseComObject(pipeInCalveNiaion);
        }

        protected virtual void CalculateManholeCoordinates(IRowBuffer manholeRowBuffer)
        {
            IFogElement manholeElement = Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogObject manholeObject = null;
            if (manholeRowBuffer is IFeature && ((IFeature)manholeRowBuffer).HasOID)
            {
                manholeObject = manholeElement.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature)manholeRowBuffer).OID);
            }

            IGeometry geometry = ((IFeatureBuffer)manholeRowBuffer).Shape;
            // Coordinates are taken from a copy projected into the calculation spatial reference,
            // not from the shape's own spatial reference.
            IPoint manholePoint = GeometryUtils.CopyAndProject(geometry as IPoint, Structure.CalculationSpatialReference);
            if (manholeObject != null)
            {
                manholeObject.SetValue(StructureConstants.Manholes.X_COORD, manholePoint.X);
                manholeObject.SetValue(StructureConstants.Manholes.Y_COORD, manholePoint.Y);
            }
            manholeElement.SetRowValue(manholeRowBuffer, StructureConstants.Manholes.X_COORD, manholePoint.X);
            manholeElement.SetRowValue(manholeRowBuffer, StructureConstants.Manholes.Y_COORD, manholePoint.Y);
            CommonUtils.ReleaseComObject(manholePoint);
        }

        private void MoveConnectionPoint(IRow parentRow, IFogElement element)
        {
            // Only rows of the element named as the catchment connection point parent move a
            // connection point.
            if ((element as IFogDataLayerSet).InternalName != Structure.Catchment.ConnectionPointParent)
            {
                return;
            }

            Structure.Catchment.MoveConnectionPoint(parentRow as IFeature);
        }

        private void UpdateFogObjectGeometry(IRow structureRow, IFogElement element)
        {
            if (element.FogObjectGroup == null || element.ESRIFeatureClass == null)
            {
                return;
            }

            IFeature netFeature = structureRow as IFeature;
            // Cached objects get a copy of the new shape, and only when the shape changed.
            if (!((IFeatureChanges)netFeature).ShapeChanged)
            {
                return;
            }

            IFogObjectGroup group = element.FogObjectGroup;
            IFogObject obj = group.FindObjectAmongAlreadyRequested(netFeature.OID);
            if (obj != null)
            {
                obj.Geometry = GeometryUtils.CreateCopy(netFeature.Shape);
            }
        }

        private void UpdateCatchmentArea(IRowBuffer catchmentRowBuffer, IFogElement catchmentElement)
        {
            try
            {
                // Applies only to catchment elements that have a feature class and a polygon
                // shape, whose names are listed among the catchment element names and that have a
                // TotalArea field.
                if (catchmentElement.ClassType != ObjectClassType.eCatchment || catchmentElement.ESRIFeatureClass == null)
                {
                    return;
                }

                IFeatureBuffer feature = (IFeatureBuffer)catchmentRowBuffer;
                if (!(feature.Shape is IPolygon))
                {
                    return;
                }

                if (Structure.Catchment.FOGCatchmentElementNames.Contains(catchmentElement.InternalName))
                {
                    int areaFieldIndex = catchmentElement.Fields.FindESRIIndex(CATCHMENT_TOTAL_AREA_FIELD);
                    if (areaFieldIndex > -1)
                    {
                        // Buffers that are not rows are always calculated; an existing row whose
                        // TotalArea was edited directly keeps that value.
                        if (!(catchmentRowBuffer is IRow) || !(catchmentRowBuffer as IRowChanges).get_ValueChanged(areaFieldIndex))
                        {
                            Structure.Catchment.Calculate(catchmentRowBuffer, catchmentElement);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapped exception reaches the catch in the public create or change handler,
                // which writes it to trace.
                throw new Exception("An exception was thrown while Updating catchment area", ex);
            }
        }

        private void MoveAssociatedFogObjects(IRow manholeOrPipeRow, IFogElement element)
        {
            if (element.FogObjectGroup == null || element.ESRIFeatureClass == null)
            {
                return;
            }

            // This runs on every change of a row that has a face ID, not only on shape changes;
            // rows without a face ID are skipped.
            string id = element.GetRowValue<string>(manholeOrPipeRow, element.Fields.FaceIDFieldName);
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            IGeometry pipeGeometry = (manholeOrPipeRow as IFeature).Shape;

            IFOGGroupObjectNamesList objectNames = new FogGroupObjectNamesList(){
                new FOGObjectName(id, manholeOrPipeRow.OID, element.FogObjectGroup)                
            };

            foreach (IAssociatedGroupDescription asoGroup in element.FogObjectGroup.AssociatedGroupDescriptions.Values)
            {
                // Only child associations get geometry from the parent: the child group builds it
                // from the parent's shape and group name, and a null result leaves the children
                // unchanged.
                if (asoGroup.AssociatedType == fogGroupAssociationType.eChild)
                {
                    IFogObjectGroup childGroup = Structure.ObjectGroupFactory.GetGroup(asoGroup.GroupName);
                    IFOGGroupObjectNamesList associatedObjectNames = element.FogObjectGroup.GetAssociatedNames(objectNames, asoGroup.GroupName);

                    if (associatedObjectNames.Count != 0)
                    {
                        IGeometry newGeometry = childGroup.CreateGeometryFromParentObject(pipeGeometry, element.FogObjectGroup.GroupName);
                        if (newGeometry != null)
                        {
                            // The geometry is assigned through the group and then to each child
                            // already requested, so cached objects match the stored geometry.
                            childGroup.AssignGeometryTo(associatedObjectNames, newGeometry);

                            foreach (IFOGObjectName name in associatedObjectNames)
                            {
                                IFogObject obj = childGroup.FindObjectAmongAlreadyRequested(name.OID);
                                if (obj != null)
                                {
                                    obj.Geometry = newGeometry;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion After editing operation

        #endregion ArcMap edits events

        #region temporary solution via IFogEditorEvents

        /// <summary>
        /// Editor objects are rows, so they go through the same table matching as direct calls.
        /// </summary>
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

        #endregion temporary solution via IFogEditorEvents

        #region Operation Events handling
        protected void OnEditorStartOperation()
        {
            // Starting an operation clears deletions left over from earlier edits.
            m_isOperationBeingProcessed = true;
            ChangesRegistrator.Reset();
        }

        protected void OnEditorAbortOperation()
        {
            m_isOperationBeingProcessed = false;
            ChangesRegistrator.Reset();
        }
        #endregion Operation Events handling

        private void BeforeEditorStopOperation()
        {
            // Without a started operation, there is nothing registered to act on.
            if (!m_isOperationBeingProcessed)
            {
                return;
            }

            try
            {
                DoBeforeEditorStopOperation();
            }
            catch (Exception exception)
            {
                // Errors are shown to the user instead of propagating into the editor, and the
                // registrator is reset afterwards in either case.
                CommonUtils.ShowErrorMessage(Structure.Project.OwnerHWnd, exception.ToString());
            }
            ChangesRegistrator.Reset();
        }

        protected virtual void DoBeforeEditorStopOperation()
        {
            DeleteDependentObjects();
        }

        private void DeleteDependentObjects()
        {
            IFogRowNameCollection deletedRows = ChangesRegistrator.DeletedNames;
            // With no deleted rows, there are no dependent objects to remove.
            if (!System.Linq.Enumerable.Any(deletedRows.Elements))
            {
                return;
            }

            IFOGObjectNameSelection allDependentObjects = null;
            foreach (IFogElement element in deletedRows.Elements)
            {
                // Only feature-class elements that have an object group take part.
                if (element.IsFeatureClass && element.FogObjectGroup != null)
                {
                    IFogElementRowNames elementNames = deletedRows.GetAllFromGroup(element);
                    if (System.Linq.Enumerable.Any(elementNames))
                    {
                        IFOGGroupObjectNamesList elementObjectNames = elementNames.ToObjectGroupNames();
                        // The dependents of every element are merged into the first selection
                        // found, and the deleted objects themselves are added, so one delete per
                        // group covers both.
                        IFOGObjectNameSelection dependentObjectNames = element.FogObjectGroup.GetAllDependentNames(elementObjectNames, true);
                        if (allDependentObjects == null)
                        {
                            allDependentObjects = dependentObjectNames;
                        }
                        else
                        {
                            allDependentObjects.Include(dependentObjectNames);
                        }
                        allDependentObjects.Add(elementObjectNames);
                    }
                }            
            }

            if (allDependentObjects != null)
            {
                // The merged names are deleted once per group, through the group the factory
                // returns for each name.
                foreach (string groupName in allDependentObjects.GroupNames)
                {
                    IFOGGroupObjectNamesList objectNames = allDependentObjects.GetAllFromGroup(groupName);
                    Structure.ObjectGroupFactory.GetGroup(groupName).DeleteObjectsWithoutAssociation(objectNames);
                }
            }
        }

        protected virtual void OnEditorStopOperation()
        {
            // Clearing the flag means that a later stop without a start does nothing in
            // BeforeEditorStopOperation.
            m_isOperationBeingProcessed = false;
            ChangesRegistrator.Reset();
        }

        #region Helpers

        protected string GetFreeObjectName(IFogElement element, string prefix)
        {
            return element.GetNewUniqueId(prefix);
        }

        #endregion Helpers

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// All cleanup happens only on an explicit Dispose: the finalizer is suppressed, the
        /// handlers added in Initialize are removed, and the registrator is reset and released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);

                if (m_extension != null)
                {
                    IFogEditorEvents hdlr = m_extension.Editor.EditorEvents;
                    if (hdlr != null)
                    {
                        hdlr.OnCreateFeature -= OnEditorCreateObject;
                        hdlr.OnChangeFeature -= OnEditorChangeObject;
                        hdlr.OnDeleteFeature -= OnEditorDeleteObject;

                        hdlr.OnStopEditing -= OnStopEditing;
                        hdlr.OnUndo -= OnUndo;

                        hdlr.OnStartOperation -= OnEditorStartOperation;
                        hdlr.OnStopOperation -= OnEditorStopOperation;
                        hdlr.BeforeStopOperation -= BeforeEditorStopOperation;
                        hdlr.OnAbortOperation -= OnEditorAbortOperation;
                    }
                }

                ChangesRegistrator.Reset();
                ChangesRegistrator = null;
                m_extension = null;
            }
        }

        #endregion IDisposable Members
    }
}
