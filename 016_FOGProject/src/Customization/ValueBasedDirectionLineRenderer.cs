/*
 * Decorates another value renderer with direction arrows on line symbols. GetSymbol asks
 * BaseRenderer for the plain symbol. When the extra information is a boolean direction and the
 * value's magnitude reaches the significance threshold, it wraps that symbol in a directed line
 * symbol. Directed symbols are cached per base symbol and per direction. The legend is the base
 * renderer's legend.
 */
namespace FOG.Project.Customization {
    using System;
    using System.Collections.Generic;
    using Common.ArcGisSystem;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.esriSystem;
    using Fog.Application;
    using FOG.Interfaces;

    public class ValueBasedDirectionLineRenderer : BaseValueOrientedRenderer, IValueLineDirectionRenderer {
        #region Fields
        /// <summary>
        /// Values whose magnitude is below this stay undirected: 0.004 keeps the base symbol, while
        /// -0.005 gets an arrow.
        /// </summary>
        private const double MIN_VALUE_SIGNIFICANT = 0.005;
        /// <summary>
        /// One cache per direction, keyed by base symbol, so each base symbol gets at most one
        /// directed symbol for each direction.
        /// </summary>
        private readonly IDictionary<ISymbol, IFOGDirectedLineSymbol> m_straightDirectedSymbolByUndirected = new Dictionary<ISymbol, IFOGDirectedLineSymbol>();
        private readonly IDictionary<ISymbol, IFOGDirectedLineSymbol> m_oppositeDirectedSymbolByUndirected = new Dictionary<ISymbol, IFOGDirectedLineSymbol>();
        #endregion

        #region Constructors
        public ValueBasedDirectionLineRenderer() {
            this.DirectionArrow = new ArrowMarkerSymbolClass();
        }
        #endregion

        #region Overrides of BaseValueOrientedRenderer
        /// <summary>
        /// BaseRenderer has to be set before this is called, because it is used without a null
        /// check.
        /// </summary>
        public override ISymbol GetSymbol(object value, object additionalInfo) {
            var baseSymbol = this.BaseRenderer.GetSymbol(value, additionalInfo);
            if (additionalInfo is bool) {
                var val = Convert.ToDouble(value);
                if (Math.Abs(val) >= MIN_VALUE_SIGNIFICANT) {
                    var directionIsDownstream = (bool)additionalInfo;
                    var dictionaryToSearch = directionIsDownstream ? this.m_straightDirectedSymbolByUndirected : this.m_oppositeDirectedSymbolByUndirected;
                    IFOGDirectedLineSymbol directedLineSymbol;
                    // A directed symbol is created through the application's extension environment
                    // only on first use. The arrow is cloned so that changing DirectionArrow later
                    // does not alter symbols already cached.
                    if (!dictionaryToSearch.TryGetValue(baseSymbol, out directedLineSymbol)) {
                        var app = new FogApplicationFactory().CreateApplication();
                        directedLineSymbol = app.ExtensionEnvironment.CreateDirectedLineSymbol();
                        if (this.DirectionArrow != null) {
                            directedLineSymbol.ArrowSymbol = (IMarkerSymbol)((IClone)this.DirectionArrow).Clone();
                        }
                        dictionaryToSearch[baseSymbol] = directedLineSymbol;
                    }
                    // The cached instance is reconfigured on every call and returned as a shared
                    // object; the base symbol must be a line symbol, or this cast throws.
                    directedLineSymbol.BaseSymbol = (ILineSymbol)baseSymbol;
                    directedLineSymbol.FromToDirection = directionIsDownstream;
                    return (ISymbol)directedLineSymbol;
                }
                return baseSymbol;
            }
            return baseSymbol;
        }

        /// <summary>
        /// Without a base renderer the legend is an empty group.
        /// </summary>
        public override ILegendGroup MakeLegendGroup() {
            if (this.BaseRenderer != null) {
                return this.BaseRenderer.MakeLegendGroup();
            }
            return new LegendGroupClass();
        }
        #endregion

        #region Implementation of IValueLineDirectionRenderer

        /// <summary>
        /// The renderer which is decorated with direction widgets
        /// </summary>
        public IValueOrientedRenderer BaseRenderer { get; set; }

        public IMarkerSymbol DirectionArrow { get; set; }
        #endregion
    }
}
