/*
 * Maps values to symbols and labels by exact match on their text form, and builds a legend in the
 * order values were added. Entries come from AddCorrespondence or are copied from an ArcGIS unique
 * value renderer. A dictionary serves lookups, while a parallel list keeps the insertion order.
 */
namespace FOG.Project.Customization {
    using System.Collections.Generic;
    using Catchment.Construction.Merge;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using FOG.Interfaces;

    public class ValueBasedUniqueValueRenderer : BaseValueOrientedRenderer, IValueUniqueValueRenderer {
        #region Fields
        /// <summary>
        /// Lookup from a value's text to its entry; every key here also appears once in m_values.
        /// </summary>
        private Dictionary<string, ValueCorrespondence> m_correspondences = new Dictionary<string, ValueCorrespondence>();
        /// <summary>
        /// Insertion order of the values, which drives both legend order and the Values property.
        /// </summary>
        private IList<string> m_values = new List<string>();
        #endregion

        #region Constructors
        public ValueBasedUniqueValueRenderer() { }

        /// <summary>
        /// Copies each value of the ArcGIS renderer in index order, together with the symbol and
        /// label stored for that value.
        /// </summary>
        public ValueBasedUniqueValueRenderer(IUniqueValueRenderer esriRenderer) {
            this.m_correspondences = new Dictionary<string, ValueCorrespondence>();
            this.m_values = new List<string>();
            for (var i = 0; i < esriRenderer.ValueCount; i++) {
                var value = esriRenderer.get_Value(i);
                ISymbol symbol = esriRenderer.get_Symbol(value);
                var label = esriRenderer.get_Label(value);
                this.AddCorrespondence(value, symbol, label);
            }
        }
        #endregion

        #region Overrides of BaseValueOrientedRenderer
        public override ISymbol GetSymbol(object value, object additionalInfo) {
            ISymbol symbol = null;
            ValueCorrespondence correspondence;
            // Matching compares text, so an integer 3 finds the entry added as "3"; a null value
            // throws here.
            if (this.m_correspondences.TryGetValue(value.ToString(), out correspondence)) {
                symbol = correspondence.Symbol;
            }
            // Unmatched values and matched entries that hold a null symbol both fall back to
            // DefaultSymbol.
            if (symbol == null) {
                symbol = this.DefaultSymbol;
            }
            return symbol;
        }

        /// <summary>
        /// Adds one legend class per value in insertion order, using the label as both label and
        /// description.
        /// </summary>
        public override ILegendGroup MakeLegendGroup() {
            ILegendGroup legendGroup = new LegendGroupClass();
            for (var i = 0; i < this.m_values.Count; i++) {
                var value = this.m_values[i];
                var correspondence = this.m_correspondences[value];
                var legendClass = new LegendClassClass();
                legendClass.Description = correspondence.Label;
                legendClass.Label = correspondence.Label;
                legendClass.Symbol = correspondence.Symbol;
                legendGroup.AddClass(legendClass);
            }

            return legendGroup;
        }
        #endregion

        #region Implementation of IValueUniqueValueRenderer

        public int ValuesCount => this.m_correspondences.Count;

        /// <summary>
        /// Each value may be added only once, because the dictionary Add throws on a repeated key.
        /// </summary>
        public void AddCorrespondence(string value, ISymbol symbol, string label) {
            var correspondence = new ValueCorrespondence(value, symbol, label);
            this.m_values.Add(correspondence.Value);
            this.m_correspondences.Add(correspondence.Value, correspondence);
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so changes made through it affect
        /// the legend order.
        /// </summary>
        public IList<string> Values => this.m_values;

        /// <summary>
        /// An unknown value throws KeyNotFoundException instead of returning the default symbol.
        /// </summary>
        public void GetCorrespondence(string value, out ISymbol symbol, out string label) {
            var correspondence = this.m_correspondences[value];
            symbol = correspondence.Symbol;
            label = correspondence.Label;
        }
        #endregion

        #region Nested classes
        class ValueCorrespondence {
            #region Constructors
            public ValueCorrespondence(string value, ISymbol symbol, string label) {
                this.Value = value;
                this.Symbol = symbol;
                this.Label = label;
            }
            #endregion

            #region Properties
            public string Value { get; set; }

            public ISymbol Symbol { get; set; }

            public string Label { get; set; }
            #endregion
        }
        #endregion
    }
}
