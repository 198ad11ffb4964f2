/*
 * Defines two contracts for layers that show time-dependent results. One computes value
 * frequencies; the other binds a layer to its source feature class, time step, renderer, legend,
 * pipe directions and value converter.
 */
using System.Diagnostics.CodeAnalysis;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;

namespace FOG.Interfaces
{
    public interface IDynamicLayerStatistics
    {
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#")]
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
        void CalculateFrequencies(out double[] values, out long[] frequencies);
    }

    public interface IDynamicResultLayer
    {
        IFeatureClass SourceFeatureClass { get; set; }
        string IdField { get; set; }
        long CurrentDataTimeStep { get; set; }
        bool TreatResultsAsAbsolute { get; set; }
        IValueOrientedRenderer DynamicValueBasedRenderer { get; set; }

        /// <summary>
        /// This property and PipeDirections are write-only.
        /// </summary>
        ILegendGroup SymbolizationLegendGroup { set; }

        IFogPipeDirections PipeDirections { set; }
        IValueRepresentationConverter ValueConverter { get; set; }
        IFOGDynamicResultLayerInfo LayerInfo { get; set; }
    }
}
