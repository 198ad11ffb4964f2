using System;

namespace Evdania.Extran.Database
{
    /// <summary>
    /// One row of the table EVDANIA$PROGINFO: which program wrote the database, in which version,
    /// and the counters it keeps there.
    /// </summary>
    public class EvdaniaProgInfo
    {
        public int Id { get; set; }

        public string Programm { get; set; }

        public string Version { get; set; }

        public double Rechenzeit { get; set; }

        public int DBVersion { get; set; }

        public string Projekt { get; set; }

        public int NextId { get; set; }

        public DateTime LastModified { get; set; }

        public int NextRunningId { get; set; }
    }
}
