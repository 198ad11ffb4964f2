/*
 * Reuses IQueryFilter objects: GetFreeQueryFilter takes one from the free set, or creates one, and
 * applies the requested subfields and where clause. It records the filter as in use and hands it
 * out wrapped in a disposable provider. Disposing the provider moves the filter back to the free
 * set for the next request. A provider that is only finalized returns nothing. ClearAll forgets
 * both sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using System.Runtime.InteropServices;

namespace FOG.Common.ArcGisSystem
{
    public class SimpleQueryFilterPool
    {
        private readonly HashSet<IQueryFilter> m_freeFilters = new HashSet<IQueryFilter>();
        private readonly HashSet<IQueryFilter> m_usedFilters = new HashSet<IQueryFilter>();

        public QueryFilterProvider GetFreeQueryFilter(string fields, string whereClause)
        {
            IQueryFilter filter;
            //Sometimes latency happen, need to try multiple times.
            while (true)
            {
                try
                {
                    filter = GetOrCreateFreeFilter(fields, whereClause);
                }
                catch(InvalidComObjectException)
                {
                    continue;
                }
                break;
            }
            m_usedFilters.Add(filter);
            return new QueryFilterProvider(this)
                       {
                           Filter = filter
                       };
        }

        private IQueryFilter GetOrCreateFreeFilter(string fields, string whereClause)
        {
            if (m_freeFilters.Any())
            {
                // HashSet order is not defined, so which free filter is reused is arbitrary.
                var ret = m_freeFilters.First();
                m_freeFilters.Remove(ret);
                ret.SubFields = fields;
                ret.WhereClause = whereClause;
                return ret;
            }
            return GdbUtils.CreateQueryFilter(fields, whereClause);
        }

        private void FreeQueryFilter(IQueryFilter filter)
        {
            if (filter == null)
            {
                return;
            }
            if (m_usedFilters.Contains(filter))
            {
                m_usedFilters.Remove(filter);
            }
            // The filter is added to the free set even if it was not in the used set, for example
            // when it was handed out before ClearAll.
            m_freeFilters.Add(filter);
        }

        public void ClearAll()
        {
            // Providers still outstanding keep their pool reference, so disposing them after this
            // refills the free set.
            m_freeFilters.Clear();
            m_usedFilters.Clear();
        }

        public class QueryFilterProvider : IDisposable
        {
            private SimpleQueryFilterPool m_pool;

            public QueryFilterProvider(SimpleQueryFilterPool pool)
            {
                m_pool = pool;
            }

            /// <summary>
            /// A provider that is never disposed does not return its filter to the pool.
            /// </summary>
            ~QueryFilterProvider()
            {
                Dispose(false);
            }

            public IQueryFilter Filter { get; set; }

            public void Dispose()
            {
                Dispose(true);
            }

            private void Dispose(bool disposing)
            {
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }

                if (disposing && m_pool != null)
                {
                    m_pool.FreeQueryFilter(Filter);
                }

                // Clearing both references makes a second Dispose free nothing, so a filter is
                // returned to the pool at most once.
                m_pool = null;
                Filter = null;
            }

        }
    }
}
