/*
 * Manages a project's collection of Epanet time series. It creates series objects, names them,
 * reads simulation timing from the project's simulation table, stores series inside a workspace
 * edit and builds calibration series. Generate combines a model series with a measured calibrating
 * series. CreateRatioTimeSeries first sets up a series with a fresh ID, a duration and a step,
 * then Generate fills it by interpolating the calibrating data at the origin's times and comparing
 * it with the origin's values. GetSpecialTimeSeries uses the static compatibility table to pick a
 * matching result and calibration pair from a list, returning the result series first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using C = FOG.Common;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Time series set that can use Epanet.
    /// </summary>
    [Export(typeof(IFOGEpanetTimeSeriesSet)), PartCreationPolicy(CreationPolicy.NonShared)]
    internal sealed class FOGEpanetTimeSeriesSet : FogTimeSeriesCollection, IFOGEpanetTimeSeriesSet
    {
        /// <summary>
        /// Name of the default time series.
        /// </summary>
        public const String DefaultTimeSeriesName = "Pattern_default";

        /// <summary>
        /// Pairs a result time series type with a calibration type it can be compared with.
        /// </summary>
        private sealed class TimeSeriesTypeCompatibility
        {
            public TimeSeriesTypeCompatibility(TypeEpanetTimeSeries resultType, TypeEpanetTimeSeries compatibleCalibrationType)
            {
                ResultType = resultType;
                CompatibleCalibrationType = compatibleCalibrationType;
            }

            public TypeEpanetTimeSeries ResultType { get; private set; }
            public TypeEpanetTimeSeries CompatibleCalibrationType { get; private set; }
        }

        /// <summary>
        /// Built once by the static constructor and only read by GetSpecialTimeSeries. A type may
        /// pair with several others: ResultLinkVelocity pairs with both CalibrationVelocity and
        /// CalibrationSpeed, and CalibrationHead pairs with both ResultLinkUnitHeadloss and
        /// ResultNodeTotalHead.
        /// </summary>
        private static readonly TimeSeriesTypeCompatibility[] m_tsTypeCompatibility;

        /// <summary>
        /// Method launched and initialized by .NET system to init the class when needed.
        /// </summary>
        static FOGEpanetTimeSeriesSet()
        {
            m_tsTypeCompatibility = new TimeSeriesTypeCompatibility[]
            {
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultLinkFlow, TypeEpanetTimeSeries.CalibrationFlow),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultLinkUnitHeadloss, TypeEpanetTimeSeries.CalibrationHead),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultLinkVelocity, TypeEpanetTimeSeries.CalibrationVelocity),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultLinkVelocity, TypeEpanetTimeSeries.CalibrationSpeed),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultLinkQuality, TypeEpanetTimeSeries.CalibrationQuality),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultNodeDemand, TypeEpanetTimeSeries.CalibrationDemand),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultNodeTotalHead, TypeEpanetTimeSeries.CalibrationHead),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultNodePressure, TypeEpanetTimeSeries.CalibrationPressure),
                new TimeSeriesTypeCompatibility(TypeEpanetTimeSeries.ResultNodeQuality, TypeEpanetTimeSeries.CalibrationQuality)
            };
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        [ImportingConstructor]
        public FOGEpanetTimeSeriesSet(ICalveNia project)
            : base(project)
        {
            m_typeObject = new FOGEpanetTimeSeriesType(new FOGEpanetMeasurementUnits(project));
        }

        #region Methods

        /// <summary>
        /// Create a new object of type <see cref="IFOGTimeSeries"/>
        /// </summary>
        /// <returns></returns>
        protected override IFOGTimeSeries CreateTimeSeries()
        {
            // Each call builds a fresh series with its own measurement-units object, and
            // CreateRatioTimeSeries relies on this to get a blank series.
            return new FOGEpanetTimeSeries(new FOGEpanetMeasurementUnits(this.m_project));
        }

        /// <summary>
        /// Generates an ID for a given time series type.
        /// </summary>
        /// <param name="type">Time series type.</param>
        /// <returns>A string that represents the ID corresponding to a FOG TimeSeriesType.</returns>
        protected override String GenerateTimeSeriesID(Int16 type)
        {
            String prefix = null;
            // Only calibration types get their own prefix. Demand, General and all result types
            // fall through to the shared pattern prefix from resources, so a generated Demand or
            // General series is named with that prefix.
            switch ((TypeEpanetTimeSeries)type)
            {
                case TypeEpanetTimeSeries.CalibrationFlow:
                    prefix = "CFlow_";
                    break;
                case TypeEpanetTimeSeries.CalibrationPressure:
                    prefix = "CPressure_";
                    break;
                case TypeEpanetTimeSeries.CalibrationHead:
                    prefix = "CHead_";
                    break;
                case TypeEpanetTimeSeries.CalibrationDemand:
                    prefix = "CDemand_";
                    break;
                case TypeEpanetTimeSeries.CalibrationQuality:
                    prefix = "CQuality_";
                    break;
                case TypeEpanetTimeSeries.CalibrationVelocity:
                    prefix = "CVelocity_";
                    break;
                case TypeEpanetTimeSeries.CalibrationSpeed:
                    prefix = "CSpeed_";
                    break;
                default:
                    prefix = Common.Properties.Resources.TIME_SERIES_PATTERN;
                    break;
            }

            // The ID is whatever GetFreeName returns for the chosen prefix.
            return GetFreeName(prefix);
        }

        /// <summary>
        /// Gets duration and Time step from the Simulation table.
        /// </summary>
        protected override void GetSimulationTimeParameter()
        {
            // Without a project, the duration and time step fields keep the values they already
            // had.
            if (m_project != null)
            {
                IFogElement simulationElement = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];

                using (FOGCursor cursor = FOGCursor.MakeSearchCursor(simulationElement.ESRITable, null, true))
                {
                    // Only the first row of the simulation table is read, and if the table has no
                    // rows both fields stay unchanged.
                    if (cursor.GetNext())
                    {
                        m_simulationDuration = Convert.ToDouble(GdbUtils.GetRowValue(cursor.CurrentRow, simulationElement.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.DURATION)));
                        m_simulationTimeStep = Convert.ToDouble(GdbUtils.GetRowValue(cursor.CurrentRow, simulationElement.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.PATTERN_TIME_STEP)));
                    }
                }
            }
        }

        /// <summary>
        /// Generates a new calibration time series.
        /// </summary>
        /// <param name="originSeries">Time series that originated the new time series.</param>
        /// <param name="calibratingSeries">Time series recently recorded to calibrate the model.</param>
        /// <param name="mode">Time series generation mode <see cref="fogTimeSeriesGeneratingMode"/>.</param>
        /// <returns>New time series.</returns>
        public override IFOGTimeSeries Generate(IFOGTimeSeries originSeries, IFOGTimeSeries calibratingSeries, fogTimeSeriesGeneratingMode mode)
        {
            IFOGTimeSeries newSeries = null;
            // A null series, a null table or an empty table on either side makes the method return
            // null without creating anything.
            if ((originSeries != null) && (calibratingSeries != null)
                && (originSeries.Table != null) && (calibratingSeries.Table != null)
                && !originSeries.Table.IsEmpty && !calibratingSeries.Table.IsEmpty)
            {
                newSeries = CreateRatioTimeSeries(originSeries, calibratingSeries);

                // The array length is the whole number of steps in the new duration, truncated; a
                // duration of 7200 with a step of 3600 gives 2 points.
                FOGSimpleInterpolator.FunctionalPoint[] points = new FOGSimpleInterpolator.FunctionalPoint[(int)(newSeries.TimeDuration / newSeries.TimeStep)];
                int rc = 0;
                // Only as many calibrating rows as fit the array are copied, in row order, as
                // (time in seconds, value) points for the interpolator.
                for (rc = 0; rc < Math.Min(calibratingSeries.Table.RowCount, points.Length); rc++)
                {
                    points[rc] = new FOGSimpleInterpolator.FunctionalPoint(calibratingSeries.GetTimeInSeconds(rc), calibratingSeries.GetDataValue(rc));
                }
                IFOGInterpolator interpolator = new FOGSimpleInterpolator(points);
                Array.Clear(points, 0, points.Length);
                points = null;

                double ns = 0;
                double cs = 0;
                int fogTimeCounter = 0;

                // Rows are written one per step, with times 0, TimeStep, 2·TimeStep and so on,
                // rather than the origin's own times.
                newSeries.Table.Clear();

                // The loop ends on the time counter, not on i, so a duration of 7200 with a step
                // of 3600 writes rows at 0 and 3600, and a zero duration writes none. Once i
                // passes the origin's row count, ns keeps its last value and that value is
                // repeated.
                for (int i = 0; fogTimeCounter < newSeries.TimeDuration; i++)
                {
                    if (i < originSeries.Count)
                    {
                        // ns is the calibrating series interpolated at the origin's i-th time, and
                        // cs is the origin's own value at that row.
                        ns = interpolator.GetApproximatedValue(originSeries.GetTimeInSeconds(i));
                        cs = originSeries.GetDataValue(i);
                        // Adding mode stores calibrating minus origin. Multiplying mode stores
                        // calibrating divided by origin, so 12 against 10 gives 1.2. Any other
                        // mode keeps the plain interpolated calibrating value.
                        if (mode == fogTimeSeriesGeneratingMode.matchingByAdding)
                        {
                            ns -= cs;
                        }
                        else if (mode == fogTimeSeriesGeneratingMode.matchingByMultiplying)
                        {
                            // A zero origin value, or a NaN or infinite quotient, yields 0 instead
                            // of an invalid ratio.
                            ns = (cs != 0) ? (ns / cs) : 0;
                            if (Double.IsNaN(ns) || Double.IsInfinity(ns))
                            {
                                ns = 0;
                            }
                        }
                    }

                    newSeries.Table.Add(fogTimeCounter, ns);
                    fogTimeCounter += (int)newSeries.TimeStep;
                }
            }
            return newSeries;
        }

        /// <summary>
        /// Creates a time series with Zero data but some ID, timeStep and duration members initialized. 
        /// </summary>
        /// <param name="originSeries">Time series that originated the new time series.</param>
        /// <param name="calibratingSeries">Time series recently recorded to calibrate the model.</param>
        /// <returns>New calibrating time series.</returns>
        private IFOGTimeSeries CreateRatioTimeSeries(IFOGTimeSeries originSeries, IFOGTimeSeries calibratingSeries)
        {
            IFOGTimeSeries newSeries = this.CreateTimeSeries();

            // A series built from link-flow results becomes a Demand type, which
            // FOGEpanetTimeSeries draws as steps; every other origin type gives a General series.
            if (originSeries.Type == (Int16)TypeEpanetTimeSeries.ResultLinkFlow)
            {
                newSeries.Type = (Int16)TypeEpanetTimeSeries.Demand;
            }
            else
            {
                newSeries.Type = (Int16)TypeEpanetTimeSeries.General;
            }

            newSeries.OID = GetNewRandomNumber();
            // The generated ID is used as the description too, and it depends on the Type set just
            // above, so Type must be assigned first.
            newSeries.ID = newSeries.Description = GenerateTimeSeriesID(newSeries.Type);
            newSeries.GUID = CommonUtils.CreateGUID();

            // Each span is the last time minus the first time, or 0 for an empty series. The new
            // duration is the shorter span, so spans of 7200 and 10800 give 7200.
            Double oSeriesDuration = (originSeries.Count > 0) ? originSeries.GetTimeInSeconds(originSeries.Count - 1) - originSeries.GetTimeInSeconds(0) : 0;
            Double cSeriesDuration = (calibratingSeries.Count > 0) ? calibratingSeries.GetTimeInSeconds(calibratingSeries.Count - 1) - calibratingSeries.GetTimeInSeconds(0) : 0;
            newSeries.TimeDuration = Math.Min(oSeriesDuration, cSeriesDuration);
            // The step comes from the origin series, so Generate writes its rows on the origin's
            // step.
            newSeries.TimeStep = originSeries.TimeStep;

            return newSeries;
        }

        /// <summary>
        /// Stores a new time series in the structure.
        /// </summary>
        /// <param name="timeSerie">Time series data to store.</param>
        public override void StoreTimeSerie(IFOGTimeSeries timeSerie)
        {
            // Insert runs inside an edit operation, so storing the series becomes one undoable
            // step labelled with the resource text.
            FogWorkspaceEditingOperation operation = FogWorkspaceEditingOperation.Create(this.m_project.Structure.Workspace);
            try
            {
                operation.StartEditing();

                Insert(timeSerie);

                // Edit operation
                operation.StopEditing(Resources.UNDO_REDO_STORING_GENERATED_TIME_SERIES);
            }
            catch
            {
                // On any exception the edit is aborted and the exception is rethrown, so a failed
                // Insert leaves no edit open.
                operation.AbortEditing();
                throw;
            }
        }

        /// <summary>
        /// Finds the first pair of compatible result and calibration time series in the list.
        /// </summary>
        /// <param name="seriesList">Time series to search.</param>
        /// <returns>The result time series followed by the calibration time series, or null if none match.</returns>
        public override IFOGTimeSeries[] GetSpecialTimeSeries(IList<IFOGTimeSeries> seriesList)
        {
            if (seriesList != null)
            {
                for (int i = 0; i < seriesList.Count; i++)
                {
                    // Collects every compatibility entry in which series i's type appears on
                    // either side.
                    TimeSeriesTypeCompatibility[] compatList = Array.FindAll(m_tsTypeCompatibility, typeCompat => ((Int16)typeCompat.ResultType == seriesList[i].Type) || ((Int16)typeCompat.CompatibleCalibrationType == seriesList[i].Type));

                    for (int j = i + 1; j < seriesList.Count; j++)
                    {
                        // Series j matches when its type differs from i's and appears in one of
                        // those entries. Because i's type fills one side of each entry, j's type
                        // must be the other side, so a match is always one result series and one
                        // calibration series.
                        if (Array.Exists(compatList, typeCompat => (seriesList[i].Type != seriesList[j].Type) && (((Int16)typeCompat.ResultType == seriesList[j].Type) || ((Int16)typeCompat.CompatibleCalibrationType == seriesList[j].Type))))
                        {
                            // The order of the returned pair depends on i's type. A calibration
                            // type at i puts j first, and a result type at i puts i first, so the
                            // result series always leads.
                            switch ((TypeEpanetTimeSeries)seriesList[i].Type)
                            {
                                case TypeEpanetTimeSeries.CalibrationFlow:
                                case TypeEpanetTimeSeries.CalibrationPressure:
                                case TypeEpanetTimeSeries.CalibrationHead:
                                case TypeEpanetTimeSeries.CalibrationDemand:
                                case TypeEpanetTimeSeries.CalibrationQuality:
                                case TypeEpanetTimeSeries.CalibrationVelocity:
                                case TypeEpanetTimeSeries.CalibrationSpeed:
                                    return new IFOGTimeSeries[] { seriesList[j], seriesList[i] };
                                case TypeEpanetTimeSeries.ResultLinkCoefficient:
                                case TypeEpanetTimeSeries.ResultLinkFlow:
                                case TypeEpanetTimeSeries.ResultLinkQuality:
                                case TypeEpanetTimeSeries.ResultLinkVelocity:
                                case TypeEpanetTimeSeries.ResultLinkUnitHeadloss:
                                case TypeEpanetTimeSeries.ResultNodeDemand:
                                case TypeEpanetTimeSeries.ResultNodeTotalHead:
                                case TypeEpanetTimeSeries.ResultNodePressure:
                                case TypeEpanetTimeSeries.ResultNodeQuality:
                                    return new IFOGTimeSeries[] { seriesList[i], seriesList[j] };
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // Reached when the list is null or no pair in it matches.
            return null;
        }

        #endregion Methods
    }
}
