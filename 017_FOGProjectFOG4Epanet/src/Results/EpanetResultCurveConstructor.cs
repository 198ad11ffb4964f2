/*
 * Fills profile curves with EPANET results for given pipe (link) and manhole (node) ids. For each
 * result type that has a result layer, it adds a curve named after that layer to the supplied set,
 * then adds one value per id found in the simulation results, rounded to that type's configured
 * decimals. The permanent loads read each id's stored statistics for every statistic and
 * result-type pair. The current loads batch all selected entries into one read for the current
 * time and also give each curve a predefined min and max taken from the ids' statistics.
 */
using FOG.Project.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Results
{
    /// <summary>
    /// A Epanet specific component that constructs result curves for objects.
    /// </summary>
    internal sealed class EpanetResultCurveConstructor
    {
        /// <summary>
        /// Must be set before any load call, because all three private properties below dereference
        /// it.
        /// </summary>
        public IFogStructure Structure
        {
            get;
            set;
        }

        /// <summary>
        /// These casts assume the simulation, its result manager and its layer manager are the
        /// EPANET types; any other type throws InvalidCastException.
        /// </summary>
        private EpanetResultManager ResultManager
        {
            get
            {
                return (EpanetResultManager)Structure.Simulation.ResultManager;
            }
        }

        private EpanetResultLayerManager ResultLayerManager
        {
            get
            {
                return (EpanetResultLayerManager)ResultManager.ResultLayerManager;
            }
        }

        private EpanetSimulationResults SimulationResults
        {
            get
            {
                return ((EpanetSimulation)Structure.Simulation).Results;
            }
        }

        /// <summary>
        /// Loads the results for the supplied ids to profile.
        /// </summary>
        /// <param name="result">The result args containing information on what results to load.</param>
        /// <param name="pipeIDs">The ids of the pipes.</param>
        /// <param name="manholeIDs">The ids of the nodes.</param>
        public void LoadPermanentResultsToProfile(
            ISimulationResultElementSet result,
            string[] pipeIDs,
            string[] manholeIDs)
        {
            // Pipes are handled before manholes. Each side returns at once when its id array is
            // null, so either array may be omitted.
            LoadPermanentPipeResultToProfile(result, pipeIDs);
            LoadPermanentManholeResultsToProfile(result, manholeIDs);
        }

        /// <summary>
        /// Builds one curve for each statistic and node result type that has a layer. Then, for
        /// each id present in the node results, it adds that id's stored statistic to every such
        /// curve.
        /// </summary>
        private void LoadPermanentManholeResultsToProfile(
            ISimulationResultElementSet result,
            string[] manholeIDs)
        {
            // A null id array ends the method before any curve is added to the result.
            if (manholeIDs == null)
                return;
            try
            {
                Dictionary<int, IFOGManholeCurveResultElement> manholeResultCurves = 
                    new Dictionary<int, IFOGManholeCurveResultElement>();
                EpanetResultLayerManager resultLayerManager = ResultLayerManager;
                // The dictionary key combines the statistic and the result type by a bitwise OR of
                // their enum values, so the lookup in the second loop finds the curve made for the
                // same pair.
                foreach (fogEpanetStatisticParameters statisticType in EpanetSimulationResults.StatisticTypes)
                {
                    foreach (fogEpanetResultType manholeResultType in EpanetSimulationResults.NodeResultTypes)
                    {
                        IFogResultLayerInfo curveResultInfo = resultLayerManager.GetNodeResultLayer(manholeResultType, statisticType);
                        if (curveResultInfo != null)
                        {
                            IFogResultLayerFullName resultLayerNames = curveResultInfo.FullName;
                            IFOGManholeCurveResultElement resultCurve = result.AddNewManholeCurveResultElement(
                                resultLayerNames.Name,
                                resultLayerNames.Description,
                                resultLayerNames.Unit);
                            manholeResultCurves[(int)statisticType | (int)manholeResultType] = resultCurve;
                        }
                    }
                }
                EpanetNodeResults nodeResult;
                IFOGManholeCurveResultElement manholeCurve;
                float statValue;
                int decimals;
                // Ids missing from the node results are skipped, so a curve may hold fewer values
                // than there are ids.
                for (int i = 0; i < manholeIDs.Length; i++)
                {
                    string id = manholeIDs[i];
                    if (SimulationResults.Nodes.TryGetValue(id, out nodeResult))
                    {
                        foreach (fogEpanetStatisticParameters statisticType in EpanetSimulationResults.StatisticTypes)
                        {
                            foreach (fogEpanetResultType manholeResultType in EpanetSimulationResults.NodeResultTypes)
                            {
                                if (manholeResultCurves.TryGetValue((int)statisticType | (int)manholeResultType, out manholeCurve))
                                {
                                    statValue = nodeResult.GetStatistics(manholeResultType, statisticType);
                                    // A type absent from Decimals leaves decimals at 0, so its
                                    // value is rounded to a whole number. A negative entry skips
                                    // rounding, which also keeps Math.Round from receiving
                                    // negative digits. For example, 3.14159 with 2 decimals
                                    // becomes 3.14.
                                    EpanetSimulation.Decimals.TryGetValue(manholeResultType, out decimals);
                                    if (decimals >= 0)
                                    {
                                        manholeCurve.AddResultValue(id, Math.Round(statValue, decimals));
                                    }
                                    else
                                    {
                                        manholeCurve.AddResultValue(id, statValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Follows the same two-phase pattern as the manhole version, using link result types, link
        /// layers and link results.
        /// </summary>
        private void LoadPermanentPipeResultToProfile(
            ISimulationResultElementSet result, 
            string[] pipeIDs)
        {
            if (pipeIDs == null)
                return;
            try
            {
                EpanetResultLayerManager resultLayerManager = ResultLayerManager;
                Dictionary<int, IFOGPipeCurveResultElement> pipeResultCurves = new Dictionary<int, IFOGPipeCurveResultElement>();
                foreach (fogEpanetStatisticParameters statisticType in EpanetSimulationResults.StatisticTypes)
                {
                    foreach (fogEpanetResultType pipeResultType in EpanetSimulationResults.LinkResultTypes)
                    {
                        IFogResultLayerInfo curveResultInfo = resultLayerManager.GetLinkResultLayer(pipeResultType, statisticType);
                        if (curveResultInfo != null)
                        {
                            IFogResultLayerFullName resultLayerNames = curveResultInfo.FullName;
                            IFOGPipeCurveResultElement pipeResultCurve = result.AddNewPipeCurveResultElement(
                                resultLayerNames.Name, resultLayerNames.Description, resultLayerNames.Unit);
                            pipeResultCurves[(int)statisticType | (int)pipeResultType] = pipeResultCurve;
                        }
                    }
                }
                EpanetLinkResults linkResult;
                IFOGPipeCurveResultElement resultCurve;
                float statValue;
                int decimals;
                for (int i = 0; i < pipeIDs.Length; i++)
                {
                    string id = pipeIDs[i];
                    if (SimulationResults.Links.TryGetValue(id, out linkResult))
                    {
                        foreach (fogEpanetStatisticParameters statisticType in EpanetSimulationResults.StatisticTypes)
                        {
                            foreach (fogEpanetResultType pipeResultType in EpanetSimulationResults.LinkResultTypes)
                            {
                                if (pipeResultCurves.TryGetValue((int)statisticType | (int)pipeResultType, out resultCurve))
                                {
                                    statValue = linkResult.GetStatistics(pipeResultType, statisticType);
                                    EpanetSimulation.Decimals.TryGetValue(pipeResultType, out decimals);
                                    if (decimals >= 0)
                                    {
                                        resultCurve.AddResultValue(id, Math.Round(statValue, decimals));
                                    }
                                    else
                                    {
                                        resultCurve.AddResultValue(id, statValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Loads the results for the supplied ids to profile.
        /// </summary>
        /// <param name="result">The result args containing information on what results to load.</param>
        /// <param name="manholeIDs">The ids of the nodes.</param>
        /// <param name="pipeIDs">The ids of the pipes.</param>
        public void LoadCurrentResultsToProfile(
            ISimulationResultElementSet result,
            string[] manholeIDs,
            string[] pipeIDs)
        {
            // The parameter order here is manholes then pipes, the reverse of
            // LoadPermanentResultsToProfile, yet pipes are still loaded first.
            LoadCurrentPipeResultsToProfile(result, pipeIDs);
            LoadCurrentManholeResultsToProfile(result, manholeIDs);
        }

        /// <summary>
        /// Unlike the permanent load, this gathers entries for all node result types that have a
        /// current-value layer into a single collection. That lets the values for the current time
        /// be read in one call.
        /// </summary>
        private void LoadCurrentManholeResultsToProfile(
            ISimulationResultElementSet result,
            string[] manholeIDs)
        {
            if (manholeIDs == null)
                return;
            try
            {
                Dictionary<fogEpanetResultType, IFOGManholeCurveResultElement> manholeResultCurves = 
                    new Dictionary<fogEpanetResultType, IFOGManholeCurveResultElement>();
                EpanetResultLayerManager resultLayerManager = ResultLayerManager;
                FOGEpanetResultEntriesCollection manholeEntriesCollection = null;
                foreach (fogEpanetResultType manholeResultType in EpanetSimulationResults.NodeResultTypes)
                {
                    // Current-time curves use the layer registered for the Current statistic of
                    // each result type.
                    IFogResultLayerInfo curveResultInfo = resultLayerManager.GetNodeResultLayer(
                        manholeResultType,
                        fogEpanetStatisticParameters.Current);
                    if (curveResultInfo != null)
                    {
                        IFogResultLayerFullName resultLayerNames = curveResultInfo.FullName;
                        manholeResultCurves[manholeResultType] = result.AddNewManholeCurveResultElement(
                            resultLayerNames.Name,
                            resultLayerNames.Description,
                            resultLayerNames.Unit);
                        // Clear empties the new curve before its predefined range and current
                        // values are set.
                        manholeResultCurves[manholeResultType].Clear();
                        TrySetPredefinedNodeMinAndMax(
                            manholeIDs, manholeResultType, manholeResultCurves[manholeResultType]);
                    }
                    // Result types without a layer are skipped, so every entry in the batch has
                    // a curve.
                    if (curveResultInfo == null)
                        continue;
                    FOGEpanetResultEntriesCollection newEntries = SimulationResults.MakeHeaderSelection(
                            manholeIDs,
                            manholeResultType,
                            FOGEpanetResultsHeader.GetGroupNameByType(manholeResultType));
                    // The first type's selection becomes the collection and later ones are
                    // appended, so entries stay grouped by result type in NodeResultTypes order.
                    if (manholeEntriesCollection == null)
                    {
                        manholeEntriesCollection = newEntries;
                    }
                    else
                    {
                        manholeEntriesCollection.AddEntryCollection(newEntries);
                    }
                }
                // Reading is bracketed by the disposable returned from PrepareResultsReading,
                // which is disposed even if the read throws.
                using (SimulationResults.PrepareResultsReading())
                {
                    // resultValues is indexed by entry position, so it must hold one value per
                    // entry in the same order as the collection. An empty array adds nothing.
                    float[] resultValues = SimulationResults.GetCurrentTimeValues(manholeEntriesCollection);
                    if (resultValues.Length > 0)
                    {
                        int decimals;
                        for (int i = 0; i < manholeEntriesCollection.Count; i++)
                        {
                            FOGEpanetResultEntry entry = manholeEntriesCollection.GetEntry(i);
                            float value = resultValues[i];
                            // The indexer needs a Decimals entry for every entry type; a missing
                            // one throws KeyNotFoundException.
                            decimals = EpanetSimulation.Decimals[entry.EntryType];
                            if (decimals >= 0)
                            {
                                value = (float)Math.Round(value, decimals);
                            }
                            // Each entry's type selects its curve, and its ParentId names the node
                            // the value belongs to.
                            manholeResultCurves[entry.EntryType].AddResultValue(entry.ParentId, value);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Sets the curve's scale from the smallest Min and the largest Max statistic over the ids
        /// present in the results. For example, nodes ranging 2 to 5 and 1 to 9 give 1 to 9.
        /// </summary>
        private void TrySetPredefinedNodeMinAndMax(
            string[] manholeIDs,
            fogEpanetResultType manholeResultType,
            IFOGManholeCurveResultElement manholeResultCurve)
        {
            float maxValue = float.MinValue;
            float minValue = float.MaxValue;
            EpanetNodeResults nodeResult;
            float maxStatValue, minStatValue;
            foreach (string nodeId in manholeIDs)
            {
                if (SimulationResults.Nodes.TryGetValue(nodeId, out nodeResult))
                {
                    maxStatValue = nodeResult.GetStatistics(manholeResultType, fogEpanetStatisticParameters.Max);
                    minStatValue = nodeResult.GetStatistics(manholeResultType, fogEpanetStatisticParameters.Min);
                    maxValue = Math.Max(maxValue, maxStatValue);
                    minValue = Math.Min(minValue, minStatValue);
                }
            }
            // Both sentinels remain when no id was found, and then no range is set.
            if (maxValue != float.MinValue && minValue != float.MaxValue)
            {
                manholeResultCurve.SetPredefinedMinAndMax(minValue, maxValue);
            }
        }

        /// <summary>
        /// Uses the same batching as the manhole version over link result types, then adjusts flow
        /// and status values before adding them.
        /// </summary>
        private void LoadCurrentPipeResultsToProfile(
            ISimulationResultElementSet result,
            string[] pipeIDs)
        {
            if (pipeIDs == null)
                return;
            try
            {
                Dictionary<fogEpanetResultType, IFOGPipeCurveResultElement> pipeResultCurves = 
                    new Dictionary<fogEpanetResultType,IFOGPipeCurveResultElement>();
                EpanetResultLayerManager resultLayerManager = ResultLayerManager;
                FOGEpanetResultEntriesCollection pipeEntriesCollection = null;
                foreach (fogEpanetResultType pipeResultType in EpanetSimulationResults.LinkResultTypes)
                {
                    IFogResultLayerInfo curveResultInfo = resultLayerManager.GetLinkResultLayer(
                        pipeResultType,
                        fogEpanetStatisticParameters.Current);
                    // Only result types with a current-value link layer get a curve and entries.
                    if (curveResultInfo != null)
                    {
                        IFogResultLayerFullName resultLayerNames = curveResultInfo.FullName;
                        pipeResultCurves[pipeResultType] = result.AddNewPipeCurveResultElement(
                            resultLayerNames.Name,
                            resultLayerNames.Description,
                            resultLayerNames.Unit);
                        pipeResultCurves[pipeResultType].Clear();
                        TrySetPredefinedPipeMinAndMax(pipeIDs, pipeResultType, pipeResultCurves[pipeResultType]);
                    }
                    if (curveResultInfo == null)
                        continue;
                    FOGEpanetResultEntriesCollection newEntries = SimulationResults.MakeHeaderSelection(
                            pipeIDs,
                            pipeResultType,
                            FOGEpanetResultsHeader.GetGroupNameByType(pipeResultType));
                    if (pipeEntriesCollection == null)
                    {
                        pipeEntriesCollection = newEntries;
                    }
                    else
                    {
                        pipeEntriesCollection.AddEntryCollection(newEntries);
                    }
                }
                // Converts the numeric link status into the representation that the status curve
                // stores as text.
                IValueRepresentationConverter valueConverter = new StatusValueConverter();
                using (SimulationResults.PrepareResultsReading())
                {
                    // Carries the same one-value-per-entry order requirement as the manhole
                    // version.
                    float[] resultValues = SimulationResults.GetCurrentTimeValues(pipeEntriesCollection);
                    if (resultValues.Length > 0)
                    {
                        int decimals;
                        for (int i = 0; i < pipeEntriesCollection.Count; i++)
                        {
                            FOGEpanetResultEntry entry = pipeEntriesCollection.GetEntry(i);
                            float value = resultValues[i];
                            decimals = EpanetSimulation.Decimals[entry.EntryType];
                            if (decimals >= 0)
                            {
                                value = (float)Math.Round(value, decimals);
                            }
                            // Flow is stored as a magnitude, so a flow of -12.5 becomes 12.5. This
                            // drops the sign, which in EPANET marks flow against the link's
                            // direction.
                            if (entry.EntryType == fogEpanetResultType.LinkFlow)
                            {
                                value = Math.Abs(value);
                            }
                            // Status values go to their curve as the converter's string form; all
                            // other types are added as numbers.
                            if (entry.EntryType != fogEpanetResultType.LinkStatus)
                            {
                                pipeResultCurves[entry.EntryType].AddResultValue(
                                    entry.ParentId, value);
                            }
                            else
                            {
                                pipeResultCurves[entry.EntryType].AddResultValue(
                                    entry.ParentId, valueConverter.ConvertValue(value).ToString());
                            }                            
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same range logic as TrySetPredefinedNodeMinAndMax, but reads Min and Max from
        /// the link results.
        /// </summary>
        private void TrySetPredefinedPipeMinAndMax(
            string[] pipeIDs,
            fogEpanetResultType pipeResultType,
            IFOGPipeCurveResultElement pipeResultCurve)
        {
            float maxValue = float.MinValue;
            float minValue = float.MaxValue;
            EpanetLinkResults linkResult;
            float maxStatValue, minStatValue;
            foreach (string nodeId in pipeIDs)
            {
                if (SimulationResults.Links.TryGetValue(nodeId, out linkResult))
                {
                    maxStatValue = linkResult.GetStatistics(pipeResultType, fogEpanetStatisticParameters.Max);
                    minStatValue = linkResult.GetStatistics(pipeResultType, fogEpanetStatisticParameters.Min);
                    maxValue = Math.Max(maxValue, maxStatValue);
                    minValue = Math.Min(minValue, minStatValue);
                }
            }
            if (maxValue != float.MinValue && minValue != float.MaxValue)
            {
                pipeResultCurve.SetPredefinedMinAndMax(minValue, maxValue);
            }
        }
    }
}
