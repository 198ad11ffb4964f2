/*
 * Creates connection point features in batch, one for each parent feature whose face ID has no
 * connection point yet. It first reads every non-null face ID already in the connection point
 * class into a dictionary. It then scans the connection point parent layer for features that have
 * a face ID. For each new ID that CheckConnectionPoint accepts, it calls the abstract
 * CreateBatchConnectionPoint, which subclasses can build on CreateConnectionPointFeature. The IDs
 * that were created are handed to PostBatchConnectionPointCreation after the scan. Failures show
 * up as a false result instead of an exception.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Implements basic connection point construction from the parent features.
    /// </summary>
    public abstract class FogBatchConnectionPointConstructor
    {
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Creates new connection points for the parent features that have
        /// no connection point yet.
        /// </summary>
        public virtual bool CreateConnectionPointsBySelection(IFogConnectionPointConstructionParameters parameters)
        {
            bool successfully;
            try
            {
                var connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                
                var existingIdDictionary = CollectExistingConnectionPointIds(connectionPointElement);
                successfully = CreateAllNewConnectionPoints(parameters, existingIdDictionary);
            }
            catch (Exception)
            {
                successfully = false;
            }
            return successfully;
        }

        private bool CreateAllNewConnectionPoints(IFogConnectionPointConstructionParameters parameters, 
                                                  ISimpleParametersDictionary existingIdDictionary)
        {
            bool successfully = true;
            // The parent element's name comes from the catchment engine's ConnectionPointParent
            // setting.
            var connectionPointParentElement = Structure[Structure.Catchment.ConnectionPointParent];
            var faceIdField = connectionPointParentElement.Fields.FaceIDField;
            // Only parent rows with a non-null face ID are read.
            var workerQueryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(connectionPointParentElement, true, true, faceIdField.InternalName),
                FogQueryConstructor.FieldIsNotNull(connectionPointParentElement.Fields.FaceIDField.ESRIName));
            var connectionPointParentIds = new HashSet<string>();
            // A recycling cursor reuses one feature object between iterations, so the geometry is
            // passed on as ShapeCopy.
            using (var workerAreaSearchCursor = FOGCursor.MakeSearchCursor(connectionPointParentElement.ESRIFeatureLayer, workerQueryFilter, true, CursorOptions.Recycling))
            {
                foreach (var worker in workerAreaSearchCursor.Features)
                {
                    var connectionPointID = (string)GdbUtils.GetRowValue(worker, faceIdField.ESRIIndex);
                    // Example: with existing IDs A and B, parents with IDs A, B and C lead to a
                    // single creation, for C.
                    if (!existingIdDictionary.ContainsKey(connectionPointID) 
                        && CheckConnectionPoint(connectionPointID))
                    {
                        // A failure on one feature marks the run as failed but the scan goes on.
                        // The ID is recorded only when creation returned normally.
                        try
                        {
                            CreateBatchConnectionPoint(worker.ShapeCopy, connectionPointID, parameters);
                            connectionPointParentIds.Add(connectionPointID);
                        }
                        catch (Exception)
                        {
                            successfully = false;
                        }
                    }
                }
            }
            CommonUtils.ReleaseComObject(workerQueryFilter);
            // This receives the IDs that were created even when the overall result is false.
            PostBatchConnectionPointCreation(connectionPointParentIds);
            
            return successfully;
        }

        protected virtual void PostBatchConnectionPointCreation(HashSet<string> parentIdsWithNewConnectionPoints)
        {
        }

        private static ISimpleParametersDictionary CollectExistingConnectionPointIds(
            IFogElement connectionPointElement)
        {
            // Only the keys matter, since each value is null, so the dictionary works as a set of
            // face IDs. A repeated ID overwrites its own entry.
            ISimpleParametersDictionary idDictionary = new SimpleParametersDictionary();
            var faceIdField = connectionPointElement.Fields.FaceIDField;
            // The search runs on the feature class rather than a layer, so every stored point with
            // a face ID is counted.
            var existingQueryFilter = GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(connectionPointElement, true, false, faceIdField.InternalName),
                                                                 string.Format("{0} IS NOT NULL", faceIdField.ESRIName));
            using (var connectionPointCursor = FOGCursor.MakeSearchCursor(connectionPointElement.ESRIFeatureClass, existingQueryFilter, true))
            {
                foreach (var connectionPoint in connectionPointCursor.Rows)
                {
                    var connectionPointID = (string)GdbUtils.GetRowValue(connectionPoint, faceIdField.ESRIIndex);
                    idDictionary[connectionPointID] = null;
                }
            }
            CommonUtils.ReleaseComObject(existingQueryFilter);
            return idDictionary;
        }

        /// <summary>
        /// By default every ID is accepted. Subclasses can override this to filter.
        /// </summary>
        protected virtual bool CheckConnectionPoint(string connectionPointID)
        {
            return true;
        }
        
        /// <summary>
        /// Creates a connection point with a given identifier and optional construction parameters.
        /// </summary>
        protected abstract void CreateBatchConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters);

        protected void CreateConnectionPointFeature(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            var connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            // Brings the geometry into the connection point class's spatial reference before it
            // becomes the new shape.
            GeometryUtils.Project(geometry, connectionPointElement.ESRISpatialReference);

            using (var connectionPointCursor = FOGCursor.MakeInsertCursor(connectionPointElement.ESRIFeatureClass))
            {
                var connectionPointBuffer = GdbUtils.CreateFeatureBuffer(connectionPointElement.ESRIFeatureClass);
                connectionPointBuffer.Shape = geometry;
                // The face ID links the point to its parent, and CollectExistingConnectionPointIds
                // reads it on later runs to skip that parent.
                GdbUtils.SetRowValue(connectionPointBuffer, connectionPointElement.Fields.FaceIDField.ESRIIndex, connectionPointID);
                // Customization runs when no parameters are given or when they ask for it, so
                // CreateConnectionPointBatch can receive null.
                if (parameters == null || parameters.NeedCustomize)
                {
                    CreateConnectionPointBatch(connectionPointBuffer, parameters);
                }
                connectionPointCursor.InsertFeature(connectionPointBuffer);
            }

        }

        /// <summary>
        /// Modifies feature buffer content according to given parameters, potentially altering such
        /// value as Geometry to be applied at feature insertion.
        /// 
        /// Optionally implement custom batch behaviour.
        /// </summary>
        /// <param name="featureBuffer">As yet not inserted feature buffer, holding structure of inserted feature.</param>
        /// <param name="parameters">Parameters that may affect the buffer.</param>
        protected virtual void CreateConnectionPointBatch(IFeatureBuffer featureBuffer, IFogConnectionPointConstructionParameters parameters)
        {
        }
    }
}
