/*
 * Keeps connection points in step with their parent features. Each parent is read into a small
 * record holding its ID, optional sewer type and a copy of its shape. Every connection point whose
 * ID matches a parent ID then receives that parent's sewer type and the parent shape projected
 * into the connection point layer's spatial reference.
 */
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment
{
    public class HeConnectionPointGeometrySynchronizer : ConnectionPointGeometrySynchronizer<HeSimplifiedConnectionPointParent>
    {
        public HeConnectionPointGeometrySynchronizer(IFogStructure structure) : base(structure)
        {
        }

        protected override HeSimplifiedConnectionPointParent ReadParent(IFeature parentFeature)
        {
            // The parent element is the catchment engine's configured parent dataset. The ID comes
            // from that element's own ID field, and the type comes from the pipes type field and
            // may be null.
            var hyperParents = Structure[Structure.Catchment.ConnectionPointParent];
            var result = new HeSimplifiedConnectionPointParent
            {
                Id = hyperParents.GetRowValue<string>(parentFeature, hyperParents.Fields.IDFieldName),
                SewerType = hyperParents.GetNullableRowValue<HeSewerType>(parentFeature, StructureConstants.Pipes.TYPE),
                Shape = parentFeature.ShapeCopy
            };
            return result;
        }

        protected override void MoveConnectionPoints(params HeSimplifiedConnectionPointParent[] parents)
        {
            if (parents.Length == 0) throw new System.ArgumentNullException(nameof(parents));

            // ToDictionary throws if two parents share an ID, so each parent must be passed only
            // once.
            var parentsDict = parents.ToDictionary(p => p.Id);
            var connectionPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            // The query fetches the ID and type fields and keeps only connection points whose ID
            // is among the parent IDs.
            var filter = GdbUtils.CreateQueryFilter(
                                                    FOG.Common.ArcGisSystem.FogQueryConstructor.MakeFieldsList(connectionPoints,
                                                                                                    true, true,
                                                                                                    StructureConstants.ConnectionPoints.CONNECTION_POINT_ID,
                                                                                                    HeStructureConstants.ConnectionPoints.TYPE),
                                                    FOG.Common.ArcGisSystem.FogQueryConstructor.IdFieldInList(
                                                                                                   connectionPoints.Fields[StructureConstants.ConnectionPoints.CONNECTION_POINT_ID].ESRIName,
                                                                                                   parentsDict.Keys));
            using (var cursor = connectionPoints.Update(filter))
            {
                foreach (var connectionPoint in cursor.Features)
                {
                    var connectionPointId = connectionPoints.GetRowValue<string>(connectionPoint, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID);

                    // The filter matches on CONNECTION_POINT_ID, so every returned point has a parent.
                    var parent = parentsDict[connectionPointId];

                    connectionPoints.SetRowValue(connectionPoint, HeStructureConstants.ConnectionPoints.TYPE, parent.SewerType);

                    // Projection is needed because the parent and connection point layers may use
                    // different spatial references.
                    connectionPoint.Shape = GeometryUtils.Project(parent.Shape, connectionPoints.ESRISpatialReference);
                    cursor.UpdateCurrent();
                }
            }

            // The query filter is a COM object, released explicitly after the cursor is disposed.
            filter.ReleaseComObject();
        }
    }
}
