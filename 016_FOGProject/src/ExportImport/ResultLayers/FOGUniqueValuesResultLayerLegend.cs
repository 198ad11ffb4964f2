using System;
using ESRI.ArcGIS.Display;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project.ExportImport.ResultLayers
{
    /// <summary>
    /// Unique values legend for one result layer: one legend item per value. Without items of its
    /// own (no colour scheme gave them), it takes the values of its layer's field on each build.
    /// </summary>
    internal class FOGUniqueValuesResultLayerLegend : FogResultLayerLegend
    {
        protected IFogResultLayerInfo m_parent;

        public FOGUniqueValuesResultLayerLegend(IFogResultLayerInfo parentLayer)
        {
            m_parent = parentLayer;
        }

        /// <summary>
        /// One item per value, labelled with the value and coloured along the standard ramp; the
        /// renderer stays automatic, so the next build takes the values again.
        /// </summary>
        public void LoadValues(object[] values)
        {
            m_legendItems.Clear();
            IColorRamp colorRamp = GraphicalUtils.GetFogStandardColorRamp(values.Length);
            for (int i = 0; i < values.Length; i++)
            {
                m_legendItems.Add(new FOGResultLegendItem(Convert.ToString(values[i]), values[i], colorRamp.get_Color(i).RGB));
            }
            m_legendInvalid = false;
        }
    }
}
