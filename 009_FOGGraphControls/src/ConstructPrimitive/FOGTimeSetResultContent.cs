using System.Collections.Generic;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    /// <summary>
    /// Класс содержит набор пар &lt;время, значение&gt;. Например используется для отображения суточных графиков
    /// </summary>
    internal class FOGTimeSetResultContent : FOGBaseResultContent, IFOGTimeSetResultContent
    {
        /// <summary>
        /// Keys are times and stay sorted in ascending order; assigning to an existing time
        /// replaces the value.
        /// </summary>
        protected SortedDictionary<int, double> m_items = new SortedDictionary<int, double>();

        /// <summary>
        /// The live dictionary is returned, so callers add and remove pairs directly.
        /// </summary>
        public SortedDictionary<int, double> Items
        {
            get
            {
                return m_items;
            }
        }
    }
}
