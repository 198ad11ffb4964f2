/*
 * Fills Epanet dynamic result layers with simulation data and computes their histograms.
 * Preset-data layers receive whole series per node or link: one branch per time-series result
 * type, or, for any other code, statistics parsed from the code. Live-link layers receive only the
 * current time step's values, and their histogram is built from per-element min/max statistics.
 * All entry points read results through the structure's simulation cast to EpanetSimulation.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project.FOG4Epanet.Results
{
    /// <summary>
    /// Overrides the generic dynamic result layer constructor, routing each layer by its kind and
    /// its DynamicValueCode.
    /// </summary>
    internal class EpanetDynamicResultLayerConstructor : FogDynamicResultLayerConstructor
    {
        #region Methods

        protected override void InitLiveLinkLayer(ILiveLinkDynamicResultLayer liveLinkLayer)
        {
            // The base initialisation runs first; the common histogram is set on top of it
            // afterwards.
            base.InitLiveLinkLayer(liveLinkLayer);

            double[] hystogramValues;
            long[] hystogramFrequencies;

            // The cast throws InvalidCastException if the structure's simulation is not an
            // EpanetSimulation.
            EpanetSimulationResults simulationResults = 
                ((EpanetSimulation)Structure.Simulation).Results;

            // The layer's DynamicValueCode is treated directly as an Epanet result type here, with
            // no parsing of statistics codes.
            simulationResults.GetHystogramValues(
                (fogEpanetResultType)liveLinkLayer.LayerInfo.DynamicValueCode,
                out hystogramValues, out hystogramFrequencies);

            // A single histogram is shared by the layer across time steps, not recomputed per
            // step.
            liveLinkLayer.SetCommonHystogram(hystogramValues,
                                             hystogramFrequencies);
        }

        public override void AddDynamicDataToResultLayer(IDynamicResultLayer dynamicResultLayer)
        {
            // Returns quietly, leaving the layer unchanged, when there is no simulation or no
            // current result set.
            if (Structure.Simulation == null || Structure.Simulation.ResultManager.Current == null)
                return;

            EpanetSimulationResults simulationResults = ((EpanetSimulation)Structure.Simulation).Results;
            if (simulationResults == null)
                return;

            // Preset-data layers get all values per feature at once; live-link layers below get
            // only the current time step.
            if (dynamicResultLayer is IPresetDataDynamicResultLayer)
            {
                IPresetDataDynamicResultLayer presetDataLayer = (IPresetDataDynamicResultLayer)dynamicResultLayer;
                IFOGDynamicResultLayerInfo resultDescription = dynamicResultLayer.LayerInfo;

                // Twelve codes map one-to-one to a per-element series, four node series and eight
                // link series, each added per element key.
                if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.NodePressure)
                {
                    foreach (KeyValuePair<string, EpanetNodeResults> nodeResultsPair in simulationResults.Nodes)
                        presetDataLayer.AddFeatureResults(nodeResultsPair.Key, nodeResultsPair.Value.Pressures);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.NodeTotalHead)
                {
                    foreach (KeyValuePair<string, EpanetNodeResults> nodeResultsPair in simulationResults.Nodes)
                        presetDataLayer.AddFeatureResults(nodeResultsPair.Key, nodeResultsPair.Value.TotalHeads);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.NodeDemand)
                {
                    foreach (KeyValuePair<string, EpanetNodeResults> nodeResultsPair in simulationResults.Nodes)
                        presetDataLayer.AddFeatureResults(nodeResultsPair.Key, nodeResultsPair.Value.Demands);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.NodeQuality)
                {
                    foreach (KeyValuePair<string, EpanetNodeResults> nodeResultsPair in simulationResults.Nodes)
                        presetDataLayer.AddFeatureResults(nodeResultsPair.Key, nodeResultsPair.Value.Qualities);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkFlow)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.Flows);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkVelocity)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.Velocities);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkFrictionFactor)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.FrictionFactors);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkQuality)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.Qualities);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkReactionRate)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.ReactionRates);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkUnitHeadloss)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.HeadLosses);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkSetting)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.Settings);
                }
                else if (resultDescription.DynamicValueCode == (int)fogEpanetResultType.LinkStatus)
                {
                    foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        presetDataLayer.AddFeatureResults(linkResultsPair.Key, linkResultsPair.Value.Statuses);
                }
                else
                {
                    // Any code not equal to one of the twelve series types is treated as a
                    // combined statistics code and split into a result type and a statistic
                    // parameter.
                    fogEpanetResultType resultType;
                    fogEpanetStatisticParameters statisticParameters;

                    simulationResults.ParseStatisticsCode(resultDescription.DynamicValueCode,
                                                          out resultType, out statisticParameters);

                    // The parsed result type picks the element set; each element then gets a
                    // single statistic value rather than a series.
                    if (EpanetSimulationResults.IsNodeResultType(resultType))
                    {
                        foreach (KeyValuePair<string, EpanetNodeResults> nodeResultsPair in simulationResults.Nodes)
                        {
                            presetDataLayer.AddFeatureResults(nodeResultsPair.Key, 
                                nodeResultsPair.Value.GetStatistics(resultType, statisticParameters));
                        }
                    }
                    else
                    {
                        foreach (KeyValuePair<string, EpanetLinkResults> linkResultsPair in simulationResults.Links)
                        {
                            presetDataLayer.AddFeatureResults(linkResultsPair.Key,
                                linkResultsPair.Value.GetStatistics(resultType, statisticParameters));
                        }
                    }
                }
            }
            else if (dynamicResultLayer is ILiveLinkDynamicResultLayer)
            {
                // Status values get a StatusValueConverter only when the layer has none, so a
                // converter set earlier is kept.
                if (dynamicResultLayer.LayerInfo.DynamicValueCode == (int)fogEpanetResultType.LinkStatus
                    && dynamicResultLayer.ValueConverter == null)
                {
                    dynamicResultLayer.ValueConverter = new StatusValueConverter();
                }
 
                ILiveLinkDynamicResultLayer liveLinkLayer = (ILiveLinkDynamicResultLayer)dynamicResultLayer;
                IFOGDynamicResultLayerInfo resultDescription = dynamicResultLayer.LayerInfo;
                // The layer's current dictionary is passed by ref so the reader can fill it or
                // swap it. Assigning it back below makes any replacement visible to the layer.
                IDictionary<string, float> timeStepData = liveLinkLayer.TimeStepNumericValues;

                simulationResults.ReadCurrentResultsByType((fogEpanetResultType)resultDescription.DynamicValueCode,
                    ref timeStepData);

                liveLinkLayer.TimeStepNumericValues = timeStepData;
            }
        }

        /// <summary>
        /// Live-link layers use min/max statistics across elements; every other layer type falls
        /// back to the base implementation.
        /// </summary>
        protected override void CalculateFrequences(IDynamicResultLayer resultLayer,
            out double[] values, out long[] frequencies)
        {
            // Both outputs stay null when there is no simulation, no current result or no Epanet
            // results, so callers must handle null arrays.
            values = null;
            frequencies = null;

            if (Structure.Simulation == null || Structure.Simulation.ResultManager.Current == null)
                return;

            EpanetSimulationResults simulationResults = ((EpanetSimulation)Structure.Simulation).Results;
            if (simulationResults == null)
                return;

            if (resultLayer is ILiveLinkDynamicResultLayer)
            {
                // A fresh helper is built per call, so its layer-info field is never shared
                // between calls.
                EpanetDynamicLiveLinkLayerHystogramConstructor constructor = 
                    new EpanetDynamicLiveLinkLayerHystogramConstructor
                        {
                            SimulationResults = simulationResults
                        };

                constructor.CalculateFrequences(resultLayer, out values, out frequencies);
            }
            else
            {
                base.CalculateFrequences(resultLayer, out values, out frequencies);
            }
        }
        #endregion
    }
}
