/*
 * Concrete provider collection that indexes providers by row OID, so that GetByOID and duplicate
 * detection are dictionary lookups. The OID map is filled and emptied through the base class's
 * registration hooks. When the ID field cannot be resolved, providers go straight into the base
 * list and the map is bypassed. Database queries are built as an OID IN-list over the current
 * providers, and the per-row apply hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Objects.RowDataset;

namespace FOG.Project
{
    public class SimpleRowProviderCollection<T> : FogRowProviderCollectionBase<T> where T:IFogRowProvider
    {
        /// <summary>
        /// Only providers with an OID of 0 or more are stored, so rows without an OID are reachable
        /// only through the list.
        /// </summary>
        protected IDictionary<int, T> m_rowProviderByOid = new Dictionary<int, T>();

        public SimpleRowProviderCollection(IFogElement element)
        {
            Element = element;
            // Setting IdFieldFogName resolves m_idFieldIndex, so it must follow the Element
            // assignment.
            IdFieldFogName = Element.Fields.FaceIDFieldName;
        }

        #region Overriden methods

        protected override void AddUnsynchronized (T rowProvider)
        {
            // With no resolved ID field the provider is added without duplicate checks and without
            // registering it in the OID map.
            if (m_idFieldIndex < 0)
            {
                AddRowProviderToList (rowProvider);
                return;
            }
            var oid = rowProvider.Row.OID;
            T existingRowProvider;
            // A matching OID means either reviving a provider marked deleted or, through
            // UpdateExistingRowByNew, throwing ArgumentException.
            if (m_rowProviderByOid.TryGetValue (oid, out existingRowProvider))
            {
                UpdateExistingRowByNew (existingRowProvider, rowProvider);
            }
            else
            {
                RegisterNewRow (rowProvider);
            }
        }

        /// <summary>
        /// On failure the provider goes through the public Remove, so it is dropped or marked
        /// deleted by status, taken off the binding list, and ItemRemoved is raised; the exception
        /// is returned paired with the provider.
        /// </summary>
        protected override IFogRowProviderLoadingExceptionBinding AddUnsynchronizedRemovingIfFailed (T rowProvider)
        {
            try
            {
                AddUnsynchronized (rowProvider);
                return null;
            }
            catch (Exception ex)
            {
                Remove (rowProvider);
                return new FogRowProviderLoadingExceptionBinding
                       {
                           LoadingException = ex,
                           Provider = rowProvider
                       };
            }
        }

        protected override void InsertUnsynchronized (int position, T rowProvider)
        {
            if (m_idFieldIndex < 0)
            {
                InsertRowProviderToList (position, rowProvider);
                return;
            }
            var oid = rowProvider.Row.OID;
            T existingRowProvider;

            if (m_rowProviderByOid.TryGetValue (oid, out existingRowProvider))
            {
                UpdateExistingRowByNew (existingRowProvider, rowProvider);
            }
            else
            {
                RegisterNewRow (rowProvider, position);
            }
        }

        protected override void RegisterNewRowAction (T rowProvider)
        {
            if (rowProvider.Row.OID >= 0)
            {
                // The indexer overwrites, so a later provider with the same OID replaces the
                // earlier one in the map.
                m_rowProviderByOid [rowProvider.Row.OID] = rowProvider;
            }
        }

        protected override void RemoveCreatedRowProviderAction (T rowProvider)
        {
            if (rowProvider.Row.OID >= 0)
            {
                m_rowProviderByOid.Remove (rowProvider.Row.OID);
            }
        }

        public override void Clear ()
        {
            base.Clear ();
            m_rowProviderByOid.Clear ();
        }

        /// <summary>
        /// Returns null when no provider has an OID, which callers such as ApplyAllRows treat as
        /// nothing to query.
        /// </summary>
        public sealed override ESRI.ArcGIS.Geodatabase.IQueryFilter MakeStandardQuery ()
        {
            var whereClause = CreateStandardWhereClause();
            if (string.IsNullOrEmpty (whereClause))
            {
                return null;
            }

            var queryFilter = GdbUtils.CreateQueryFilter (string.Empty, whereClause);

            return queryFilter;
        }

        protected virtual string CreateStandardWhereClause()
        {
            // Joins the OIDs of all providers, with a leading comma on each; negative OIDs are
            // skipped. For example, OIDs 5, -1 and 7 give ",5,7", which becomes "5,7" and then
            // "<OIDFieldName> IN (5,7)".
            string oidListString = this.Aggregate (
                "",
                (current, rowProvider) => current + (
                rowProvider.Row.OID >= 0 
                ? "," + rowProvider.Row.OID
                : ""));
            
            if (string.IsNullOrEmpty (oidListString))
            {
                return null;
            }

            // Drops the leading comma left by the aggregate.
            oidListString = oidListString.Substring(1);

            return string.Format ("{0} IN ({1})", Element.ESRITable.OIDFieldName, oidListString);
        }

        /// <summary>
        /// Returns default(T) when the OID is not in the map.
        /// </summary>
        public override T GetByOID (int oid)
        {
            T result;
            m_rowProviderByOid.TryGetValue (oid, out result);
            return result;
        }
        #endregion

        /// <summary>
        /// The new collection is bound to the same element, so its field index and OID rules match
        /// this one.
        /// </summary>
        protected override IFogRowProviderCollection<T> MakeNewCollection ()
        {
            return new SimpleRowProviderCollection<T> (Element);
        }

        protected override void UpdateRowAction (ESRI.ArcGIS.Geodatabase.IRow row, T fogRow)
        {
        }

        protected override void DeleteRowAction (ESRI.ArcGIS.Geodatabase.IRow row)
        {
        }

        protected override void PostUpdateAction ()
        {
        }

        /// <summary>
        /// The map is set to null after base.Dispose, whose Clear call has already emptied it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose ();
            m_rowProviderByOid = null;
        }
    }
}
