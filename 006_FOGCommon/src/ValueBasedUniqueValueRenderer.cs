/*
 * Maps values to symbols through exact string matching, like an ArcGIS unique value renderer.
 * Entries are copied from an IUniqueValueRenderer or added one by one. Each entry is kept both in
 * a dictionary for lookup and in a list that keeps insertion order for the legend and for Values.
 * GetSymbol matches on the value's string form and falls back to DefaultSymbol.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace FOG.Common
{
    public class ValueBasedUniqueValueRenderer : BaseValueOrientedRenderer, IValueUniqueValueRenderer
    {
        #region IValueUniqieValueRenderer Members

        private class ValueCorrespondence
        {
            public ValueCorrespondence(string value, ISymbol symbol, string label)
            {
                Value = value;
                Symbol = symbol;
                Label = label;
            }

            public string Value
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
        }

        /// <summary>
        /// The dictionary gives the lookup, and m_values keeps the order in which entries were
        /// added.
        /// </summary>
        private Dictionary<string, ValueCorrespondence> m_correspondences = new Dictionary<string,ValueCorrespondence>();
        private IList<string> m_values = new List<string>();

        /// <summary>
        /// Entries are added in the ESRI renderer's value order, and a duplicate value throws from
        /// AddCorrespondence.
        /// </summary>
        public ValueBasedUniqueValueRenderer(IUniqueValueRenderer esriRenderer)
        {
            m_correspondences = new Dictionary<string, ValueCorrespondence>();
            m_values = new List<string>();
            for (int i = 0; i < esriRenderer.ValueCount; i++)
            {
                string value = esriRenderer.get_Value(i);
                ISymbol symb = esriRenderer.get_Symbol(value);
                string label = esriRenderer.get_Label(value);

                AddCorrespondence(value, symb, label);
            }
        }

        public ValueBasedUniqueValueRenderer()
        {
            // this constructor intentionally left blank
        }        

        public int ValuesCount
        {
            get
            {
                return m_correspondences.Count;
            }
        }

        /// <summary>
        /// A value that already exists makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void AddCorrespondence(string value, ISymbol symbol, string label)
        {
            ValueCorrespondence corr = new ValueCorrespondence(value, symbol, label);
            m_values.Add(corr.Value);
            m_correspondences.Add(corr.Value, corr);
        }

        /// <summary>
        /// Returns the live list rather than a copy.
        /// </summary>
        public IList<string> Values
        {
            get
            {
                return m_values;
            }
        }

        /// <summary>
        /// An unknown value throws KeyNotFoundException.
        /// </summary>
        public void GetCorrespondence(string value, out ISymbol symbol, out string label)
        {
            ValueCorrespondence corr = m_correspondences[value];

            symbol = corr.Symbol;
            label = corr.Label;
        }

        public override ISymbol GetSymbol(object value, object additionalInfo)
        {
            ISymbol result = null;
            ValueCorrespondence corr;
            // Matching uses value.ToString(), so an integer 5 matches the entry "5". The value
            // must not be null, because ToString is called on it directly.
            if (m_correspondences.TryGetValue(value.ToString(), out corr))
            {
                result = corr.Symbol;
            }

            if(result == null)
            {
                result = DefaultSymbol;
            }

            return result;            
        }

        /// <summary>
        /// Adds one legend class per entry, in the order the entries were added.
        /// </summary>
        public override ILegendGroup MakeLegendGroup()
        {
            ILegendGroup result = new LegendGroupClass();
            for (int i = 0; i < m_values.Count; i++)
            {
                string v = m_values[i];
                ValueCorrespondence curr = m_correspondences[v];

                ILegendClass legClass = new LegendClassClass();                
                legClass.Description = curr.Label;
                legClass.Label = curr.Label;
                legClass.Symbol = curr.Symbol;
                result.AddClass(legClass);
            }

            return result;
        }

        #endregion
    }
}
