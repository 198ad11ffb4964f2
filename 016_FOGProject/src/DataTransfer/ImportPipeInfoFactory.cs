/*
 * Builds an ImportPipeInfo from a pipe feature buffer. It reads the pipe id, length, from/to
 * manhole ids and the polyline's end coordinates, then lets subclasses add more. CreatePipeInfo
 * supplies the instance before the common fields are filled, and AddCustomAttributes runs after
 * them, so an override there sees every standard field already set.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.DataTransfer
{
    public class ImportPipeInfoFactory
    {
        public ImportPipeInfo Create(IFogElement pipeElement, IFeatureBuffer feature)
        {
            string id = pipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.PIPE_ID);
            // A row without a pipe id gives null rather than an info object, so callers must
            // handle a null result.
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            // Uses the stored length when present; otherwise it measures the shape in the
            // calculation spatial reference. A null or empty shape gives a length of 0.
            double length = pipeElement.GetNullableRowValue<double>(feature, StructureConstants.Pipes.LENGTH) ??
                            (feature.Shape.IsNullOrEmpty() ? 0 :
                            GeometryUtils.CopyAndProject((IPolyline)feature.Shape, pipeElement.Structure.CalculationSpatialReference).Length);
            
            string fromId = pipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.FROM_MANHOLE_ID);
            string toId = pipeElement.GetRowValue<string>(feature, StructureConstants.Pipes.TO_MANHOLE_ID);

            // Each coordinate stays 0 when the shape is null or empty or when that end point is
            // missing; the coordinates are read in the shape's own spatial reference and are not
            // projected the way the measured length is.
            double startX = 0, startY = 0, endX = 0, endY = 0;
            if (!feature.Shape.IsNullOrEmpty())
            {
                var polyline = (IPolyline)feature.Shape;
                var startPoint = polyline.FromPoint;
                if (startPoint != null)
                {
                    startPoint.QueryCoords(out startX, out startY);
                }

                var endPoint = polyline.ToPoint;
                if (endPoint != null)
                {
                    endPoint.QueryCoords(out endX, out endY);
                }
            }

            var pipeInfo = CreatePipeInfo(id);
            pipeInfo.FromId = fromId;
            pipeInfo.ToId = toId;
            pipeInfo.Length = length;
            pipeInfo.StartX = startX;
            pipeInfo.StartY = startY;
            pipeInfo.EndX = endX;
            pipeInfo.EndY = endY;

            AddCustomAttributes(pipeInfo, pipeElement, feature);

            return pipeInfo;
        }

        protected virtual ImportPipeInfo CreatePipeInfo(string id)
        {
            return new ImportPipeInfo(id); 
        }

        /// <summary>
        /// Empty by default; subclasses can copy extra row fields into the info here after all
        /// standard fields are filled.
        /// </summary>
        protected virtual void AddCustomAttributes(ImportPipeInfo pipeInfo, IFogElement pipeElement, IRowBuffer row)
        {
        }
    }
}
