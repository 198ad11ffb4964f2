/*
 * Base for sets of profile table row descriptions: subclasses register rows with Add, and
 * enumerating the object yields the registered rows, each name held once regardless of letter
 * case.
 */
using System.Collections;
using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    public abstract class ProfileTableRowDescriptions : ILongitudinalProfileTableAttributes
    {
        private Dictionary<string, IProfileTableRowInfo> m_rowDescriptions =
            new Dictionary<string, IProfileTableRowInfo>(System.StringComparer.CurrentCultureIgnoreCase);

        protected static string UNIT_M
        {
            get { return Resources.UNIT_M; }
        }

        protected void Add(IProfileTableRowInfo rowInfo)
        {
            // Dictionary.Add throws on a row whose Name matches an existing one ignoring case, and
            // on a null Name.
            m_rowDescriptions.Add(rowInfo.Name, rowInfo);
        }

        #region IEnumerable<IProfileTableRowInfo> Members

        public IEnumerator<IProfileTableRowInfo> GetEnumerator()
        {
            return m_rowDescriptions.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
