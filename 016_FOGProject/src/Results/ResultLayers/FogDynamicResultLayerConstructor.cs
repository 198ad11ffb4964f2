/*
 * Turns a dynamic result layer description into a map layer drawn by value-based renderers.
 * Construct looks up the data model element and creates a live-link or preset-data layer through
 * MakeDynamicLayer. It then sets the layer's info, time step and pipe directions. Last, it builds
 * either a unique-value or a class-breaks renderer, whose legend group becomes the layer's
 * symbolization legend. Both renderer builders can take their classes from the layer's own value
 * frequencies via CalculateFrequences, and InitLiveLinkLayer and AddDynamicDataToResultLayer are
 * empty hooks for subclasses to fill in.
 */
namespace FOG.Project.Results.ResultLayers
{
    using System.Linq;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Geometry;
    using FOG.Interfaces;
    using FOG.Project.Customization;
    using Fog.Application;
    using System.Collections.Generic;
    using System;
    /// <summary>
    /// Uses Structure, Validate, GetColoredSymbol and ApplyLegendItemSizeToSymbol from
    /// FogResultLayerConstructor.
    /// </summary>
    public class FogDynamicResultLayerConstructor : FogResultLayerConstructor
    {
        /// <summary>
        ///     Creates <see cref="ILayer" /> from specified <see cref="IFOGDynamicResultLayerInfo" />
        ///     of results obtained from simulation
        /// </summary>
        /// <param name="dynamicResultLayerInfo">
        ///     Initial <see cref="IFOGDynamicResultLayerInfo" /> of results
        ///     obtained from simulation
        /// </param>
        /// <param name="existingLayer">Maps layer that already exists for updating DynamicResultlayerInfo</param>
        /// <returns>
        ///     <see cref="ILayer" /> corresponding to the specified <see cref="IFOGDynamicResultLayerInfo" />
        /// </returns>
        public ILayer Construct(IFOGDynamicResultLayerInfo dynamicResultLayerInfo, IDynamicResultLayer existingLayer)
        {
            // Runs before Structure is cast and indexed below.
            Validate();
            // Structure is used as a data-model context indexed by feature class name. If no
            // element is found, nothing can be built, so the given layer is returned untouched,
            // even when it is null.
            IFogElement element = ((IFogDbContext<IFogElement>)Structure)[dynamicResultLayerInfo.FeatureClassName];
            if (element == null)
            {
                return existingLayer as ILayer;
            }

            // A layer passed in is returned as it stands; renderers, legend and info are only set
            // up for a newly made layer.
            if (existingLayer == null)
            {
                // Passes the element's InternalName, which MakeDynamicLayer looks up again; a null
                // return skips all setup and Construct returns null.
                existingLayer = MakeDynamicLayer(element.InternalName, dynamicResultLayerInfo.Name, dynamicResultLayerInfo.IsLiveLinkValues);
                if (existingLayer != null)
                {
                    existingLayer.LayerInfo = dynamicResultLayerInfo;
                    existingLayer.TreatResultsAsAbsolute = dynamicResultLayerInfo.UseAbsoluteValues;
                    var isLiveLink = existingLayer as ILiveLinkDynamicResultLayer;
                    // True only when the cast above succeeded, so only live-link layers get the
                    // InitLiveLinkLayer hook.
                    if (isLiveLink is ILiveLinkDynamicResultLayer)
                    {
                        InitLiveLinkLayer(isLiveLink);
                    }
                    AddDynamicDataToResultLayer(existingLayer);
                    // The starting time step is copied only when a simulation with a current
                    // result exists.
                    if ((Structure.Simulation != null) && (Structure.Simulation.ResultManager.Current != null))
                    {
                        existingLayer.CurrentDataTimeStep = Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep;
                    }
                    // The legend is invalidated before the renderer builders below read its items.
                    dynamicResultLayerInfo.Legend.InvalidateLegend();
                    if (this.Structure.Simulation != null)
                    {
                        existingLayer.PipeDirections = this.Structure.Simulation.ResultManager.PipeDirections;
                    }
                    ILegendGroup legendGroup;
                    // Only UniqueValue picks the unique-value renderer; every other value type
                    // gets class breaks.
                    if (dynamicResultLayerInfo.Type == SimulationResultsValueType.UniqueValue)
                    {
                        legendGroup = LoadValueBasedUniqueValuesLegendToLayer(existingLayer, dynamicResultLayerInfo.FeatureClassName, dynamicResultLayerInfo.Legend);
                    }
                    else
                    {
                        legendGroup = LoadValueBasedClassBreaksLegendToLayer(existingLayer, dynamicResultLayerInfo.FeatureClassName, dynamicResultLayerInfo.Legend);
                    }
                    legendGroup.Heading = dynamicResultLayerInfo.DynamicValueName;
                    existingLayer.SymbolizationLegendGroup = legendGroup;
                }
            }
            return existingLayer as ILayer;
        }

        private IDynamicResultLayer MakeDynamicLayer(string featureClassName, string resultLayerName, bool isLiveLink)
        {
            IDynamicResultLayer layer = null;
            // A new application object is made on each call to reach the extension environment
            // that creates the layer.
            IFogApplication app = new FogApplicationFactory().CreateApplication();
            IFogElement element = ((IFogDbContext<IFogElement>)Structure)[featureClassName];
            if (element != null)
            {
                if (isLiveLink)
                {
                    layer = app.ExtensionEnvironment.CreateDynamicLiveLinkResultLayer();
                }
                else
                {
                    layer = app.ExtensionEnvironment.CreateDynamicPresetDataResultLayer();
                }
                layer.SourceFeatureClass = element.ESRIFeatureClass;
                // Result rows are matched to features through the ESRI name of the face ID field.
                layer.IdField = element.Fields.FindESRIName(element.Fields.FaceIDFieldName);
                ((ILayer)layer).Name = resultLayerName;
            }
            return layer;
        }

        private ILegendGroup LoadValueBasedClassBreaksLegendToLayer(IDynamicResultLayer resultLayer, string fogFeatureClassName, IFOGResultLayerLegend legend)
        {
            IValueClassBreaksRenderer renderer = new ValueBasedClassBreaksRenderer();
            esriGeometryType geometryType = resultLayer.SourceFeatureClass.ShapeType;
            double[] quantileClassValues;
            int intervalsCount;
            bool fakeRangesFlag = false;
            // In automatic mode the breaks come from the layer's own value frequencies; in manual
            // mode they come from the legend item values.
            if (legend.BuildRendererAutomatically)
            {
                double[] values;
                long[] frequences;
                CalculateFrequences(resultLayer, out values, out frequences);
                intervalsCount = ((IFOGClassBreaksResultLayerLegend)legend).ClassBreaksAmount;
                quantileClassValues = GenerateQuantileClassBreaks(values, frequences, intervalsCount);
                System.Array.Sort(quantileClassValues);
                // Fewer breaks than intervalsCount + 1 came back. Unless there are exactly two
                // equal values, a break one below the lowest is put in front, so the lowest break
                // forms a class of its own. Example: with 5 classes asked, breaks [2, 4, 7] become
                // [1, 2, 4, 7], intervalsCount becomes 3, and the labels are "2", "2 - 4" and "4 -
                // 7". For [3, 3] nothing is added and one class, "3 - 3", remains.
                if (quantileClassValues.Length < intervalsCount + 1)
                {
                    if (quantileClassValues.Length != 2 || quantileClassValues[0] != quantileClassValues[1])
                    {
                        var tmp = new List<double>(quantileClassValues);
                        tmp.Insert(0, tmp[0] - 1);
                        quantileClassValues = tmp.ToArray();
                        fakeRangesFlag = true;
                    }
                    intervalsCount = quantileClassValues.Length - 1;
                }
            }
            else
            {
                intervalsCount = legend.LegendItemsCount;
                quantileClassValues = new double[intervalsCount + 1];

                for (int index = 0; index < legend.LegendItemsCount; index++)
                {
                    quantileClassValues[index] = Convert.ToDouble(legend[index].Value);
                }

                quantileClassValues[intervalsCount] = Double.MaxValue;
            }

            // legend[index] supplies each interval's symbol in both modes, so the legend must hold
            // at least intervalsCount items.
            for (int index = 0; index < intervalsCount; index++)
            {
                var symbol = this.GetColoredSymbol(((IFogDataLayerSet)((IFogDbContext<IFogElement>)this.Structure)[fogFeatureClassName]).ESRIFeatureLayer, legend, geometryType, legend[index]);
                ApplyLegendItemSizeToSymbol(legend[index], symbol);
                string label;
                if (legend.BuildRendererAutomatically)
                {
                    // The break put in front is never shown; the first class is labelled only by
                    // its upper bound.
                    if (index == 0 && fakeRangesFlag != false)
                    {
                        label = quantileClassValues[index + 1].ToString("0.###");
                    }
                    else
                    {
                        label = quantileClassValues[index].ToString("0.###") + " - " + quantileClassValues[index + 1].ToString("0.###");
                    }
                }
                else
                {
                    label = legend[index].Label;
                }
                renderer.AddInterval(quantileClassValues[index], quantileClassValues[index + 1], symbol, label);
            }

            // The legend group is taken from the renderer, and the layer is given the same
            // renderer to draw with.
            ILegendGroup result = renderer.MakeLegendGroup();
            resultLayer.DynamicValueBasedRenderer = renderer;
            return result;
        }

        /// <summary>
        /// Overridable so that frequencies can come from another source; the default needs the
        /// layer to implement IDynamicLayerStatistics, or the cast throws InvalidCastException.
        /// </summary>
        protected virtual void CalculateFrequences(IDynamicResultLayer resultLayer, out double[] values, out long[] frequencies)
        {
            ((IDynamicLayerStatistics)resultLayer).CalculateFrequencies(out values, out frequencies);
        }

        private ILegendGroup LoadValueBasedUniqueValuesLegendToLayer(IDynamicResultLayer resultLayer, string fogFeatureClassName, IFOGResultLayerLegend legend)
        {
            IValueUniqueValueRenderer renderer = new ValueBasedUniqueValueRenderer();
            esriGeometryType geometryType = resultLayer.SourceFeatureClass.ShapeType;
            // Values with no matching correspondence are drawn with this default symbol.
            renderer.DefaultSymbol = legend.DefaultSymbolProvider.MakeDefaultSymbol(geometryType, 0);
            // A legend without items of its own takes the values of the layer, one class each.
            var uniqueValuesLegend = legend as FOG.Project.ExportImport.ResultLayers.FOGUniqueValuesResultLayerLegend;
            if (uniqueValuesLegend != null && legend.BuildRendererAutomatically)
            {
                double[] values;
                long[] frequences;
                CalculateFrequences(resultLayer, out values, out frequences);
                // The layer's values are loaded into the legend before the loop below reads its
                // items.
                uniqueValuesLegend.LoadValues(values.Cast<object>().ToArray());
            }
            for (int index = 0; index < legend.LegendItemsCount; index++)
            {
                var symbol = GetColoredSymbol(((IFogDataLayerSet)((IFogDbContext<IFogElement>)Structure)[fogFeatureClassName]).ESRIFeatureLayer, legend, geometryType, legend[index]);
                ApplyLegendItemSizeToSymbol(legend[index], symbol);
                // Correspondences are keyed by the string form of the value, so each item's Value
                // must be non-null.
                string value = legend[index].Value.ToString();
                renderer.AddCorrespondence(value, symbol, legend[index].Label);
            }
            ILegendGroup result = renderer.MakeLegendGroup();
            resultLayer.DynamicValueBasedRenderer = renderer;
            return result;
        }

        /// <summary>
        /// Empty hook, called only for newly made live-link layers, before dynamic data is added.
        /// </summary>
        protected virtual void InitLiveLinkLayer(ILiveLinkDynamicResultLayer liveLinkLayer)
        {
        }

        /// <summary>
        /// Empty hook, called for each new layer after its info is set and before its time step and
        /// renderer are set.
        /// </summary>
        public virtual void AddDynamicDataToResultLayer(IDynamicResultLayer dynamicResultLayer)
        {
        }
    }
}
