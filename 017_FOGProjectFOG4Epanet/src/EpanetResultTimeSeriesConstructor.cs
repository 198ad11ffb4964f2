/*
 * Builds chartable time series from EPANET simulation results: either one element's stored result
 * values, or a zone flow summed from node demands. CreateAndFillTimeSeries sends the two zone flow
 * types down the zone path and every other type down the per-element path. Both paths read the
 * SimulationResults property and do their reads inside a PrepareResultsReading scope. The zone
 * path gets manhole ids from the geodatabase through DemandZoneNodeIdsEnumerator and sums the
 * chosen demands for each time step into a one-row matrix. Both paths end in
 * CreateNewResultTimeSerie, which copies row 0 of the matrix into a FOGEpanetTimeSeries keyed by
 * simulation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using Resources1 = FOG.Project.FOG4Epanet.Properties.Resources;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Keeps no result data of its own; each call builds a new series from whatever
    /// SimulationResults holds at that moment.
    /// </summary>
    class EpanetResultTimeSeriesConstructor
    {
        private ApplicationContext m_appContext;
        private ICalveNia m_project;

        /// <summary>
        /// Every result read goes through this property and neither creation path checks it for
        /// null, so it must be set before CreateAndFillTimeSeries is called.
        /// </summary>
        public EpanetSimulationResults SimulationResults
        {
            get;
            set;
        }

        public EpanetResultTimeSeriesConstructor(ICalveNia project,
                                                 ApplicationContext appContext)
        {
            m_project = project;
            m_appContext = appContext;
        }

        /// <summary>
        /// Returns null when there is nothing to show: no matching result header, no values, or a
        /// zone prompt that was not answered Yes or No. For zone flow types, id is a zone id, and a
        /// null or empty id triggers the whole-system prompt.
        /// </summary>
        public IFOGTimeSeries CreateAndFillTimeSeries(IFogTimeSeriesDescription timeSeriesDescription,
                                                                     string id)
        {
            var constructionParameters = new TimeSeriesInputParameters()
            {
                TimeSeriesDescription = timeSeriesDescription,
                ObjectId = id
            };

            var isTypeOfZoneFlow = timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneConsumedFlow ||
                                   timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneProducedFlow;
            if (isTypeOfZoneFlow)
                return CreateAndFillZoneFlowTimeSeries(constructionParameters);
            return CreateAndFillNewTimeSeries(constructionParameters);
        }

        #region Utility members used for time series generation - general

        private IFOGTimeSeries CreateAndFillNewTimeSeries(
            TimeSeriesInputParameters constructionParameters)
        {
            var timeSeriesDescription = constructionParameters.TimeSeriesDescription;
            var elementId = constructionParameters.ObjectId;

            var epanetResults = SimulationResults;
            var headerSelection = epanetResults
                .MakeHeaderSelection(elementId, (fogEpanetResultType)timeSeriesDescription.DetailedType);
            // An empty selection means the results hold no entry of this type for the element, so
            // the user is told and no series is built.
            if (headerSelection.Count == 0)
            {
                m_appContext.ShowInfoMessage(Resources1.NO_RESULTS_FOR_ELEMENT);
                return null;
            }

            float[,] allTimeValues = null;
            // Values are read only while the scope returned by PrepareResultsReading is open; the
            // using block closes it before the series is built.
            using (epanetResults.PrepareResultsReading())
                allTimeValues = epanetResults.GetAllTimeValues(headerSelection);
            if (allTimeValues != null)
                return CreateNewResultTimeSerie(constructionParameters, epanetResults.TimingData, allTimeValues);
            return null;
        }

        private IFOGTimeSeries CreateNewResultTimeSerie(TimeSeriesInputParameters constructionParameters,
                                                        ISimulationTimingData timingData, float[,] timeSeriesValues)
        {
            // Stays 0, so only the first row of the matrix is copied; the zone path builds exactly
            // one row.
            var idx = 0;
            var timeSeriesDescription = constructionParameters.TimeSeriesDescription;
            var timeSerie = new FOGEpanetTimeSeries(new FOGEpanetMeasurementUnits(m_project));
            timeSerie.Type = (short)timeSeriesDescription.GeneralType;
            // Every series built here gets OID 1.
            timeSerie.OID = 1;

            var alias = timeSeriesDescription.ShortAliasName;
            // For alias Q and id J12 the ID becomes "Q (J12)"; a null id uses the TOTAL_RESULT_ID
            // resource text in place of J12.
            timeSerie.ID = alias + " (" + constructionParameters.IdForVisualization + ")";
            timeSerie.Description = timeSerie.ID;

            var timesSlots = timeSeriesValues.GetLength(1);
            timeSeriesValues.GetLength(0);
            // A single slot has no interval between samples, so the step is 0; with two or more
            // slots the step comes from the timing data.
            if (timesSlots > 1)
                timeSerie.TimeStep = timingData.ImpliedStep;
            else
                timeSerie.TimeStep = 0;
            timeSerie.TimeDuration = timingData.EndTime - timingData.StartTime;

            // Clearing first leaves exactly one entry per time slot, each pairing GetTime(i) with
            // the value in column i.
            var self = timeSerie.Table;
            self.Clear();
            for (var i = 0; i < timesSlots; i++)
            {
                var currentTime = timingData.GetTime(i);
                self.Add(currentTime, timeSeriesValues[idx, i]);
            }
            return timeSerie;
        }

        #endregion

        #region Time Series generation for Zone Flows

        private IFOGTimeSeries CreateAndFillZoneFlowTimeSeries(TimeSeriesInputParameters constructionParameters)
        {
            var timeSeriesDescription = constructionParameters.TimeSeriesDescription;

            // If zone id is null or empty, asks if have to calc for all system.
            if (string.IsNullOrEmpty(constructionParameters.ObjectId))
            {
                var dres = m_appContext.ShowMessage(Resources1.CALCULATE_ZONE_FLOW_FOR_ALL_SYSTEM,
                                                  FOG.Common.Properties.Resources.QUESTION_CAPTION,
                                                  System.Windows.Forms.MessageBoxButtons.YesNo,
                                                  System.Windows.Forms.MessageBoxIcon.Question);
                // Yes sets the id to null, which later selects every allowed node in the system;
                // No uses "MainD" as the zone id; any other answer abandons the series.
                if (dres == System.Windows.Forms.DialogResult.Yes)
                    constructionParameters.ObjectId = null;
                else if (dres == System.Windows.Forms.DialogResult.No)
                    constructionParameters.ObjectId = "MainD";
                else return null;
            }

            if (timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneConsumedFlow)
                return CreateAndFillZoneConsumedFlowTimeSerie(constructionParameters);
            else if (timeSeriesDescription.DetailedType == (int)fogEpanetResultType.ZoneProducedFlow)
                return CreateAndFillZoneProducedFlowTimeSerie(constructionParameters);

            // Reached only with a type other than the two zone flow types, which the public entry
            // never sends here.
            throw new ArgumentException(@"Time series must be of zone flow type", "constructionParameters");
        }

        /// <summary>
        /// Consumed flow counts junctions only and sums their positive demands.
        /// </summary>
        private IFOGTimeSeries CreateAndFillZoneConsumedFlowTimeSerie(TimeSeriesInputParameters constructionParameters)
        {
            var allowedNodeTypes = new[]
            {
                EpanetManholeStructureType.Junction,
            };
            return AccumulateNodeDemandsIntoZoneTimeSerie(constructionParameters, allowedNodeTypes,
                                                          value => value > 0);
        }

        /// <summary>
        /// Produced flow also counts reservoirs and sums negative demands as magnitudes.
        /// </summary>
        private IFOGTimeSeries CreateAndFillZoneProducedFlowTimeSerie(TimeSeriesInputParameters constructionParameters)
        {
            var allowedNodeTypes = new[]
            {
                EpanetManholeStructureType.Junction,
                EpanetManholeStructureType.Reservoir,
            };
            return AccumulateNodeDemandsIntoZoneTimeSerie(constructionParameters, allowedNodeTypes,
                                                          value => value < 0);
        }

        /// <summary>
        /// Sums, for each time step, the absolute values of the node demands that pass the
        /// predicate. Example: demands 2.0, -3.0 and 1.5 at one step give 3.5 as consumed flow and
        /// 3.0 as produced flow. A null ObjectId means the whole system rather than one zone.
        /// </summary>
        private IFOGTimeSeries AccumulateNodeDemandsIntoZoneTimeSerie(TimeSeriesInputParameters constructionParametrs,
                                                                      EpanetManholeStructureType[] allowedNodeTypes,
                                                                      Predicate<float> valueToBeIncluded)
        {
            var elementId = constructionParametrs.ObjectId;
            bool isTotalFlow = elementId == null;

            var epanetResults = SimulationResults;
            // One row with StepCount + 1 columns, one for each reported time including the start,
            // which is the shape CreateNewResultTimeSerie reads.
            var zoneFlows = new float[1, epanetResults.TimingData.StepCount + 1];
            for (var i = 0; i < zoneFlows.GetLength(1); i++)
                zoneFlows[0, i] = 0.0f;

            // The node ids come from the project's manholes element; the enumerator is disposed
            // once all steps have been read.
            using (var nodeIdEnumerator = new DemandZoneNodeIdsEnumerator(
                ((IFogDbContext<IFogElement>)m_project.Structure)[StructureConstants.Manholes.ELEMENT_NAME]))
            {
                if (isTotalFlow)
                    nodeIdEnumerator.InitializeForAll(allowedNodeTypes);
                else
                    nodeIdEnumerator.InitializeForSingleZone(elementId, allowedNodeTypes);

                using (epanetResults.PrepareResultsReading())
                {
                    // ToArray materializes the ids, so the geodatabase query runs once, before the
                    // time loop.
                    var headerSelection =
                        epanetResults.MakeHeaderSelection(nodeIdEnumerator.ToArray(), fogEpanetResultType.NodeDemand);
                    // The bound is inclusive so the loop visits all StepCount + 1 columns.
                    for (var i = 0; i <= epanetResults.TimingData.StepCount; i++)
                    {
                        var valueForCurrentTime = epanetResults.GetSingleTimeValues(headerSelection, i);
                        for (var vi = 0; vi < valueForCurrentTime.GetLength(0); vi++)
                            zoneFlows[0, i] += valueToBeIncluded(valueForCurrentTime[vi])
                                                    ? Math.Abs(valueForCurrentTime[vi])
                                                    : 0;
                    }
                }
            }

            return CreateNewResultTimeSerie(constructionParametrs, epanetResults.TimingData, zoneFlows);
        }

        #endregion

        /// <summary>
        /// Carries the description and the element or zone id between the helper methods. The zone
        /// prompt may replace the id.
        /// </summary>
        private class TimeSeriesInputParameters
        {
            public IFogTimeSeriesDescription TimeSeriesDescription { get; set; }
            public string ObjectId { get; set; }

            public string IdForVisualization
            {
                // A null id, meaning whole-system totals, is shown as the TOTAL_RESULT_ID resource
                // text.
                get { return ObjectId ?? Resources1.TOTAL_RESULT_ID; }
            }
        }

        /// <summary>
        /// Yields the MANHOLE_ID values of the manholes that match a zone and a set of types. One
        /// Initialize method must run before enumeration, because the list stays null until then.
        /// </summary>
        private class DemandZoneNodeIdsEnumerator : IEnumerable<string>, IDisposable
        {
            private IList<string> m_collectedNodeIds;
            private IFogElement m_nodeElement;

            public DemandZoneNodeIdsEnumerator(IFogElement nodeManhole)
            {
                m_nodeElement = nodeManhole;
            }

            public void InitializeForSingleZone(string id,
                                                params EpanetManholeStructureType[] allowedTypes)
            {
                var queryFilter = MakeQueryFilterForZone(id, allowedTypes);
                m_collectedNodeIds = CollectCandidateIds(queryFilter);
            }

            public void InitializeForAll(params EpanetManholeStructureType[] allowedTypes)
            {
                var queryFilter = MakeQueryFilterForZone(null, allowedTypes);
                m_collectedNodeIds = CollectCandidateIds(queryFilter);
            }

            /// <summary>
            /// For zone Z1 and two allowed types the clause reads CATCHMENT='Z1' AND TYPE IN (a,b),
            /// where the field names come from FindESRIName and the list holds the integer values
            /// of the enum. A null id with no types gives an empty clause.
            /// </summary>
            private IQueryFilter MakeQueryFilterForZone(string id,
                                                        EpanetManholeStructureType[] allowedTypes)
            {
                // Single quotes in the id are doubled so that the id stays inside the SQL string
                // literal.
                var where = id != null
                                ? string.Format("{0}='{1}'",
                                                m_nodeElement.Fields.FindESRIName(EpanetStructureConstants.Manholes.CATCHMENT_ID),
                                                id.Replace("'", "''"))
                                : "";
                if (allowedTypes != null && allowedTypes.Length > 0)
                {
                    // The AND joins the type test only when a zone condition is already present.
                    if (where != "")
                        where += " AND ";
                    var typesString =
                        FOGCursor.CreateCommaSeparatedList(allowedTypes,
                                                           (type => ((int)type).ToString("d")));
                    where += string.Format("{0} IN ({1})",
                                           m_nodeElement.Fields.FindESRIName(EpanetStructureConstants.Manholes.TYPE),
                                           typesString);
                }

                // The fields list covers manhole id, catchment id and type.
                var resultQueryFilter = GdbUtils.CreateQueryFilter(
                    FOGCursor.MakeFieldsList(m_nodeElement,
                                              true,
                                              false,
                                              new[]
                                              {
                                                  StructureConstants.Manholes.MANHOLE_ID,
                                                  EpanetStructureConstants.Manholes.CATCHMENT_ID,
                                                  EpanetStructureConstants.Manholes.TYPE
                                              }),
                    where);
                return resultQueryFilter;
            }

            /// <summary>
            /// Reads the MANHOLE_ID column of every row that matches the filter.
            /// </summary>
            private IList<string> CollectCandidateIds(IQueryFilter queryFilter)
            {
                return GdbUtils.GetValuesFromTable<string>(m_nodeElement.ESRITable,
                                                             queryFilter, m_nodeElement.Fields.FindESRIIndex(
                                                                         StructureConstants.Manholes.MANHOLE_ID),
                                                             true);
            }

            #region Implementation of IEnumerable

            public IEnumerator<string> GetEnumerator()
            {
                return m_collectedNodeIds.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion

            #region Implementation of IDisposable

            /// <summary>
            /// Drops the id list and the element reference, so enumeration must finish before
            /// disposal.
            /// </summary>
            public void Dispose()
            {
                m_collectedNodeIds = null;
                m_nodeElement = null;
            }

            #endregion
        }
    }
}
