using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Evdania.Extran.Database;
using FOG.Interfaces;
using FOG.Project.ExportImport.Results;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The results of an Extran result database, in the tables the viewer's EXTRAN view reads:
    /// the water level series of the manholes (GANGLINIESCHACHT) and the flow series of the
    /// pipes in l/s (GANGLINIEROHR).
    /// </summary>
    public sealed class He7ExtranResults
    {
        private const string MANHOLE_SERIES = "GANGLINIESCHACHT";
        private const string PIPE_SERIES = "GANGLINIEROHR";

        private He7ExtranResults()
        {
            MaxManholeWaterLevels = new Dictionary<string, double>();
            MaxPipeFlows = new Dictionary<string, double>();
            ManholeWaterLevels = new Dictionary<string, IDictionary<long, float>>();
            PipeFlows = new Dictionary<string, IDictionary<long, float>>();
        }

        /// <summary>
        /// The highest water level of each manhole.
        /// </summary>
        public Dictionary<string, double> MaxManholeWaterLevels { get; private set; }

        /// <summary>
        /// The highest flow of each pipe, in l/s as the database holds it.
        /// </summary>
        public Dictionary<string, double> MaxPipeFlows { get; private set; }

        /// <summary>
        /// The water level series of each manhole, by time in seconds.
        /// </summary>
        public Dictionary<string, IDictionary<long, float>> ManholeWaterLevels { get; private set; }

        /// <summary>
        /// The flow series of each pipe in l/s, by time in seconds.
        /// </summary>
        public Dictionary<string, IDictionary<long, float>> PipeFlows { get; private set; }

        /// <summary>
        /// The reported times of the series.
        /// </summary>
        public ISimulationTimingData TimingData { get; private set; }

        /// <summary>
        /// Reads the database; null when it holds neither series table.
        /// </summary>
        public static He7ExtranResults Read(string fileName)
        {
            var database = new DirectDatabase();
            database.Open(fileName);
            try
            {
                bool manholes = database.TableExists(MANHOLE_SERIES);
                bool pipes = database.TableExists(PIPE_SERIES);
                if (!manholes && !pipes)
                {
                    return null;
                }
                var results = new He7ExtranResults();
                var times = new SortedSet<long>();
                if (manholes)
                {
                    ReadMaxima(database, "SELECT NAME, ZEITPUNKT, WASSERSTAND FROM " + MANHOLE_SERIES, results.MaxManholeWaterLevels, results.ManholeWaterLevels, times);
                }
                if (pipes)
                {
                    ReadMaxima(database, "SELECT NAME, ZEITPUNKT, ABFLUSS FROM " + PIPE_SERIES, results.MaxPipeFlows, results.PipeFlows, times);
                }
                results.TimingData = new FOGListBasedTimingData { TimesAsSeconds = times.ToList() };
                return results;
            }
            finally
            {
                database.Close();
            }
        }

        private static void ReadMaxima(DB database, string sql, Dictionary<string, double> maxima, Dictionary<string, IDictionary<long, float>> series, SortedSet<long> times)
        {
            using (DbDataReader reader = database.ReadSelect(sql))
            {
                while (reader.Read())
                {
                    if (reader.IsDBNull(0) || reader.IsDBNull(2))
                    {
                        continue;
                    }
                    string name = reader.GetString(0).Trim();
                    double value = Convert.ToDouble(reader.GetValue(2));
                    double max;
                    if (!maxima.TryGetValue(name, out max) || value > max)
                    {
                        maxima[name] = value;
                    }
                    if (!reader.IsDBNull(1))
                    {
                        // times as the absolute time series count them: seconds of the date
                        long time = Convert.ToDateTime(reader.GetValue(1)).Ticks / TimeSpan.TicksPerSecond;
                        times.Add(time);
                        IDictionary<long, float> values;
                        if (!series.TryGetValue(name, out values))
                        {
                            series[name] = values = new Dictionary<long, float>();
                        }
                        values[time] = (float)value;
                    }
                }
            }
        }
    }
}
