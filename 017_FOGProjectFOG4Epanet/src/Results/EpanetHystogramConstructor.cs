/*
 * Computes histograms for standard result layers, preferring Epanet's own result data when the
 * layer name identifies a current-value Epanet result. The name is looked up in a static table. A
 * match reads the histogram from EpanetSimulationResults; no match defers to the base constructor.
 */
using System;
using System.Collections.Generic;
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Project.Results.ResultLayers;

namespace FOG.Project.FOG4Epanet.Results
{
    /// <summary>
    /// Specialises the generic histogram constructor for Epanet layers.
    /// </summary>
    internal class EpanetHystogramConstructor : FogHystogramConstructor
    {
        #region Fields

        /// <summary>
        /// Maps longitudinal-profile layer names to result types: seven link and four node entries.
        /// Link status has no entry, so it always goes to the base constructor.
        /// </summary>
        private static readonly Dictionary<string, fogEpanetResultType> CurrentResultTypesByLayerName =
            new Dictionary<string, fogEpanetResultType>
                {
                    {LongitudinalProfileConstants.Epanet.Link.CurFlow,       fogEpanetResultType.LinkFlow},
                    {LongitudinalProfileConstants.Epanet.Link.CurFrictionFactor, fogEpanetResultType.LinkFrictionFactor},
                    {LongitudinalProfileConstants.Epanet.Link.CurHeadLoss,   fogEpanetResultType.LinkUnitHeadloss},
                    {LongitudinalProfileConstants.Epanet.Link.CurPipeQuality, fogEpanetResultType.LinkQuality},
                    {LongitudinalProfileConstants.Epanet.Link.CurReactionRate, fogEpanetResultType.LinkReactionRate},
                    {LongitudinalProfileConstants.Epanet.Link.CurSetting,    fogEpanetResultType.LinkSetting},
                    {LongitudinalProfileConstants.Epanet.Link.CurVelocity,   fogEpanetResultType.LinkVelocity},
                    {LongitudinalProfileConstants.Epanet.Node.CurDemand,     fogEpanetResultType.NodeDemand},
                    {LongitudinalProfileConstants.Epanet.Node.CurPressure,   fogEpanetResultType.NodePressure},
                    {LongitudinalProfileConstants.Epanet.Node.CurQuality,    fogEpanetResultType.NodeQuality},
                    {LongitudinalProfileConstants.Epanet.Node.CurTotalHead,  fogEpanetResultType.NodeTotalHead}
                };

        #endregion

        #region Methods

        public override void GetHistogram(FogHystogramConstructorParameters parameters,
            out object doubleArrayValues, out object longArrayFrequencies)
        {
            // The null check runs before Validate, so a null argument raises ArgumentNullException
            // rather than failing inside validation.
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            parameters.Validate();

            // Outputs are cleared first so they are definitely assigned on every path, including
            // the base path below.
            doubleArrayValues = null;
            longArrayFrequencies = null;

            fogEpanetResultType resultType = GetCorrespondentResultType(parameters.ResultLayerInfo);
            // None means the layer name is unknown here; the base constructor then handles the
            // layer unchanged.
            if (resultType == fogEpanetResultType.None)
            {
                base.GetHistogram(parameters, out doubleArrayValues, out longArrayFrequencies);
                return;
            }

            EpanetSimulationResults simulationResults = ((EpanetSimulation)Structure.Simulation).Results;
            // Unlike the layer constructor, a missing result set throws InvalidOperationException
            // here instead of returning null arrays.
            if (simulationResults == null)
                throw new InvalidOperationException("No result dataset is provided");

            // Typed locals are needed because the outputs are declared as object; the arrays are
            // assigned to them after the call.
            double[] localDoubleArrayValues;
            long[] localLongArrayFrequencies;

            simulationResults.GetHystogramValues(resultType, out localDoubleArrayValues, out localLongArrayFrequencies);

            doubleArrayValues = localDoubleArrayValues;
            longArrayFrequencies = localLongArrayFrequencies;
        }

        /// <summary>
        /// Only the layer's Name is used for the lookup; any name not in the table gives None.
        /// </summary>
        private fogEpanetResultType GetCorrespondentResultType(IFogStandardResultLayerInfo standardResultLayer)
        {
            fogEpanetResultType resultType;

            if (CurrentResultTypesByLayerName.TryGetValue(standardResultLayer.Name, out resultType))
                return resultType;

            return fogEpanetResultType.None;
        }
        #endregion
    }
}
