using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Creates one connection point at a given geometry and connects it to the catchments it lies
    /// in, as the project's catchment relationship type allows.
    /// </summary>
    public abstract class FogSingleConnectionPointConstructor : FogGeneralConnectionPointConstructor
    {
        public virtual void CreateConnectionPoint(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            CreateConnectionPointFeature(geometry, connectionPointID, parameters);
        }

        /// <summary>
        /// Modifies the not yet inserted feature buffer according to the parameters.
        /// </summary>
        public virtual void CreateConnectionPoint(IFeatureBuffer featureBuffer, IFogConnectionPointConstructionParameters parameters)
        {
        }

        protected void CreateConnectionPointFeature(IGeometry geometry, string connectionPointID, IFogConnectionPointConstructionParameters parameters)
        {
            var connectionPointElement = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

            GeometryUtils.Project(geometry, connectionPointElement.ESRISpatialReference);

            using (var connectionPointCursor = FOGCursor.MakeInsertCursor(connectionPointElement.ESRIFeatureClass))
            {
                var connectionPointBuffer = GdbUtils.CreateFeatureBuffer(connectionPointElement.ESRIFeatureClass);
                connectionPointBuffer.Shape = geometry;
                GdbUtils.SetRowValue(connectionPointBuffer, connectionPointElement.Fields.FaceIDField.ESRIIndex, connectionPointID);
                if (parameters == null || parameters.NeedCustomize)
                {
                    CreateConnectionPoint(connectionPointBuffer, parameters);
                }
                connectionPointCursor.InsertFeature(connectionPointBuffer);
            }

            AddConnectionsToCatchment(geometry, connectionPointID);
        }

        protected override IConnectionConstructor InstantiateConnectionConstructor()
        {
            return new SourceConnectionConstructor { Structure = Structure };
        }
    }
}
