using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evdania.Business.Framework;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.DataObjects
{
    /// <summary>
    /// A rainfall series: precipitation depths (mm) per interval of a fixed width, keyed by the
    /// start of each interval, with the rain gauge it belongs to and the bounds of the series.
    /// Kept in the model database table REGENREIHE.
    /// </summary>
    [DBModel("REGENREIHE")]
    public class RegenreiheDO : BusinessEntity
    {
        private string m_Station = string.Empty;
        private string m_Regenschreiber = string.Empty;
        private DateTime m_Regenbeginn;
        private DateTime m_Regenende;
        private int m_Intervallbreite;
        private bool m_Modellregen;
        private string m_Kommentar = string.Empty;
        private List<EvdaniaKeyValuePair<DateTime, double?>> m_Niederschlag = new List<EvdaniaKeyValuePair<DateTime, double?>>();

        /// <summary>Name of the measuring station.</summary>
        [DBModel("string")]
        public string Station
        {
            get { return m_Station; }
            set { m_Station = value; NotifyPropertyChanged("Station"); }
        }

        /// <summary>Name of the rain gauge the series is assigned to.</summary>
        [DBModel("string")]
        public string Regenschreiber
        {
            get { return m_Regenschreiber; }
            set { m_Regenschreiber = value; NotifyPropertyChanged("Regenschreiber"); }
        }

        /// <summary>Start of the first interval.</summary>
        [DBModel("DateTime")]
        public DateTime Regenbeginn
        {
            get { return m_Regenbeginn; }
            set { m_Regenbeginn = value; NotifyPropertyChanged("Regenbeginn"); }
        }

        /// <summary>End of the last interval.</summary>
        [DBModel("DateTime")]
        public DateTime Regenende
        {
            get { return m_Regenende; }
            set { m_Regenende = value; NotifyPropertyChanged("Regenende"); }
        }

        /// <summary>Width of one interval in minutes.</summary>
        [Unit("min")]
        [DBModel("int")]
        public int Intervallbreite
        {
            get { return m_Intervallbreite; }
            set { m_Intervallbreite = value; NotifyPropertyChanged("Intervallbreite"); }
        }

        /// <summary>True for a design storm built by the wizard rather than a measured series.</summary>
        [DBModel("bool")]
        public bool Modellregen
        {
            get { return m_Modellregen; }
            set { m_Modellregen = value; NotifyPropertyChanged("Modellregen"); }
        }

        [DBModel("string")]
        public string Kommentar
        {
            get { return m_Kommentar; }
            set { m_Kommentar = value; NotifyPropertyChanged("Kommentar"); }
        }

        /// <summary>Depth in mm per interval start; null marks a gap.</summary>
        public List<EvdaniaKeyValuePair<DateTime, double?>> Niederschlag
        {
            get { return m_Niederschlag; }
            set { m_Niederschlag = value; NotifyPropertyChanged("Niederschlag"); }
        }

        /// <summary>
        /// Niederschlag as the model database keeps it (a BLOB, little-endian): the count, then per
        /// interval its start (ticks, 8 bytes) and depth (double; NaN marks a gap).
        /// </summary>
        [DBModel("blob")]
        public byte[] NiederschlagBLOB
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    List<EvdaniaKeyValuePair<DateTime, double?>> werte = m_Niederschlag ?? new List<EvdaniaKeyValuePair<DateTime, double?>>();
                    writer.Write(werte.Count);
                    foreach (EvdaniaKeyValuePair<DateTime, double?> wert in werte)
                    {
                        writer.Write(wert.Key.Ticks);
                        writer.Write(wert.Value ?? double.NaN);
                    }
                }
                return stream.ToArray();
            }
            set
            {
                // An empty BLOB is an empty series.
                List<EvdaniaKeyValuePair<DateTime, double?>> werte = new List<EvdaniaKeyValuePair<DateTime, double?>>();
                using (BinaryReader reader = new BinaryReader(new MemoryStream(value == null || value.Length == 0 ? new byte[4] : value)))
                {
                    int anzahl = reader.ReadInt32();
                    for (int i = 0; i < anzahl; i++)
                    {
                        DateTime beginn = new DateTime(reader.ReadInt64());
                        double tiefe = reader.ReadDouble();
                        werte.Add(new EvdaniaKeyValuePair<DateTime, double?>(beginn, double.IsNaN(tiefe) ? (double?)null : tiefe));
                    }
                }
                Niederschlag = werte;
            }
        }

        /// <summary>Total depth in mm of all values.</summary>
        public double Summe
        {
            get { return m_Niederschlag == null ? 0 : m_Niederschlag.Sum(n => n.Value ?? 0); }
        }

        /// <summary>
        /// Every property set marks the series as changed, so the model database gets the change.
        /// </summary>
        protected override void InternalPropertyChanged(string property)
        {
            SetModified();
        }

        /// <summary>
        /// Sets Regenbeginn and Regenende from the series: the first key and the last key plus one
        /// interval width. An empty series leaves both unchanged.
        /// </summary>
        public void AktualisiereGrenzen()
        {
            if (m_Niederschlag == null || m_Niederschlag.Count == 0)
            {
                return;
            }
            DateTime first = m_Niederschlag.Min(n => n.Key);
            DateTime last = m_Niederschlag.Max(n => n.Key);
            Regenbeginn = first;
            Regenende = last.AddMinutes(Math.Max(0, m_Intervallbreite));
        }
    }
}
