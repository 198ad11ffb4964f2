/*
 * Builds a value/frequency histogram for a live-link dynamic result layer from per-element min and
 * max statistics. CalculateFrequences stores the layer info in a field, then feeds each node's or
 * link's Max and Min statistic through AddValueToHystogram. That field must be set before
 * AddValueToHystogram runs, because it decides whether absolute values are counted. The sorted
 * dictionary is finally split into two parallel arrays.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Results
{
    /// <summary>
    /// Class used for hystogram construction for statistic live-link dynamic layers.
    /// </summary>
    internal class EpanetDynamicLiveLinkLayerHystogramConstructor
    {
        #region Fields

        /// <summary>
        /// Set at the start of each CalculateFrequences call and read by AddValueToHystogram; it
        /// holds no meaning between calls.
        /// </summary>
        private IFOGDynamicResultLayerInfo m_dynamicResultLayerDescription;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the simulation results.
        /// </summary>
        /// <value>The simulation results.</value>
        public EpanetSimulationResults SimulationResults { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Calculates the frequences.
        /// </summary>
        /// <param name="resultLayer">The result layer.</param>
        /// <param name="values">The values.</param>
        /// <param name="frequencies">The frequencies.</param>
        public void CalculateFrequences(IDynamicResultLayer resultLayer,
                                        out double[] values, out long[] frequencies)
        {
            // Sorted by value, so the arrays copied out at the end come out in ascending value
            // order with the counts aligned by index.
            SortedDictionary<double, long> hystogram = new SortedDictionary<double, long>();

            m_dynamicResultLayerDescription = resultLayer.LayerInfo;
            fogEpanetResultType resultCode = ((fogEpanetResultType)m_dynamicResultLayerDescription.DynamicValueCode);

            // The result code decides whether node or link results are scanned; the two are never
            // mixed in one histogram.
            if (EpanetSimulationResults.IsNodeResultType(resultCode))
            {
                foreach (EpanetNodeResults nodeResults in SimulationResults.Nodes.Values)
                {
                    // Every element adds two samples, its maximum and its minimum; if both are
                    // equal, for example 5 and 5, the key 5 gets a count of 2.
                    float maxValue = nodeResults.GetStatistics(resultCode, fogEpanetStatisticParameters.Max);
                    AddValueToHystogram(hystogram, maxValue);

                    float minValue = nodeResults.GetStatistics(resultCode, fogEpanetStatisticParameters.Min);
                    AddValueToHystogram(hystogram, minValue);
                }
            }
            else
            {
                foreach (EpanetLinkResults linkResults in SimulationResults.Links.Values)
                {
                    float maxValue = linkResults.GetStatistics(resultCode, fogEpanetStatisticParameters.Max);
                    AddValueToHystogram(hystogram, maxValue);

                    float minValue = linkResults.GetStatistics(resultCode, fogEpanetStatisticParameters.Min);
                    AddValueToHystogram(hystogram, minValue);
                }
            }

            // Keys and Values of a SortedDictionary enumerate in the same key order, so values[i]
            // and frequencies[i] describe the same bin. With no elements, both arrays are empty.
            values = new double[hystogram.Count];
            hystogram.Keys.CopyTo(values, 0);

            frequencies = new long[hystogram.Count];
            hystogram.Values.CopyTo(frequencies, 0);
        }

        private void AddValueToHystogram(SortedDictionary<double, long> hystogram, float value)
        {
            double dValue = Convert.ToDouble(value);
            // With absolute values on, a negative sample also adds a 0 entry: a minimum of -3
            // counts once at 3 and once at 0, so one element can add up to four counts.
            if (m_dynamicResultLayerDescription.UseAbsoluteValues)
            {
                AddValueToHystogramAsIs(hystogram, Math.Abs(dValue));
                if (dValue < 0)
                    AddValueToHystogramAsIs(hystogram, 0.0);
            }
            else
            {
                AddValueToHystogramAsIs(hystogram, dValue);
            }
        }

        /// <summary>
        /// Exact double values are used as keys; values that differ only slightly land in separate
        /// entries.
        /// </summary>
        private void AddValueToHystogramAsIs(SortedDictionary<double, long> hystogram, double value)
        {
            long frequency;
            if (!hystogram.TryGetValue(value, out frequency))
                frequency = 0;

            hystogram[value] = frequency + 1;
        }
        #endregion
    }
}
