/*
 * Adds longitudinal-profile result series to a simulation result set and fills them from the
 * pipe-results table for the given pipes. Every series is created before the table is read. A
 * single search cursor, filtered to the pipe IDs, then adds each row's values, rounded to
 * DoubleStaticResultPrecision, to the series under the row's pipe ID. Some values go both into a
 * from/to paired series and into separate upstream and downstream series. Structure must be set
 * first, because the pipe-results element is looked up through it.
 */
using System;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.GraphControls;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.DorneTia.Results
{
    /// <summary>
    /// Provides calculation independent functionality for getting
    /// long-time statistic data of calculations
    /// </summary>
    public abstract class HeCoreLongitudinalProfileResultsProvider
    {
        /// <summary>
        /// Default number of decimal places applied to every value read.
        /// </summary>
        private const int STATIC_PRECISION = 2;

        /// <summary>
        /// Initializes new instance of the results provider
        /// </summary>
        protected HeCoreLongitudinalProfileResultsProvider()
        {
            // Set here so callers can change the precision before loading results.
            DoubleStaticResultPrecision = STATIC_PRECISION;
        }

        /// <summary>
        /// Gets/sets instance of FogStructure with results model set
        /// </summary>
        public IFogStructure Structure { get; set; }

        /// <summary>
        /// Gets number of symbols after comma,
        /// to which round the result
        /// </summary>
        public int DoubleStaticResultPrecision { get; set; }

        /// <summary>
        /// Copies pipe results to the result dataset
        /// </summary>
        public void LoadPermanentResultsToLPDataSet(ISimulationResultElementSet result, string[] manholeIDs, string[] pipeIDs)
        {
            // Return if there is no pipes
            if (pipeIDs == null || pipeIDs.Length == 0)
            {
                // With no pipes the method returns before any series is added, so the result set
                // stays unchanged.
                return;
            }

            IFogElement pipeResult =
                Structure[StructureConstants.PipeResults.ELEMENT_NAME];

            // WaterLevels
            IFOGPipeCurveResultElement maxWaterLevels =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.MaxWaterLevel,
                    LongitudinalProfileConstants.HE.MaxWaterLevel,
                    Resources.UNIT_M);

            // Each series label is passed as both its first and second argument, and the unit is
            // attached as given; the values are copied as stored in the table.
            IFOGPipeCurveResultElement drayWaterLevels =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.DryWaterLevel,
                    LongitudinalProfileConstants.HE.DryWaterLevel,
                    Resources.UNIT_M);

            // Flow
            IFOGPipeCurveResultElement maxFlow =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.MaxFlow,
                    LongitudinalProfileConstants.HE.MaxFlow,
                    Resources.UNIT_CBM_S);

            //Velocity 
            IFOGPipeCurveResultElement maxVelocity =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.MaxVelocity,
                    LongitudinalProfileConstants.HE.MaxVelocity,
                    Resources.UNIT_M_S);

            // Trockenwetter
            IFOGPipeCurveResultElement drayWeatherFlow =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.DryWeatherFlow,
                    LongitudinalProfileConstants.HE.DryWeatherFlow,
                    Resources.UNIT_L_S);

            IFOGPipeCurveResultElement drayWeatherVelocity =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.DryWeatherVelocity,
                    LongitudinalProfileConstants.HE.DryWeatherVelocity,
                    Resources.UNIT_M_S);

            // Wasserspiegel - Einzelschacht <1>
            IFOGPipeCurveResultElement hupDry =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HupDry,
                    LongitudinalProfileConstants.HE.HupDry,
                    Resources.UNIT_M_NN);

            // Wasserspiegel - Einzelschacht <2>
            IFOGPipeCurveResultElement hdownDry =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HdownDry,
                    LongitudinalProfileConstants.HE.HdownDry,
                    Resources.UNIT_M_NN);

            // Wasserspiegel - Einzelschacht - maximale Schachtfüllung <1>
            IFOGPipeCurveResultElement hupMax =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HupMax,
                    LongitudinalProfileConstants.HE.HupMax,
                    Resources.UNIT_M_NN);

            // Wasserspiegel - Einzelschacht - maximale Schachtfüllung <2>
            IFOGPipeCurveResultElement hdownMax =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HdownMax,
                    LongitudinalProfileConstants.HE.HdownMax,
                    Resources.UNIT_M_NN);

            // Upstream and downstream values go into separate single-value series rather than one
            // paired series.
            IFOGPipeCurveResultElement hupMaxAboveBottom =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HupMaxAboveBottom,
                    LongitudinalProfileConstants.HE.HupMaxAboveBottom,
                    Resources.UNIT_M);

            IFOGPipeCurveResultElement hdownMaxAboveBottom =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HdownMaxAboveBottom,
                    LongitudinalProfileConstants.HE.HdownMaxAboveBottom,
                    Resources.UNIT_M);

            IFOGPipeCurveResultElement hupMaxBelowSurface =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HupMaxBelowSurface,
                    LongitudinalProfileConstants.HE.HupMaxBelowSurface,
                    Resources.UNIT_M);

            IFOGPipeCurveResultElement hdownMaxBelowSurface =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.HdownMaxBelowSurface,
                    LongitudinalProfileConstants.HE.HdownMaxBelowSurface,
                    Resources.UNIT_M);

            IFOGPipeCurveResultElement qDesign =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.QDesign,
                    LongitudinalProfileConstants.HE.QDesign,
                    Resources.UNIT_CBM_S);

            IFOGPipeCurveResultElement vDesign =
                result.AddNewPipeCurveResultElement(
                    LongitudinalProfileConstants.HE.VDesign,
                    LongitudinalProfileConstants.HE.VDesign,
                    Resources.UNIT_M_S);

            // Limits the cursor to rows whose pipe ID is in pipeIDs, so only the requested pipes
            // are read.
            IQueryFilter filter =
                GdbUtils.CreateQueryFilter(
                    string.Empty,
                    FogQueryConstructor.IdFieldInList(
                        pipeResult,
                        StructureConstants.PipeResults.PIPE_ID,
                        pipeIDs));
            using (FOGCursor cursor =
                FOGCursor.MakeSearchCursor(pipeResult.ESRITable, filter, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // This ID is the key under which each series stores this row's values.
                    string pipeId = pipeResult.GetRowValue<string>(row, StructureConstants.PipeResults.PIPE_ID);

                    // The eight from/to levels are read once and each is reused in two series,
                    // which keeps the paired and single-end series identical.
                    double fromMaxWaterLevel =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL);
                    double toMaxWaterLevel =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL);

                    double fromDryWeatherWaterLevel =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.DRY_WEATHER_FROM_MANHOLE_WATER_LEVEL);
                    double toDryWeatherWaterLevel =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.DRY_WEATHER_TO_MANHOLE_WATER_LEVEL);

                    double fromMaxWaterLevelAboveBottom =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM);
                    double toMaxWaterLevelAboveBottom =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL_ABOVE_BOTTOM);

                    double fromMaxWaterLevelBelowSurface =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.FROM_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE);
                    double toMaxWaterLevelBelowSurface =
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.TO_MANHOLE_MAX_WATER_LEVEL_BELOW_SURFACE);

                    // Paired series get the upstream value first and the downstream value second.
                    maxWaterLevels.AddResultValue(
                        pipeId,
                        fromMaxWaterLevel,
                        toMaxWaterLevel);

                    drayWaterLevels.AddResultValue(
                        pipeId,
                        fromDryWeatherWaterLevel,
                        toDryWeatherWaterLevel);

                    maxFlow.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.MAX_FLOW));

                    maxVelocity.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.MAX_VELOCITY));

                    drayWeatherFlow.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.DRY_WEATHER_FLOW));

                    drayWeatherVelocity.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.DRY_WEATHER_VELOCITY));

                    // These single-end series repeat the dry-weather from/to values already added
                    // to drayWaterLevels.
                    hupDry.AddResultValue(pipeId, fromDryWeatherWaterLevel);
                    hdownDry.AddResultValue(pipeId, toDryWeatherWaterLevel);

                    hupMax.AddResultValue(pipeId, fromMaxWaterLevel);
                    hdownMax.AddResultValue(pipeId, toMaxWaterLevel);

                    hupMaxAboveBottom.AddResultValue(pipeId, fromMaxWaterLevelAboveBottom);
                    hdownMaxAboveBottom.AddResultValue(pipeId, toMaxWaterLevelAboveBottom);

                    hupMaxBelowSurface.AddResultValue(pipeId, fromMaxWaterLevelBelowSurface);
                    hdownMaxBelowSurface.AddResultValue(pipeId, toMaxWaterLevelBelowSurface);

                    // The design flow and velocity are read from the filling-rate result fields.
                    qDesign.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.FLOW_RATE_AT_FILLING_RATE));
                    vDesign.AddResultValue(
                        pipeId,
                        GetRoundedStaticResult(
                            pipeResult,
                            row,
                            HeStructureConstants.PipeResults.VELOCITY_AT_MAX_FILLING_RATE));
                }
            }
        }

        /// <summary>
        /// A null field value becomes 0 before rounding, so a missing result cannot be told apart
        /// from a real zero. Math.Round rounds midpoints to even by default; with precision 2,
        /// 0.125 becomes 0.12 and 1.2367 becomes 1.24.
        /// </summary>
        private double GetRoundedStaticResult(
            IFogElement element, 
            IRowBuffer row, 
            string internalFieldName)
        {
            return
                Math.Round(
                    element.GetNullableRowValue<double>(row, internalFieldName) ?? 0,
                    DoubleStaticResultPrecision);
        }
    }
}
