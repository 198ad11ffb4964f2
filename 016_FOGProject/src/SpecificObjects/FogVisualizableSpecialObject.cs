/*
 * Pairs a visual special object with its table layout and passes the object's visual
 * representation through.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.SpecificObjects.TabularData;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessor;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.SpecificObjects
{
    public class FogVisualizableSpecialObject : IFogVisualizableSpecialObject
    {
        public FogVisualizableSpecialObject(IFogVisualSpecialObject visualizableObject, IFogSpecialObjectTableLayout dataFormat)
        {
            VisualizableObject = visualizableObject;
            DataFormat = dataFormat;
        }

        public IFogVisualSpecialObject VisualizableObject { get; set; }
        public IFogSpecialObjectTableLayout DataFormat { get; set; }

        public IEnumerable<IVisualizablePoints> VisualRepresentation
        {
            get
            {
                // With no visual object the property returns null rather than an empty sequence,
                // so callers must check for null.
                if (VisualizableObject == null)
                {
                    return null;
                }

                return VisualizableObject.VisualRepresentation;
            }
        }
    }
}
