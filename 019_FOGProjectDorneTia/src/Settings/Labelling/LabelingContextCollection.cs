/*
 * Keeps labelling contexts keyed by element name in a SortedDictionary. Enumeration therefore
 * yields the contexts in key order under the default string comparer.
 */
using System.Collections.Generic;

using FOG.Interfaces;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public class LabelingContextCollection : System.Collections.Generic.IEnumerable<ILabelingContext>, ILabelingContextCollection
    {
        private SortedDictionary<string, ILabelingContext> m_contexts = new SortedDictionary<string, ILabelingContext>();

        #region ILabelingContextCollection Members

        /// <summary>
        /// Keyed by context.ElementName. SortedDictionary.Add throws ArgumentException for a name
        /// already present and ArgumentNullException for a null name.
        /// </summary>
        public void AddContext(ILabelingContext context)
        {
            m_contexts.Add(context.ElementName, context);
        }

        public void Clear()
        {
            m_contexts.Clear();
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name.
        /// </summary>
        public ILabelingContext this[string elementName]
        {
            get { return m_contexts[elementName]; }
        }

        #endregion

        #region IEnumerable<ILabelingContext> Members

        public System.Collections.Generic.IEnumerator<ILabelingContext> GetEnumerator()
        {
            return m_contexts.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_contexts.Values.GetEnumerator();
        }

        #endregion


        #region IFogClone Members

        /// <summary>
        /// Clears this collection, then stores a clone of each source context under the source's
        /// key, so the two collections share no context objects. The source must be a
        /// LabelingContextCollection, because its private dictionary is read directly.
        /// </summary>
        public void Assign(IFogClone originalObject)
        {
            m_contexts.Clear();
            LabelingContextCollection contextCollection = (LabelingContextCollection)originalObject;
            foreach (KeyValuePair<string, ILabelingContext> context in contextCollection.m_contexts)
            {
                m_contexts.Add(context.Key, (ILabelingContext)((IFogClone)context.Value).Clone());
            }
        }

        public IFogClone Clone()
        {
            LabelingContextCollection newInstance = new LabelingContextCollection();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
