/*
 * Maps a numeric value to a symbol through class-break intervals, like an ArcGIS class breaks
 * renderer. Intervals are kept sorted by lower bound and are copied from an IClassBreaksRenderer
 * or added one by one. GetSymbol checks the first and last intervals directly and then
 * binary-searches the ones in between, falling back to DefaultSymbol. The legend lists the
 * intervals in ascending order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace FOG.Common
{
    public class ValueBasedClassBreaksRenderer : BaseValueOrientedRenderer, IValueClassBreaksRenderer
    {
        #region IValueClassBreaksRenderer Members

        private class ValueInterval : IComparable<ValueInterval>
        {
            public ValueInterval(double from, double to, ISymbol symbol, string label)
            {
                FromValue = from;
                ToValue = to;
                Symbol = symbol;
                Label = label;
            }

            public double FromValue
            {
                get;
                set;
            }

            public double ToValue
            {
                get;
                set;
            }

            public ISymbol Symbol
            {
                get;
                set;
            }

            public string Label
            {
                get;
                set;
            }

            #region IComparable<ValueInterval> Members

            public int CompareTo(ValueInterval other)
            {
                if (other == null)
                {
                    return 1;
                }

                return FromValue.CompareTo(other.FromValue);
            }

            #endregion
        }

        /// <summary>
        /// Keyed by FromValue, so Values is in ascending lower-bound order, which the binary search
        /// and the legend both depend on.
        /// </summary>
        private SortedList<double, ValueInterval> m_intervals = new SortedList<double, ValueInterval>();

        public ValueBasedClassBreaksRenderer(IClassBreaksRenderer esriRenderer)
        {
            m_intervals = new SortedList<double, ValueInterval>();
            // Interval i runs from break i-1 (or MinimumBreak for i = 0) to break i, e.g.
            // MinimumBreak 0 and breaks 10, 20, 30 give [0,10], (10,20] and (20,30].
            for (int i = 0; i < esriRenderer.BreakCount; i++) // It is iterated through all classes
            {
                double from = i == 0 ? esriRenderer.MinimumBreak : esriRenderer.get_Break(i - 1);
                double to = esriRenderer.get_Break(i);
                ISymbol symb = esriRenderer.get_Symbol(i);
                string label = esriRenderer.get_Label(i);

                AddInterval(from, to, symb, label);
            }

        }

        public ValueBasedClassBreaksRenderer()
        {
            // this constructor intentionally left blank
        }

        public int IntervalCount
        {
            get
            {
                return m_intervals.Count;
            }
        }

        /// <summary>
        /// Example with the intervals [0,10], (10,20] and (20,30]. For 15, the first and last
        /// checks fail, then min=0 and max=2 give mid=1, and 10&lt;15&lt;=20 matches. For 35, mid=1
        /// moves min to 1, the loop ends with max-min=1, and DefaultSymbol is returned.
        /// </summary>
        public override ISymbol GetSymbol(object value, object additionalInfo)
        {
            ISymbol result = null;

            if (m_intervals.Count > 0)
            {
                double val = Convert.ToDouble(value);

                int min = 0;
                int max = m_intervals.Count - 1;

                ValueInterval firstKey = m_intervals.Values[0];
                // The first interval is tested with both ends inclusive, so a value equal to a
                // shared break can match the first interval rather than the one after it; the
                // last interval excludes its lower bound.
                if (firstKey.FromValue <= val && firstKey.ToValue >= val)
                {
                    result = firstKey.Symbol;
                }
                if (result == null && m_intervals.Count > 1)
                {
                    ValueInterval lastKey = m_intervals.Values[m_intervals.Count - 1];
                    if (lastKey.FromValue < val && lastKey.ToValue >= val)
                    {
                        result = lastKey.Symbol;
                    }
                }

                // Because the first and last intervals were checked already, the search only
                // narrows between them. It stops when min and max are adjacent, with no interval
                // left untested.
                while (result == null && max - min > 1)
                {
                    int mid = (min + max) / 2;
                    ValueInterval c = m_intervals.Values[mid];
                    if ((c.FromValue < val && c.ToValue >= val) || (mid == 0 && c.FromValue == val))
                    {
                        result = c.Symbol;
                    }
                    else if (c.FromValue >= val)
                    {
                        max = mid;
                    }
                    else
                    {
                        min = mid;
                    }
                }
            }

            if (result == null)
            {
                result = DefaultSymbol;
            }

            return result;
        }

        /// <summary>
        /// Builds one legend class per interval, in ascending order, using the label as both label
        /// and description.
        /// </summary>
        public override ILegendGroup MakeLegendGroup()
        {
            ILegendGroup result = new LegendGroupClass();
            for (int i = 0; i < m_intervals.Values.Count; i++)
            {
                ValueInterval curr = m_intervals.Values[i];
                ILegendClass legClass = new LegendClassClass();
                legClass.Description = curr.Label;
                legClass.Label = curr.Label;
                legClass.Symbol = curr.Symbol;
                result.AddClass(legClass);
            }

            return result;
        }

        /// <summary>
        /// Adding a second interval with the same lower bound replaces the first one instead of
        /// adding another.
        /// </summary>
        public void AddInterval(double from, double to, ISymbol symbol, string label)
        {
            ValueInterval item = new ValueInterval(from, to, symbol, label);
            m_intervals[item.FromValue] = item;
        }

        /// <summary>
        /// The index follows sorted order, not insertion order. An index outside 0 to
        /// IntervalCount-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public void GetInterval(int index, out double from, out double to, out ISymbol symbol, out string label)
        {
            ValueInterval info = m_intervals.Values[index];
            from = info.FromValue;
            to = info.ToValue;

            symbol = info.Symbol;
            label = info.Label;
        }

        #endregion
    }
}
