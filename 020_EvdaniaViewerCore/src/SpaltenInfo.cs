using System;
using System.Collections.Generic;
using Evdania.Viewer.Core.Report;

namespace Evdania.Viewer.Core
{
    /// <summary>
    /// What a report or comparison table needs to know about one column: name, caption, unit,
    /// format, width, value list, aggregate and the comparison tolerance. Equal by name.
    /// </summary>
    public class SpaltenInfo : IEquatable<SpaltenInfo>
    {
        public string Name;
        public string DisplayName;
        public string Unit;
        public string Numberformat;
        public string breite;
        public bool IsEnumSpalte;
        public string enumTyp;
        public Dictionary<int, string> enumInSpalte;
        public TypAggregat aggregat;
        public double aggregatwert;
        public int anzahl;
        public bool isDouble;
        public bool isInteger;
        public double faktor = 1.0;
        public double toleranzVergleich;

        public bool Equals(SpaltenInfo other)
        {
            return other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj) => Equals(obj as SpaltenInfo);

        public override int GetHashCode() => (Name ?? string.Empty).ToUpperInvariant().GetHashCode();
    }
}
