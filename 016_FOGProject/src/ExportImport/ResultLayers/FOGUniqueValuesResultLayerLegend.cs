using FOG.Interfaces;

namespace FOG.Project.ExportImport.ResultLayers
{
    /// <summary>
    /// Unique values legend for one result layer: one legend item per value.
    /// </summary>
    internal class FOGUniqueValuesResultLayerLegend : FogResultLayerLegend
    {
        protected IFogResultLayerInfo m_parent;

        public FOGUniqueValuesResultLayerLegend(IFogResultLayerInfo parentLayer)
        {
            m_parent = parentLayer;
        }
    }
}
