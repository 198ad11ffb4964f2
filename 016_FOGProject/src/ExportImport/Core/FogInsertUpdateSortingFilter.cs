/*
 * Sorts rows into inserts and updates by whether their id was registered beforehand through
 * RegisterExistingId. A registered id can be updated but not inserted, and an unregistered one can
 * be inserted but not updated. All registration must happen before the filter is asked.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.ExportImport.Core
{
    public class FogInsertUpdateSortingFilter : IFogInsertUpdateSortingFilter
    {
        #region Constructor and properties

        public FogInsertUpdateSortingFilter()
        {
            ExistingIds = new HashSet<IFogUniqueRowId>();
        }

        private HashSet<IFogUniqueRowId> ExistingIds { get; set; }

        #endregion

        public void RegisterExistingId( IFogUniqueRowId rowId )
        {
            // Lookups rely on the id's Equals and GetHashCode, so two StringUniqueRowId objects
            // with the same string count as one id; registering it twice keeps a single entry.
            if( !ExistingIds.Contains( rowId ) )
            {
                ExistingIds.Add( rowId );
            }
        }
    
        #region IFogInsertUpdateSortingFilter Members

        public virtual bool CantInsertEntity( IFogUniqueRowId rowId )
        {
            // A null id can always be inserted and can never be updated.
            return rowId != null && ExistingIds.Contains( rowId );
        }
        public virtual bool CantUpdateEntity( IFogUniqueRowId id )
        {
            return id == null || ( !ExistingIds.Contains( id ) );
        }

        #endregion
    }
}
