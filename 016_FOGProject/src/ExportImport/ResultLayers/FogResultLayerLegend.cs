/*
 * Holds the items of a result layer legend and decides lazily when their colors must be computed.
 * The AddManualLegendItems overloads append manual items and turn off automatic renderer building.
 * They mark the colors complete when colors are explicit, or incomplete when only start and end
 * colors are given. The indexer checks m_legendInvalid and calls the virtual ValidateLegend before
 * returning an item; InvalidateLegend sets the flag again. The class also acts as its own fallback
 * symbol provider, making simple default symbols or cloning a base layer's symbol.
 */
using System;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.ExportImport.ResultLayers
{
    /// <summary>
    /// Общие параметры легенды слоя результатов
    /// </summary>
    internal class FogResultLayerLegend : IFOGResultLayerLegend, IFogResultLegendInitialize, IDefaultSymbolProvider
    {
        /// <summary>
        /// -1 means no ramp end was given; ValidateLegend builds a ramp only when both ends are
        /// non-negative.
        /// </summary>
        protected int m_startColor = -1;
        protected int m_endColor = -1;
        protected int[] m_predefinedColors;
        /// <summary>
        /// Starts true so the first indexer access runs ValidateLegend.
        /// </summary>
        protected bool m_legendInvalid = true;
        
        protected List<IFogResultLegendItem> m_legendItems = new List<IFogResultLegendItem>();

        IDefaultSymbolProvider m_defaultSymbolProvider;

        public FogResultLayerLegend()
        {
            // Until manual items or colors are added, both the renderer and the color ramp are
            // treated as automatic.
            BuildColorRampAutomatically = true;
            BuildRendererAutomatically = true;
            DisplayFieldName = string.Empty;
        }

        
        /// <summary>
        /// Labels, values and colors are read at the same index, so values and colors need at least
        /// labels.Length entries. Items are appended to any existing ones. Because the colors are
        /// explicit, the legend is marked complete and no ramp is built later.
        /// </summary>
        public void AddManualLegendItems(string[] labels, object[] values, int[] colors)
        {
            m_legendInvalid = false;
            for (int i = 0; i < labels.Length; i++)
            {
                AddManualLegendItem(new FOGResultLegendItem(labels[i], values[i], colors[i]));
            }
            MarkLegendColorComplete();
        }

        /// <summary>
        /// Creates items with placeholder color 0 and hands them to the array overload, which
        /// colors them from the start/end ramp on the next indexer access.
        /// </summary>
        public void AddManualLegendItems(string[] labels, object[] values, int startColor, int endColor)
        {
            IFogResultLegendItem[] layerItems = new IFogResultLegendItem[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                layerItems[i] = new FOGResultLegendItem(labels[i], values[i], 0);
            }
            AddManualLegendItems(layerItems, startColor, endColor);
        }

        public void AddManualLegendItems(IFogResultLegendItem[] legendItems, int startColor, int endColor)
        {
            m_startColor = startColor;
            m_endColor = endColor;
            for (int i = 0; i < legendItems.Length; ++i)
            {
                legendItems[i].Color = 0;
                AddManualLegendItem(legendItems[i]);
            }
            // Sets the invalid flag and turns automatic ramp building back on, so ValidateLegend
            // overwrites the zeroed colors.
            MarkLegendColorIncomplete();
        }

        void AddManualLegendItem(IFogResultLegendItem legendItem)
        {
            // Any manual item switches the legend from an automatically built renderer to the
            // supplied items.
            BuildRendererAutomatically = false;
            m_legendItems.Add(legendItem);
        }

        void MarkLegendColorComplete()
        {
            m_legendInvalid = false;
            BuildColorRampAutomatically = false;
        }

        void MarkLegendColorIncomplete()
        {
            m_legendInvalid = true;
            BuildColorRampAutomatically = true;
        }

        /// <summary>
        /// Stores the ramp ends only and does not touch the invalid flag.
        /// </summary>
        public void AddManualColorRamp(int startColor, int endColor)
        {
            m_startColor = startColor;
            m_endColor = endColor;
        }

        /// <summary>
        /// Задает фиксированные цвета.
        /// </summary>
        /// <param name="colors">Цвета (количество класс-брейков будет равно количеству цветов)</param>
        public virtual void AddManualColorRamp(int[] colors)
        {
            m_predefinedColors = colors;
        }

        public bool BuildRendererAutomatically
        {
            get;
            set;
        }

        public bool BuildColorRampAutomatically
        {
            get;
            set;
        }

        public bool InheritSymbolsFromBaseClass
        {
            get;
            set;
        }

        public string DisplayFieldName
        {
            get;
            set;
        }

        /// <summary>
        /// Polylines get a solid line of width 1 and points a circle marker of size 6 in the given
        /// color; any other geometry type returns null.
        /// </summary>
        public ISymbol MakeDefaultSymbol(esriGeometryType geometryType, int color)
        {
            ISymbol symbol = null;
            switch (geometryType)
            {
                case esriGeometryType.esriGeometryPolyline:
                    symbol = GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSSolid, 1, color);
                    break;
                case esriGeometryType.esriGeometryPoint:
                    symbol = GraphicalUtils.CreateSimpleMarkerSymbol(esriSimpleMarkerStyle.esriSMSCircle, 6, color, color, 0);
                    break;
            }
            return symbol;
        }

        public ISymbol InheritSymbol(IFeatureLayer baseFeatureLayer)
        {
            // Cloned so that changing the symbol below does not change the base layer's own
            // symbol.
            ISymbol symbol = ((IClone)GraphicalUtils.GetDefaultSymbol(baseFeatureLayer)).Clone() as ISymbol;
            // If the symbol supports ILayerColorLock, the color lock of its layer 0 is cleared so
            // a legend color can be applied.
            if (symbol is ILayerColorLock)
                ((ILayerColorLock)symbol).set_LayerColorLock(0, false);
            return symbol;
        }

        /// <summary>
        /// Подготавливает информацию для построения цветовой шкалы, если больше нет никаких данных о цветах классов-брейков.
        /// </summary>
        protected virtual void ValidateLegend()
        {
            // The ramp size equals the current item count: four items with set ends get four ramp
            // colors, one per item. Without both ends the items keep their current colors. The
            // flag is cleared only inside this branch.
            if (BuildColorRampAutomatically)
            {
                if (m_legendInvalid && m_startColor >= 0 && m_endColor >= 0)
                {
                    IColorRamp colorRamp = GraphicalUtils.GetColorRamp(m_legendItems.Count, GraphicalUtils.CreateColor(m_startColor), GraphicalUtils.CreateColor(m_endColor));

                    for (int i = 0; i < m_legendItems.Count; i++)
                    {
                        m_legendItems[i].Color = colorRamp.get_Color(i).RGB;
                    }
                }
                m_legendInvalid = false;                
            }
        }

        /// <summary>
        /// Counts items without running ValidateLegend, so before the first indexer access it
        /// reflects only the items added so far.
        /// </summary>
        public int LegendItemsCount
        {
            get
            {
                return m_legendItems.Count;
            }
        }

        /// <summary>
        /// Предоставляет доступ к информации об условном обозначении
        /// </summary>
        /// <param name="index">Индекс</param>
        /// <returns>Условное обозначение по индексу.</returns>
        public IFogResultLegendItem this[int index]
        {
            get
            {
                // Colors are computed lazily: an invalid legend is validated before the item is
                // returned.
                if (m_legendInvalid)
                {
                    this.ValidateLegend();
                }
                return m_legendItems[index];
            }
        }

        /// <summary>
        /// Успользовать этот метод при работе с условными обозначениями до изменения их информации.
        /// </summary>
        public void InvalidateLegend()
        {
            m_legendInvalid = true;
        }

        public IDefaultSymbolProvider DefaultSymbolProvider
        {
            get
            { 
                // Falls back to this legend's own MakeDefaultSymbol and InheritSymbol when no
                // provider was set.
                return m_defaultSymbolProvider ?? this;
            }
            set { m_defaultSymbolProvider = value; }
        }
    }
}
