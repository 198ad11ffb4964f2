/*
 * Picks a symbol for a numeric value from a set of ranges, each with a symbol and a label, and
 * builds a legend from them. Ranges sit in a sorted list keyed by their lower bound and are filled
 * either by AddInterval or by copying the breaks of an ArcGIS class breaks renderer. GetSymbol
 * checks the first and last range directly, then binary-searches the inner ones, and falls back to
 * DefaultSymbol when nothing matches.
 */
namespace FOG.Project.Customization {
    using System;
    using System.Collections.Generic;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using FOG.Interfaces;

    public class ValueBasedClassBreaksRenderer : BaseValueOrientedRenderer, IValueClassBreaksRenderer {
        #region Fields
        /// <summary>
        /// Keyed by FromValue, so ranges stay in ascending order of their lower bound and index
        /// positions follow that order.
        /// </summary>
        private SortedList<double, ValueInterval> m_intervals = new SortedList<double, ValueInterval>();
        #endregion

        #region Constructors
        public ValueBasedClassBreaksRenderer() { }

        public ValueBasedClassBreaksRenderer(IClassBreaksRenderer esriRenderer) {
            this.m_intervals = new SortedList<double, ValueInterval>();
            for (var i = 0; i < esriRenderer.BreakCount; i++) {
                // The first range starts at MinimumBreak and each later one at the previous break.
                // For example, minimum 0 with breaks 10 and 20 gives ranges 0–10 and 10–20, each
                // with the symbol and label of the same index.
                var from = (i == 0) ? esriRenderer.MinimumBreak : esriRenderer.get_Break(i - 1);
                var to = esriRenderer.get_Break(i);
                ISymbol symbol = esriRenderer.Symbol[i];
                var label = esriRenderer.Label[i];
                this.AddInterval(from, to, symbol, label);
            }
        }
        #endregion

        #region Overrides of BaseValueOrientedRenderer
        public override ISymbol GetSymbol(object value, object additionalInfo) {
            ISymbol symbol = null;
            if (this.m_intervals.Count > 0) {
                // The value must be convertible to double; a value that is not throws here.
                var d = Convert.ToDouble(value);

                var imin = 0;
                var imax = this.m_intervals.Count - 1;

                var curInterval = this.m_intervals.Values[0];
                // The first range includes both of its ends, so a value equal to a shared break,
                // such as 10 between 0–10 and 10–20, goes to the lower range.
                if (curInterval.FromValue <= d && curInterval.ToValue >= d) {
                    symbol = curInterval.Symbol;
                }
                // The last range also includes both ends; with a single range this check is
                // skipped because the first check already covered it.
                if (symbol == null && this.m_intervals.Count > 1) {
                    curInterval = this.m_intervals.Values[this.m_intervals.Count - 1];
                    if (curInterval.FromValue <= d && curInterval.ToValue >= d) {
                        symbol = curInterval.Symbol;
                    }
                }

                // Inner ranges include only their upper end. With 0–10, 10–20, 20–30 and value 15,
                // neither end range matches; imin 0 and imax 2 give imid 1, and 10 < 15 <= 20
                // selects the middle symbol. The search stops once imin and imax are adjacent, so
                // with two ranges it never runs.
                while (symbol == null && imax - imin > 1) {
                    // imin < imax
                    var imid = (imin + imax) / 2;
                    var interval = this.m_intervals.Values[imid];
                    if ((interval.FromValue < d && interval.ToValue >= d) || (imid == 0 && interval.FromValue == d)) {
                        symbol = interval.Symbol;
                    } else if (interval.FromValue >= d) {
                        // the interval must be set on the left side of imid interval. Do BSearch
                        imax = imid;
                    } else {
                        // the interval must be set on the right side of imid interval. Do BSearch
                        imin = imid;
                    }
                }
            }
            // Values outside every range get DefaultSymbol, and so does every value when no ranges
            // exist; DefaultSymbol may itself be null.
            if (symbol == null) {
                symbol = this.DefaultSymbol;
            }
            return symbol;
        }

        /// <summary>
        /// Adds one legend class per range in ascending lower-bound order, using the label as both
        /// label and description.
        /// </summary>
        public override ILegendGroup MakeLegendGroup() {
            ILegendGroup legendGroup = new LegendGroupClass();
            for (var i = 0; i < this.m_intervals.Values.Count; i++) {
                var interval = this.m_intervals.Values[i];
                var legendClass = new LegendClassClass();
                legendClass.Description = interval.Label;
                legendClass.Label = interval.Label;
                legendClass.Symbol = interval.Symbol;
                legendGroup.AddClass(legendClass);
            }

            return legendGroup;
        }
        #endregion

        #region Implementation of IValueClassBreaksRenderer

        public int IntervalCount => this.m_intervals.Count;


        /// <summary>
        /// A range whose lower bound equals an existing one replaces that range instead of being
        /// added beside it.
        /// </summary>
        public void AddInterval(double from, double to, ISymbol symbol, string label) {
            ValueInterval interval = new ValueInterval(from, to, symbol, label);
            this.m_intervals[interval.FromValue] = interval;
        }

        /// <summary>
        /// The index counts ranges in ascending order of lower bound; an index outside the count
        /// throws.
        /// </summary>
        public void GetInterval(int index, out double from, out double to, out ISymbol symbol, out string label) {
            var interval = this.m_intervals.Values[index];
            from = interval.FromValue;
            to = interval.ToValue;
            symbol = interval.Symbol;
            label = interval.Label;
        }
        #endregion

        /// <summary>
        /// One range with its symbol and label; CompareTo orders ranges by lower bound and puts
        /// null first.
        /// </summary>
        class ValueInterval : IComparable<ValueInterval> {
            #region Constructors
            public ValueInterval(double from, double to, ISymbol symbol, string label) {
                this.FromValue = from;
                this.ToValue = to;
                this.Symbol = symbol;
                this.Label = label;
            }
            #endregion

            #region Properties
            public double FromValue { get; set; }

            public double ToValue { get; set; }

            public ISymbol Symbol { get; set; }

            public string Label { get; set; }
            #endregion

            #region Implementation of IComparable<in ValueInterval>

            public int CompareTo(ValueInterval other) {
                if (other == null) {
                    return 1;
                }
                return this.FromValue.CompareTo(other.FromValue);
            }
            #endregion
        }
    }
}
