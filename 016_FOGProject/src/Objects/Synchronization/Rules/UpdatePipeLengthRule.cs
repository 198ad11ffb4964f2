/*
 * Recomputes the stored length of a pipe feature when its geometry is new or has changed.
 * IsApplicableTo picks pipe rows that need the work, Apply drops edits whose length barely moved,
 * and CalculatePipeAttributes measures the line in the structure's calculation spatial reference.
 * It writes the rounded length both to the row and to any object already loaded for that OID, so
 * the two stay in step.
 */
using System;
using System.Linq;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Interfaces;
using FOG.Common;

namespace FOG.Project.Objects.Synchronization.Rules
{
    public class UpdatePipeLengthRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(ESRI.ArcGIS.Geodatabase.IRowBuffer row, IFogElement element)
        {
            if (element.ESRIFeatureClass == null || element.InternalName != StructureConstants.Pipes.ELEMENT_NAME)
                return false;

            if (!(row is ESRI.ArcGIS.Geodatabase.IFeatureBuffer))
                return false;

            // Rows already stored (OID 0 or more) with an unchanged shape keep their length. New
            // rows and plain buffers always pass.
            if (row is ESRI.ArcGIS.Geodatabase.IFeature)
            {
                if (((IFeature)row).OID >= 0 && !((IFeatureChanges)row).ShapeChanged)
                    return false;
            }

            return true;
        }

        public override void Apply(ESRI.ArcGIS.Geodatabase.IRowBuffer row, IFogElement element)
        {
            IRowBuffer rowBuffer = row;

            if (rowBuffer is IFeature)
            {
                IPolyline oldPolyline = (IPolyline)((IFeatureChanges)rowBuffer).OriginalShape;
                IPolyline polyline = (IPolyline)((IFeatureBuffer)rowBuffer).Shape;

                // A null original shape with a present new shape still goes on to recalculation.
                if (oldPolyline == null && polyline == null)
                    return;
                // Only update if the length of the new line is significantly different from the previous line.
                bool isLengthUnaffected = oldPolyline != null && polyline != null && Math.Abs(oldPolyline.Length - polyline.Length) < GeometryUtils.GetSpatialReferenceTolerance(oldPolyline.SpatialReference);
                if (isLengthUnaffected)
                    return;
            }

            CalculatePipeAttributes(row, element);
        }

        protected virtual void CalculatePipeAttributes(IRowBuffer pipeRowBuffer, IFogElement element)
        {
            int precisionFormat = element.Structure.Project.ConfigurationManager.Extension.Options.ProjectSettings.NetworkLevelPrecision;

            IFogElement pipeLayer = element;

            IFogObject pipeObject = null;
            // Only an already-requested object is updated; the lookup does not load a new one.
            if (pipeRowBuffer is IFeature && ((IFeature)pipeRowBuffer).HasOID)
                pipeObject = pipeLayer.FogObjectGroup.FindObjectAmongAlreadyRequested(((IFeature)pipeRowBuffer).OID);

            IGeometry geo = ((IFeatureBuffer)pipeRowBuffer).Shape;

            // Projection runs on the result of CreateCopy, not on the row's shape.
            IPolyline polyLine = (IPolyline)GeometryUtils.Project(GeometryUtils.CreateCopy(geo), element.Structure.CalculationSpatialReference);

            // Rounds to the project's level precision, e.g. 12.3456 with precision 2 gives 12.35.
            double length = Math.Round(polyLine.Length, precisionFormat);

            if (pipeObject != null)
                pipeObject.SetValue(StructureConstants.Pipes.LENGTH, length);

            pipeLayer.SetRowValue(pipeRowBuffer, StructureConstants.Pipes.LENGTH, length);

            // Releases the projected polyline's COM object once its length has been read.
            CommonUtils.ReleaseComObject(polyLine);
        }
    }
}
