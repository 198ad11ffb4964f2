using System;
using System.Collections.Generic;
using Evdania.Extran.Database;

namespace PelraRo
{
    /// <summary>
    /// Builds design storms: the depth (mm) of every interval from the start of the period up to
    /// its end, keyed by the start of the interval.
    /// </summary>
    public class RegenUtil
    {
        /// <summary>Durations (min) of the KOSTRA values: 15 min, 60 min, 12 h, 24 h, 48 h, 72 h.</summary>
        private static readonly int[] KostraDauern = { 15, 60, 720, 1440, 2880, 4320 };

        /// <summary>1 l/(s*ha) over one minute gives 0.006 mm.</summary>
        private const double MmProMinuteJeLsha = 0.006;

        /// <summary>
        /// Block, standard and DVWK storms. Block: the value is a constant rain intensity in
        /// l/(s*ha); Std: the value is the depth in mm of each interval; DVWK: the value is the
        /// total depth in mm, spread as DVWK guidance sheet 113 does (20 % in the first 30 % of the
        /// duration, 50 % in the next 20 %, 30 % in the last 50 %). Leer gives no values.
        /// </summary>
        public List<EvdaniaKeyValuePair<DateTime, double?>> Create(DateTime anfang, DateTime ende, double wert, int intervallbreite, RegenVerteilungsArt art)
        {
            int anzahl = AnzahlIntervalle(anfang, ende, intervallbreite);
            var liste = new List<EvdaniaKeyValuePair<DateTime, double?>>(anzahl);
            if (art == RegenVerteilungsArt.Leer)
            {
                return liste;
            }
            double dauer = (double)anzahl * intervallbreite;
            for (int i = 0; i < anzahl; i++)
            {
                double h;
                switch (art)
                {
                    case RegenVerteilungsArt.Block:
                        h = wert * intervallbreite * MmProMinuteJeLsha;
                        break;
                    case RegenVerteilungsArt.DVWK:
                        h = wert * (DvwkAnteil((i + 1) * intervallbreite / dauer) - DvwkAnteil(i * intervallbreite / dauer));
                        break;
                    default:
                        h = wert;
                        break;
                }
                liste.Add(new EvdaniaKeyValuePair<DateTime, double?>(anfang.AddMinutes(i * intervallbreite), Math.Round(h, 4)));
            }
            return liste;
        }

        /// <summary>
        /// Euler storms of type I (peak in the first interval) and type II (peak at one third of the
        /// duration) from the depth-duration curve of the return period <paramref name="jaehrlichkeit"/>
        /// (years). The curve comes from the KOSTRA values (<paramref name="kostraWerte"/>: depths for
        /// 15 min ... 72 h, first at T = 1 a, then at T = 100 a) or from Reinhold's time factor with
        /// the rain rate r15,1 (<paramref name="regenspende"/>, l/(s*ha)).
        /// </summary>
        public List<EvdaniaKeyValuePair<DateTime, double?>> CreateEuler(DateTime anfang, DateTime ende, EulerTyp eulerTyp, MengeVerfahren menge,
            DatenTyp datenTyp, int dauer, double jaehrlichkeit, double regenspende, int anzahlIntervalle, double[] kostraWerte, int intervallbreite)
        {
            int n = anzahlIntervalle > 0 ? anzahlIntervalle : AnzahlIntervalle(anfang, ende, intervallbreite);
            // Depth increments of the depth-duration curve: the largest first.
            var stufen = new double[n];
            double vorher = 0;
            for (int i = 0; i < n; i++)
            {
                double d = (i + 1) * (double)intervallbreite;
                double h = menge == MengeVerfahren.Reinhold
                    ? HoeheReinhold(d, jaehrlichkeit, regenspende)
                    : HoeheKostra(d, jaehrlichkeit, kostraWerte);
                stufen[i] = Math.Max(0, h - vorher);
                vorher = Math.Max(vorher, h);
            }

            var werte = new double[n];
            if (eulerTyp == EulerTyp.Euler1 || n == 0)
            {
                Array.Copy(stufen, werte, n);
            }
            else
            {
                // The peak sits in the interval ending at (or holding) one third of the duration
                // (DWA-A 531); the increments ranked after it rise towards the peak before it and
                // fall after it.
                int spitze = Math.Min(n - 1, (int)Math.Ceiling(n / 3.0) - 1);
                werte[spitze] = stufen[0];
                int rang = 1;
                for (int j = 1; j <= spitze; j++)
                {
                    werte[spitze - j] = stufen[rang++];
                }
                for (int k = spitze + 1; k < n; k++)
                {
                    werte[k] = stufen[rang++];
                }
            }

            var liste = new List<EvdaniaKeyValuePair<DateTime, double?>>(n);
            for (int i = 0; i < n; i++)
            {
                liste.Add(new EvdaniaKeyValuePair<DateTime, double?>(anfang.AddMinutes(i * intervallbreite), Math.Round(werte[i], 4)));
            }
            return liste;
        }

        private static int AnzahlIntervalle(DateTime anfang, DateTime ende, int intervallbreite)
        {
            if (intervallbreite <= 0 || ende <= anfang)
            {
                return 0;
            }
            return (int)((ende - anfang).TotalMinutes / intervallbreite);
        }

        /// <summary>Share of the total depth fallen by the given fraction of the duration (DVWK profile).</summary>
        private static double DvwkAnteil(double anteilDauer)
        {
            if (anteilDauer <= 0) return 0;
            if (anteilDauer >= 1) return 1;
            if (anteilDauer <= 0.3) return 0.2 * anteilDauer / 0.3;
            if (anteilDauer <= 0.5) return 0.2 + 0.5 * (anteilDauer - 0.3) / 0.2;
            return 0.7 + 0.3 * (anteilDauer - 0.5) / 0.5;
        }

        /// <summary>
        /// Depth (mm) for the duration d (min) from Reinhold's time factor
        /// phi = 38 / (D + 9) * (T^0.25 - 0.369), r = r15,1 * phi, h = r * D * 0.006.
        /// </summary>
        public static double HoeheReinhold(double d, double jaehrlichkeit, double r15)
        {
            double phi = 38.0 / (d + 9.0) * (Math.Pow(jaehrlichkeit, 0.25) - 0.369);
            return r15 * phi * d * MmProMinuteJeLsha;
        }

        /// <summary>
        /// Depth (mm) for the duration d (min) and the return period from the KOSTRA values:
        /// h = h1 + (h100 - h1) * ln T / ln 100 at each given duration, linear in ln D between them,
        /// proportional to D below 15 min. Durations without a value (0) end the curve; beyond the
        /// last value the last segment is continued.
        /// </summary>
        public static double HoeheKostra(double d, double jaehrlichkeit, double[] kostraWerte)
        {
            var dauern = new List<double>();
            var hoehen = new List<double>();
            double faktor = jaehrlichkeit > 0 ? Math.Log(jaehrlichkeit) / Math.Log(100) : 0;
            for (int i = 0; i < KostraDauern.Length; i++)
            {
                double h1 = i < kostraWerte.Length ? kostraWerte[i] : 0;
                double h100 = i + KostraDauern.Length < kostraWerte.Length ? kostraWerte[i + KostraDauern.Length] : 0;
                if (h1 <= 0 && h100 <= 0)
                {
                    break;
                }
                dauern.Add(KostraDauern[i]);
                hoehen.Add(h1 + (h100 - h1) * faktor);
            }
            if (dauern.Count == 0)
            {
                return 0;
            }
            if (d <= dauern[0] || dauern.Count == 1)
            {
                return d <= dauern[0] ? hoehen[0] * d / dauern[0] : hoehen[0];
            }
            int k = 1;
            while (k < dauern.Count - 1 && d > dauern[k])
            {
                k++;
            }
            double t = (Math.Log(d) - Math.Log(dauern[k - 1])) / (Math.Log(dauern[k]) - Math.Log(dauern[k - 1]));
            return hoehen[k - 1] + (hoehen[k] - hoehen[k - 1]) * t;
        }
    }
}
