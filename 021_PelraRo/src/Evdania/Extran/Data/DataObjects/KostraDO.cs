using Evdania.Business.Framework;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.DataObjects
{
    /// <summary>
    /// One grid cell of the KOSTRA rainfall atlas: precipitation depths (mm) for the durations
    /// 15 min, 60 min, 12 h, 24 h, 48 h and 72 h at the return periods 1 year (T1) and 100 years (T100).
    /// </summary>
    public class KostraDO : BusinessEntity
    {
        private int m_Zeile;
        private int m_Spalte;
        private string m_Jahresabschnitt = string.Empty;
        private string m_Kommentar = string.Empty;

        public int Zeile
        {
            get { return m_Zeile; }
            set { m_Zeile = value; NotifyPropertyChanged("Zeile"); }
        }

        public int Spalte
        {
            get { return m_Spalte; }
            set { m_Spalte = value; NotifyPropertyChanged("Spalte"); }
        }

        /// <summary>Part of the year the values hold for (e.g. the whole year, summer, winter).</summary>
        public string Jahresabschnitt
        {
            get { return m_Jahresabschnitt; }
            set { m_Jahresabschnitt = value; NotifyPropertyChanged("Jahresabschnitt"); }
        }

        public string Kommentar
        {
            get { return m_Kommentar; }
            set { m_Kommentar = value; NotifyPropertyChanged("Kommentar"); }
        }

        [Unit("mm")] public double T1D15min { get; set; }
        [Unit("mm")] public double T1D60min { get; set; }
        [Unit("mm")] public double T1D12std { get; set; }
        [Unit("mm")] public double T1D24std { get; set; }
        [Unit("mm")] public double T1D48std { get; set; }
        [Unit("mm")] public double T1D72std { get; set; }
        [Unit("mm")] public double T100D15min { get; set; }
        [Unit("mm")] public double T100D60min { get; set; }
        [Unit("mm")] public double T100D12std { get; set; }
        [Unit("mm")] public double T100D24std { get; set; }
        [Unit("mm")] public double T100D48std { get; set; }
        [Unit("mm")] public double T100D72std { get; set; }
    }
}
