using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Evdania.Business.Framework;
using Evdania.Extran.Data.DataObjects;
using Evdania.Extran.Database;

namespace Evdania.Extran.Data.ExtranIO
{
    /// <summary>
    /// Reads rainfall files into a rainfall series. The values are merged into the series: a time
    /// already present gets the new value, other times are inserted in order. Each method returns
    /// the problems found, one per line; an empty text means every file was read without one.
    /// </summary>
    public class ExtranImport
    {
        private static readonly string[] Datumsformate =
        {
            "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy H:mm", "yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss"
        };

        private readonly EvdaniaSystem m_System;

        public ExtranImport(EvdaniaSystem system)
        {
            m_System = system;
        }

        /// <summary>
        /// Plain rain files: one value per line as "date time;value" (separator ';', tab or blank,
        /// date as dd.MM.yyyy HH:mm or yyyy-MM-dd HH:mm, decimal point or comma, an empty value is a
        /// gap). Lines starting with '#' are header lines "# Key: value"; the keys Station and
        /// Regenschreiber are taken over when <paramref name="updateRegenschreiber"/> is set, the key
        /// Intervallbreite (min) when the series has no width yet. Without it the width is the
        /// distance of the first two times.
        /// </summary>
        public string Regendateien(string[] fileNames, RegenreiheDO regen, bool updateRegenschreiber)
        {
            var meldungen = new StringBuilder();
            foreach (string fileName in fileNames ?? new string[0])
            {
                var werte = new List<EvdaniaKeyValuePair<DateTime, double?>>();
                var kopf = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                int zeilenNr = 0;
                foreach (string roh in File.ReadAllLines(fileName, Encoding.Default))
                {
                    zeilenNr++;
                    string zeile = roh.Trim();
                    if (zeile.Length == 0)
                    {
                        continue;
                    }
                    if (zeile.StartsWith("#"))
                    {
                        int doppelpunkt = zeile.IndexOf(':');
                        if (doppelpunkt > 1)
                        {
                            kopf[zeile.Substring(1, doppelpunkt - 1).Trim()] = zeile.Substring(doppelpunkt + 1).Trim();
                        }
                        continue;
                    }
                    string zeitText, wertText;
                    int trenner = zeile.IndexOfAny(new[] { ';', '\t' });
                    if (trenner >= 0)
                    {
                        zeitText = zeile.Substring(0, trenner).Trim();
                        wertText = zeile.Substring(trenner + 1).Trim();
                    }
                    else
                    {
                        int leer = zeile.LastIndexOf(' ');
                        zeitText = leer > 0 ? zeile.Substring(0, leer).Trim() : zeile;
                        wertText = leer > 0 ? zeile.Substring(leer + 1).Trim() : string.Empty;
                    }
                    DateTime zeit;
                    if (!DateTime.TryParseExact(zeitText, Datumsformate, CultureInfo.InvariantCulture, DateTimeStyles.None, out zeit))
                    {
                        meldungen.AppendLine(string.Format("{0}, Zeile {1}: Zeitpunkt '{2}' nicht lesbar", Path.GetFileName(fileName), zeilenNr, zeitText));
                        continue;
                    }
                    double? wert = null;
                    if (wertText.Length > 0)
                    {
                        double d;
                        if (!double.TryParse(wertText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        {
                            meldungen.AppendLine(string.Format("{0}, Zeile {1}: Wert '{2}' nicht lesbar", Path.GetFileName(fileName), zeilenNr, wertText));
                            continue;
                        }
                        wert = d;
                    }
                    werte.Add(new EvdaniaKeyValuePair<DateTime, double?>(zeit, wert));
                }

                if (updateRegenschreiber)
                {
                    string text;
                    if (kopf.TryGetValue("Regenschreiber", out text)) regen.Regenschreiber = text;
                    if (kopf.TryGetValue("Station", out text)) regen.Station = text;
                }
                if (regen.Intervallbreite <= 0)
                {
                    string text;
                    int breite;
                    if (kopf.TryGetValue("Intervallbreite", out text) && int.TryParse(text, out breite) && breite > 0)
                    {
                        regen.Intervallbreite = breite;
                    }
                    else if (werte.Count > 1)
                    {
                        regen.Intervallbreite = (int)Math.Round((werte[1].Key - werte[0].Key).TotalMinutes);
                    }
                }
                Einfuegen(regen, werte, Path.GetFileName(fileName), meldungen);
            }
            regen.AktualisiereGrenzen();
            return meldungen.ToString();
        }

        /// <summary>
        /// UVF files: '$' lines are comments, "*Z" opens the header of three lines (variable name,
        /// unit, first and last year of the century the two-digit years count from; station name
        /// and coordinates; first and last time as yyMMddHHmm), then one value per line as
        /// "yyMMddHHmm value". Negative values (such as -777) are gaps. The interval width is set
        /// from the first two times when the series has none.
        /// </summary>
        public string RegendateienUVF(RegenreiheDO regen, string[] fileNames)
        {
            var meldungen = new StringBuilder();
            foreach (string fileName in fileNames ?? new string[0])
            {
                var werte = new List<EvdaniaKeyValuePair<DateTime, double?>>();
                int jahrhundert = 1900;
                int kopfzeile = -1;
                int zeilenNr = 0;
                DateTime letzte = DateTime.MinValue;
                foreach (string roh in File.ReadAllLines(fileName, Encoding.Default))
                {
                    zeilenNr++;
                    string zeile = roh.TrimEnd();
                    if (zeile.Length == 0 || zeile.StartsWith("$"))
                    {
                        continue;
                    }
                    if (zeile.StartsWith("*Z"))
                    {
                        kopfzeile = 0;
                        continue;
                    }
                    if (kopfzeile >= 0 && kopfzeile < 3)
                    {
                        if (kopfzeile == 0)
                        {
                            string[] teile = zeile.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            int j;
                            if (teile.Length >= 3 && int.TryParse(teile[2], out j))
                            {
                                jahrhundert = j - j % 100;
                            }
                        }
                        else if (kopfzeile == 1 && string.IsNullOrEmpty(regen.Station))
                        {
                            string[] teile = zeile.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (teile.Length > 0) regen.Station = teile[0];
                        }
                        kopfzeile++;
                        continue;
                    }
                    string[] feld = zeile.Split(new[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
                    DateTime zeit;
                    if (feld.Length < 2 || feld[0].Length != 10 ||
                        !DateTime.TryParseExact(feld[0].Substring(2), "MMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out zeit))
                    {
                        meldungen.AppendLine(string.Format("{0}, Zeile {1}: nicht lesbar", Path.GetFileName(fileName), zeilenNr));
                        continue;
                    }
                    int jahr = jahrhundert + int.Parse(feld[0].Substring(0, 2));
                    zeit = new DateTime(jahr, zeit.Month, zeit.Day, zeit.Hour, zeit.Minute, 0);
                    // Two-digit years roll over into the next century.
                    while (zeit < letzte)
                    {
                        zeit = zeit.AddYears(100);
                        jahrhundert += 100;
                    }
                    letzte = zeit;
                    double d;
                    if (!double.TryParse(feld[1].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                    {
                        meldungen.AppendLine(string.Format("{0}, Zeile {1}: Wert '{2}' nicht lesbar", Path.GetFileName(fileName), zeilenNr, feld[1]));
                        continue;
                    }
                    werte.Add(new EvdaniaKeyValuePair<DateTime, double?>(zeit, d < 0 ? (double?)null : d));
                }
                if (regen.Intervallbreite <= 0 && werte.Count > 1)
                {
                    regen.Intervallbreite = (int)Math.Round((werte[1].Key - werte[0].Key).TotalMinutes);
                }
                Einfuegen(regen, werte, Path.GetFileName(fileName), meldungen);
            }
            regen.AktualisiereGrenzen();
            return meldungen.ToString();
        }

        /// <summary>Merges the values into the series; times off the interval grid are reported and skipped.</summary>
        private static void Einfuegen(RegenreiheDO regen, List<EvdaniaKeyValuePair<DateTime, double?>> werte, string datei, StringBuilder meldungen)
        {
            if (regen.Niederschlag == null)
            {
                regen.Niederschlag = new List<EvdaniaKeyValuePair<DateTime, double?>>();
            }
            List<EvdaniaKeyValuePair<DateTime, double?>> liste = regen.Niederschlag;
            foreach (EvdaniaKeyValuePair<DateTime, double?> wert in werte)
            {
                if (!PelraRo.Helper.CheckRegenbegin(wert.Key, regen.Intervallbreite))
                {
                    meldungen.AppendLine(string.Format("{0}: {1} passt nicht zur Intervallbreite {2} min", datei, wert.Key, regen.Intervallbreite));
                    continue;
                }
                EvdaniaKeyValuePair<DateTime, double?> vorhanden = liste.Find(n => n.Key == wert.Key);
                if (vorhanden != null)
                {
                    vorhanden.Value = wert.Value;
                    continue;
                }
                int index = liste.FindIndex(n => n.Key > wert.Key);
                if (index < 0)
                {
                    liste.Add(wert);
                }
                else
                {
                    liste.Insert(index, wert);
                }
            }
        }
    }
}
