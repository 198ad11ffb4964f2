/*
 * Handles splitting a pipe at a manhole. It builds the feature for each new pipe part, sets levels
 * on the pipes linked to the splitting manhole, and afterwards moves connections and connection
 * points onto the new parts. Only rows whose STRUCTURE_TYPE is Pipe are cloned or re-leveled. When
 * the split completes, the part that already has a connection point receives the original pipe's
 * connections through ReassignConnectionsToNewPart, and the other part gets a newly built
 * connection point.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.Network;
using FOG.Project.DorneTia.Catchment.Construction;

namespace FOG.Project.DorneTia.Network
{
    public abstract class HeCorePipeByManholeSplitter : FogPipeByManholeSplitter
    {
        /// <summary>
        /// Called only once a connection point has been found for one part; subclasses move the
        /// original pipe's connections to that part.
        /// </summary>
        protected abstract void ReassignConnectionsToNewPart(string originalPipeId, string partToAssignId);

        protected HeCorePipeByManholeSplitter(ICalveNia project)
            : base(project)
        {
        }

        /// <summary>
        /// Values are copied from the clone source only when it is a plain Pipe; for any other
        /// structure type the buffer keeps the defaults from CreateFeatureBuffer. Shape, id and
        /// STRUCTURE_TYPE are written afterwards either way, so every new part is stored as a plain
        /// Pipe.
        /// </summary>
        protected override IFeatureBuffer ConstructBufferToInsert(IPolyline pipePolyline, string newPipeId,
                                                                        IFogObject pipeObjectToClone)
        {
            IFeatureClass pipeFeatureClass = PipeElement.ESRIFeatureClass;
            IFeatureBuffer newPipeBuffer = GdbUtils.CreateFeatureBuffer(pipeFeatureClass);

            var pipeType = pipeObjectToClone.GetValue(HeStructureConstants.Pipes.STRUCTURE_TYPE).ToEnum(
                HePipeStructureType.Pipe);
            if (pipeType == HePipeStructureType.Pipe)
            {
                pipeObjectToClone.CopyValuesToBuffer(newPipeBuffer);
            }

            newPipeBuffer.Shape = pipePolyline.Project(pipeFeatureClass);
            // A null newPipeId draws a fresh unique id from the pipe element.
            PipeElement.SetRowValue(newPipeBuffer, StructureConstants.Pipes.PIPE_ID, newPipeId ?? PipeElement.GetNewUniqueId());
            PipeElement.SetRowValue(newPipeBuffer, HeStructureConstants.Pipes.STRUCTURE_TYPE, HePipeStructureType.Pipe);

            return newPipeBuffer;
        }

        /// <summary>
        /// For each linked plain pipe, SetPipeLevel gets true when the pipe's FROM_MANHOLE_ID
        /// equals the splitting manhole's ID and false otherwise. The manhole comes from the
        /// base-class field m_splittingManholeObject. Other structure types are skipped, and every
        /// updated pipe is stored back through the object group.
        /// </summary>
        protected override void UpdateSplittingManholeLinkedPipeLevels(double? splitPipeLevelAtIntersection,
                                                                       IList<IFogObject> linkedPipeObjects)
        {
            IFogObject manholeObject = m_splittingManholeObject;

            foreach (IFogObject pipeObject in linkedPipeObjects)
            {
                var pipeStructureType = pipeObject.GetValue(HeStructureConstants.Pipes.STRUCTURE_TYPE).ToEnum(
                    HePipeStructureType.Pipe);

                if (pipeStructureType != HePipeStructureType.Pipe)
                {
                    continue;
                }

                if (manholeObject.ID ==
                    (string)pipeObject.GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID))
                {
                    SetPipeLevel(pipeObject, splitPipeLevelAtIntersection, true);
                }
                else
                {
                    SetPipeLevel(pipeObject, splitPipeLevelAtIntersection, false);
                }

                PipeElement.FogObjectGroup.StoreObject(pipeObject);
            }
        }

        protected override void OnPipeSplitIsCompleted(string originalPipeId, string firstPartId, string secondPartId)
        {
            TrySplitAssociatedConnectionPoint(originalPipeId, firstPartId, secondPartId);
        }

        /// <summary>
        /// Looks for a connection point whose CONNECTION_POINT_ID equals the first part's id, then
        /// the second part's id, and the first match wins. Example: if the first part has none and
        /// the second has one, connections go to the second part and a new connection point is
        /// built for the first. If neither part has one, the method returns without changes.
        /// </summary>
        private void TrySplitAssociatedConnectionPoint(string originalPipeId, string firstPartId, string secondPartId)
        {
            string partForAssignment;

            IFogElement element = Project.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            // Ids are embedded as quoted SQL literals, so EscapeSqlLiteral doubles any single
            // quote first.
            IQueryFilter queryFilter =
                GdbUtils.CreateQueryFilter(string.Empty,
                                           string.Format("{0}='{1}'",
                                                         element.Fields.FindESRIName(
                                                             StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                                                         EscapeSqlLiteral(firstPartId)));
            int featureCount =
                GdbUtils.GetFeatureCount(element.ESRIFeatureClass, queryFilter);
            if (featureCount > 0)
            {
                partForAssignment = firstPartId;
            }
            else
            {
                queryFilter =
                    GdbUtils.CreateQueryFilter(string.Empty,
                                               string.Format("{0}='{1}'",
                                                             element.Fields.FindESRIName(
                                                                 StructureConstants.ConnectionPoints.CONNECTION_POINT_ID),
                                                             EscapeSqlLiteral(secondPartId)));
                featureCount = GdbUtils.GetFeatureCount(element.ESRIFeatureClass, queryFilter);
                // partForAssignment is set before the second count is checked; if that count is
                // zero, the check below returns.
                partForAssignment = secondPartId;
            }

            CommonUtils.ReleaseComObject(queryFilter);

            if (featureCount <= 0)
            {
                return;
            }

            ReassignConnectionsToNewPart(originalPipeId, partForAssignment);

            ConstructConnectionPointForRemainingPart(partForAssignment == firstPartId ? secondPartId : firstPartId);
        }

        /// <summary>
        /// Example: A'1 becomes A''1. A null value stays null, and string.Format renders it as an
        /// empty literal.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs the batch connection point constructor for one pipe id with default construction
        /// parameters.
        /// </summary>
        private void ConstructConnectionPointForRemainingPart(string id)
        {
            string[] identifiers = { id };
            var batchConnectionPointConstructer = new HeBatchConnectionPointConstructor { Structure = Project.Structure };
            var constructorParams = new HeConnectionPointConstructionParameters();
            batchConnectionPointConstructer.CreateConnectionPointsForPipes(constructorParams, identifiers);
        }
    }
}
