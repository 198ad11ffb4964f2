using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using System;
using System.Collections.Generic;

namespace FOG.Project.ExportImport
{
    /// <summary>
    /// Reuses query filters to avoid creating new COM objects for every query; Dispose releases
    /// those still pooled.
    /// </summary>
    public class FogQueryFilterPool : IQueryFilterPool, IDisposable
    {
        /// <summary>
        /// Store free <see cref="IQueryFilter" />s.
        /// </summary>
        public Queue<IQueryFilter> m_freeFilter = new Queue<IQueryFilter>();

        /// <summary>
        /// Finalizer for <see cref="FogQueryFilterPool" />.
        /// </summary>
        ~FogQueryFilterPool()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns a <see cref="IQueryFilter" />.
        /// </summary>
        /// <returns>Free <seealso cref="IQueryFilter" /></returns>
        public IQueryFilter RequestQueryFilter(string fields, string query)
        {
            // A reused filter gets both fields and where clause overwritten, so no earlier query
            // leaks into the new one.
            if (m_freeFilter.Count > 0)
            {
                var queryFilter = m_freeFilter.Dequeue();
                queryFilter.SubFields = fields;
                queryFilter.WhereClause = query;
                return queryFilter;
            }


            return GdbUtils.CreateQueryFilter(fields, query);
        }


        /// <summary>Returns <paramref name="filter" /> to the pool.</summary>
        /// <param name="filter">The object that is not being used anymore.</param>
        /// <remarks>
        /// Creates no copies of <paramref name="filter" />.
        /// </remarks>
        public void FreeQueryFilter(IQueryFilter filter)
        {
            // Clearing both properties keeps a pooled filter from holding an old query.
            filter.SubFields = string.Empty;
            filter.WhereClause = string.Empty;
            m_freeFilter.Enqueue(filter);
        }


        #region IDisposable Members

        /// <summary>
        /// Implements the Dispose method to release COM objects.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // COM releases happen only on explicit Dispose; from the finalizer the queue is only
            // dropped.
            if (disposing)
            {
                if (m_freeFilter != null)
                {
                    foreach (var queryFilter in m_freeFilter)
                    {
                        CommonUtils.ReleaseComObject(queryFilter);
                    }

                    m_freeFilter.Clear();
                }


                GC.SuppressFinalize(this);
            }

            // After disposal the pool cannot be used; requesting or freeing a filter then throws
            // NullReferenceException.
            m_freeFilter = null;
        }

        #endregion
    }
}
