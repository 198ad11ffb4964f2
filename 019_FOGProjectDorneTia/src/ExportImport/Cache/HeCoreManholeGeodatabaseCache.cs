using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.ExportImport;

namespace FOG.Project.DorneTia.ExportImport.Cache
{
    /// <summary>
    /// This class caches the ids of all basins, outlets and manholes in the geodatabase.
    /// </summary>
    public class HeCoreManholeGeodatabaseCache : FogGeodatabaseCache
    {
        /// <inheritdoc />
        public HeCoreManholeGeodatabaseCache(IFogStructure structure) : base(structure)
        {
        }

        /// <summary>
        /// The three sets start empty, so every Is... check returns false until the matching Cache
        /// method has run.
        /// </summary>
        private readonly HashSet<string> m_basinIds = new HashSet<string>();
        private readonly HashSet<string> m_outletIds = new HashSet<string>();
        private readonly HashSet<string> m_manholeIds = new HashSet<string>();

        /// <summary>
        /// Returns true if the id is neither a cached basin nor a cached outlet.
        /// </summary>
        public bool IsNotStructureManhole(string id)
        {
            // An id that is in neither set counts as a plain manhole here, even if it is not in
            // the manhole set either.
            return (!IsBasinManhole(id) && !IsOutletManhole(id));
        }

        /// <summary>
        /// Returns true if the id is a cached basin but not a cached outlet.
        /// </summary>
        public bool IsPureBasinManhole(string id)
        {
            return (IsBasinManhole(id) && !IsOutletManhole(id));
        }

        /// <summary>
        /// Returns true if the id is a cached outlet but not a cached basin.
        /// </summary>
        public bool IsPureOutletManhole(string id)
        {
            return (!IsBasinManhole(id) && IsOutletManhole(id));
        }

        /// <summary>
        /// Returns true if the id is a cached basin.
        /// </summary>
        public bool IsBasinManhole(string id)
        {
            return m_basinIds.Contains(id);
        }

        /// <summary>
        /// Returns true if the id is a cached outlet.
        /// </summary>
        public bool IsOutletManhole(string id)
        {
            return m_outletIds.Contains(id);
        }

        /// <summary>
        /// Returns true if the id is a cached manhole.
        /// </summary>
        public bool IsManhole(string id)
        {
            return m_manholeIds.Contains(id);
        }

        /// <summary>
        /// Gets ids of existing basins, it returns hash set for fast checks for content.
        /// </summary>
        public HashSet<string> ExistingBasinIds { get { return m_basinIds; } }

        /// <summary>
        /// Gets ids of existing outlets, it returns hash set for fast checks for content.
        /// </summary>
        public HashSet<string> ExistingOutletIds { get { return m_outletIds; } }

        /// <summary>
        /// Gets ids of existing manholes, it returns hash set for fast checks for content.
        /// </summary>
        public HashSet<string> ExistingManholeIds { get { return m_manholeIds; } }

        /// <summary>
        /// Cache basins, outlets and manholes.
        /// </summary>
        public void CacheAllManholeNetworkSubdomain()
        {
            // Each set is filled from its own element, so the order of these three calls does not
            // matter.
            CacheBasins();
            CacheOutlets();
            CacheManholes();
        }

        /// <summary>
        /// Cache basins.
        /// </summary>
        public void CacheBasins()
        {
            // The set is passed in, not replaced, so the ExistingBasinIds reference handed out
            // earlier sees the new content.
            CacheElementIdsIntoSet(Structure[HeStructureConstants.Basins.ELEMENT_NAME], m_basinIds);
        }

        /// <summary>
        /// Cache outlets.
        /// </summary>
        public void CacheOutlets()
        {
            CacheElementIdsIntoSet(Structure[HeStructureConstants.Outlets.ELEMENT_NAME], m_outletIds);
        }

        /// <summary>
        /// Cache manholes.
        /// </summary>
        public void CacheManholes()
        {
            CacheElementIdsIntoSet(Structure[StructureConstants.Manholes.ELEMENT_NAME], m_manholeIds);
        }
    }
}
