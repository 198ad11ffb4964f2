/*
 * Wraps another value renderer and, when given a direction flag, turns its line symbol into a
 * directed symbol with an arrow. The base renderer picks the symbol, and this class adds direction
 * only for values whose magnitude reaches a threshold. Directed symbols are cached per base
 * symbol, with separate caches for each direction. The legend is taken from the base renderer.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using System;

namespace FOG.Common
{
    public class ValueBasedDirectionLineRenderer : BaseValueOrientedRenderer, IValueLineDirectionRenderer
    {
        public ValueBasedDirectionLineRenderer()
        {
            // Gives a default arrow, so that directed symbols get an arrow unless DirectionArrow
            // is set to null.
            DirectionArrow = new ArrowMarkerSymbolClass();
        }

        #region IValueLineDirectionRenderer Members

        public IValueOrientedRenderer BaseRenderer
        {
            get;
            set;
        }

        public IMarkerSymbol DirectionArrow
        {
            get;
            set;            
        }

        // Fugly fugly fugly hack
        private readonly IDictionary<ISymbol, IFOGDirectedLineSymbol> m_straightDirectedSymbolByUndirected = new Dictionary<ISymbol, IFOGDirectedLineSymbol>();
        /// <summary>
        /// Two caches keyed by the undirected base symbol, one for each direction flag, so that
        /// each pair reuses one FOGDirectionLineSymbol instance across calls.
        /// </summary>
        private readonly IDictionary<ISymbol, IFOGDirectedLineSymbol> m_oppositeDirectedSymbolByUndirected = new Dictionary<ISymbol, IFOGDirectedLineSymbol>();

        /// <summary>
        /// Values below this magnitude get no direction. For example, 0.004 returns the plain base
        /// symbol, while -0.01 gets an arrow.
        /// </summary>
        private const double MIN_VALUE_SIGNIFICANT = 0.005;

        public override ISymbol GetSymbol(object value, object additionalInfo)
        {
            // BaseRenderer must be set before drawing, because it is called without a null check.
            ISymbol result = BaseRenderer.GetSymbol(value, additionalInfo);
            // The direction comes through additionalInfo as a bool, where true means from-to. Any
            // other type, or null, returns the base symbol unchanged.
            if (additionalInfo is bool)
            {
                double val = Convert.ToDouble(value);

                if(Math.Abs(val) >= MIN_VALUE_SIGNIFICANT)     
                {
                    // Add the direction info to the symbol, and add the direction of the line AND the arrow as well.

                    bool straightDirection = (bool)additionalInfo;

                    IDictionary<ISymbol, IFOGDirectedLineSymbol> cachedSymbols;
                    if (straightDirection)
                    {
                        cachedSymbols = m_straightDirectedSymbolByUndirected;
                    }
                    else
                    {
                        cachedSymbols = m_oppositeDirectedSymbolByUndirected;
                    }


                    IFOGDirectedLineSymbol resultSymbol;
                    if (!cachedSymbols.TryGetValue(result, out resultSymbol))
                    {
                        // Inialialise the cache
                        resultSymbol = new FOGDirectionLineSymbol();

                        if (DirectionArrow != null)
                        {
                            // Each cached symbol gets its own clone, so changing DirectionArrow
                            // later does not affect symbols that are already cached.
                            resultSymbol.ArrowSymbol = (IMarkerSymbol)((IClone)DirectionArrow).Clone();
                        }

                        cachedSymbols[result] = resultSymbol;
                    }

                    // Update the directed symbol
                    resultSymbol.BaseSymbol = (ILineSymbol)result;
                    resultSymbol.FromToDirection = straightDirection;

                    return (ISymbol)resultSymbol;
                }
                else
                {
                    return result;
                }
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Gives an empty legend group when no base renderer is set.
        /// </summary>
        public override ILegendGroup MakeLegendGroup()
        {
            if (BaseRenderer != null)
            {
                return BaseRenderer.MakeLegendGroup();
            }

            return new LegendGroupClass();
        }
        #endregion

    }
}
