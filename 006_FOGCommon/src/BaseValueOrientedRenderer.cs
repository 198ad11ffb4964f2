/*
 * Abstract base for IValueOrientedRenderer implementations: derived renderers supply symbol lookup
 * and the legend group, and only the DefaultSymbol storage is shared here.
 */
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Carto;
using FOG.Interfaces;

namespace FOG.Common
{
    public abstract class BaseValueOrientedRenderer : IValueOrientedRenderer
    {
        public BaseValueOrientedRenderer()
        {
        }

        #region IValueOrientedRenderer Members

        public abstract ISymbol GetSymbol(object value, object additionalInfo);
        public abstract ILegendGroup MakeLegendGroup();
        public ISymbol DefaultSymbol { get; set; }
        #endregion
    }
}
