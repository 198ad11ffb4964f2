/*
 * Abstract base that describes one result layer for export and builds its legend. The constructor
 * picks the legend kind from the value type and gives the legend the default symbol provider. The
 * color-scheme overload then lets the scheme fill that legend. Name and IsVisible read and write
 * through FullName, so they share state with that object.
 */
using FOG.Project.ExportImport.ResultLayers;
using FOG.Interfaces;
using System.Timers;
using System;

namespace FOG.Project
{
    /// <summary>
    /// Параметры для экспорта слоя результатов.
    /// </summary>
    /// <remarks>Описывает слой результатов.</remarks>
    [System.Diagnostics.DebuggerStepThrough()]
    public abstract class FogResultLayerConstructionParameters : IFogResultLayerInfo
    {
        protected FogResultLayerConstructionParameters(IFogResultLayerFullName fullName, SimulationResultsValueType type, IDefaultSymbolProvider defaultSymbolProvider)
        {
            FullName = fullName;
            Type = type;
            // Classified gives a class-breaks legend with this object as its parent; any other
            // type gives a unique-values legend.
            if(type == SimulationResultsValueType.Classified)
            {
                Legend = new FOGClassBreaksResultLayerLegend(this);
            }
            else
            {
                Legend = new FOGUniqueValuesResultLayerLegend(this);
            }
            
            // For the class-breaks legend, a null provider makes the legend act as its own
            // provider.
            Legend.DefaultSymbolProvider = defaultSymbolProvider;
        }

        protected FogResultLayerConstructionParameters(IFogResultLayerFullName fullName, SimulationResultsValueType type, IFogResultLayerColorScheme colorScheme, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, type, defaultSymbolProvider)
        {
            // Runs after the chained constructor has created the legend, so the scheme fills a
            // legend of the chosen kind.
            colorScheme.PopulateLegend(Legend);
        }

        /// <summary>
        /// Without a type the layer is treated as Classified.
        /// </summary>
        protected FogResultLayerConstructionParameters(IFogResultLayerFullName fullName, IDefaultSymbolProvider defaultSymbolProvider)
            : this(fullName, SimulationResultsValueType.Classified, defaultSymbolProvider)
        {
        }

        public IFogResultLayerFullName FullName
        {
            get; private set;
        }

        public string Name
        {
            get
            {
                return FullName.Name;
            }
            set
            {
                FullName.Name = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return FullName.IsVisible;
            }
            set
            {
                FullName.IsVisible = value;
            }
        }

        /// <summary>
        /// Численный тип данных
        /// </summary>
        public SimulationResultsValueType Type { get; set; }

        public IFOGResultLayerLegend Legend { get; private set; }
    }
}
