/*
 * Common base for renderers that map a value to a symbol and build a legend. It holds the
 * DefaultSymbol that the class breaks and unique value renderers return when a value matches
 * nothing.
 */
namespace FOG.Project.Customization {
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using FOG.Interfaces;

    public abstract class BaseValueOrientedRenderer : IValueOrientedRenderer {
        #region Implementation of IValueOrientedRenderer
        public ISymbol DefaultSymbol { get; set; }

        public abstract ISymbol GetSymbol(object value, object additionalInfo);

        public abstract ILegendGroup MakeLegendGroup();
        #endregion
    }
}
