/*
 * Turns an Epanet time series' row table into a set of 2D points for charting. It also attaches
 * the series' ID, description, line settings and a unit label taken from its type object. Demand
 * and ReservoirHead series are drawn as steps, so each value holds flat until the next row's time,
 * and the last value holds for one further time step. Other types give one point per row. The
 * getter builds a new set on each read, and that set stays empty when the type is not a defined
 * TypeEpanetTimeSeries value or no point was produced.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Class that represents an epanet time serie.
    /// </summary>
    [Export(typeof(IFOGEpanetTimeSeries)), PartCreationPolicy(CreationPolicy.NonShared)]
    internal sealed class FOGEpanetTimeSeries : FOGBaseIntervalTimeSeries, IFOGEpanetTimeSeries
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [ImportingConstructor]
        public FOGEpanetTimeSeries(IMeasurementUnitsSettings measurementUnits)
            : base(new FOGEpanetTimeSeriesType(measurementUnits))
        {
            // By default, do nothing.
        }

        /// <summary>
        /// Gets the simple data <see cref="IFOGSetOfTabData2D"/>
        /// </summary>
        public override IFOGSetOfTabData2D SetOfTabData2D
        {
            get
            {
                FOGSetOfTabData2D setOfSeries = new FOGSetOfTabData2D();

                // Types outside TypeEpanetTimeSeries produce no series at all, only the empty set.
                if (Enum.IsDefined(typeof(TypeEpanetTimeSeries), Type))
                {
                    FOGTabData2D series = new FOGTabData2D();

                    TypeEpanetTimeSeries timeSeriesType = (TypeEpanetTimeSeries)Type;

                    // Step-shape example: times 0, 3600 and 7200 with values 1, 2 and 3 and a
                    // TimeStep of 3600 give (0,1), (3600,1), (3600,2), (7200,2), (7200,3) and
                    // (10800,3). The RowCount check keeps GetDataValue(0) from running on an empty
                    // table.
                    if ((timeSeriesType == TypeEpanetTimeSeries.Demand || timeSeriesType == TypeEpanetTimeSeries.ReservoirHead) && Table.RowCount > 0)
                    {
                        series.Add(new[] { GetTimeInSeconds(0), GetDataValue(0) });

                        for (int i = 0; i < Table.RowCount - 1; i++)
                        {
                            series.Add(new[] { GetTimeInSeconds(i + 1), GetDataValue(i) });
                            series.Add(new[] { GetTimeInSeconds(i + 1), GetDataValue(i + 1) });
                        }

                        series.Add(new[] { GetTimeInSeconds(Table.RowCount - 1) + TimeStep, GetDataValue(Table.RowCount - 1) });
                    }
                    else
                    {
                        for (int i = 0; i < Table.RowCount; i++)
                        {
                            series.Add(new[] { GetTimeInSeconds(i), GetDataValue(i) });
                        }
                    }

                    series.IsVisible = true;
                    series.NameSettings = ID;
                    // Index 1 of Units4Type holds the label of the value column.
                    series.Unit = TypeObject.Units4Type[1];
                    series.Caption = Description;
                    if (LineSetting != null)
                    {
                        series.LineSetting = LineSetting;
                    }

                    // An empty table produces a series with no points, and that series is not
                    // added to the set.
                    if (series.Count > 0)
                    {
                        setOfSeries.Add(series);
                    }
                }
                return setOfSeries;
            }
        }
    }
}
