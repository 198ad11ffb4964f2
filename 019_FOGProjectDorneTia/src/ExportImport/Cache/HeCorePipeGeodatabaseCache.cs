using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.ExportImport;


namespace FOG.Project.DorneTia.ExportImport.Cache
{
    /// <summary> A he core pipe geodatabase cache. </summary>
    /// <remarks> Abstract class for caching dbset data </remarks>
    public abstract class HeCorePipeGeodatabaseCache : FogGeodatabaseCache
    {
        /// <summary> Caches connection points from the database. </summary>
        public abstract void CacheConnectionPoints();

        /// <summary> Orifice IDs. </summary>
        private readonly HashSet<string> m_orificeIds = new HashSet<string>();

        /// <summary> Pump IDs. </summary>
        private readonly HashSet<string> m_pumpIds = new HashSet<string>();

        /// <summary> Weir IDs. </summary>
        private readonly HashSet<string> m_weirIds = new HashSet<string>();

        /// <summary> Pipe IDs. </summary>
        private readonly HashSet<string> m_pipeIds = new HashSet<string>();

        /// <summary> Initializes a new instance of the <see cref="HeCorePipeGeodatabaseCache"/> class. </summary>
        /// <param name="structure"> The structure. </param>
        protected HeCorePipeGeodatabaseCache(IFogStructure structure) : base(structure)
        {
            // Starts empty; it is filled by the CacheConnectionPoints override, so
            // HasConnectionPoint returns false until that has run.
            ConnectionPointDataCollection = new Dictionary<string, ConnectionPointData>();
        }

        /// <summary> Gets the connection point data collection. </summary>
        public IDictionary<string, ConnectionPointData> ConnectionPointDataCollection
        {
            get; private set;
        }

        /// <summary> Check if id belongs to a pipe without structure. </summary>
        /// <remarks> If ID belongs to orifice, pump or weir then this method returns false. </remarks>
        /// <param name="id"> ID of the pipe structure. </param>
        /// <returns> True if not orifice, pump or weir, false otherwise. </returns>
        public virtual bool IsNotPipeWithStructure(string id)
        {
            // Any ID absent from all three structure sets counts as a plain pipe, including
            // unknown IDs, and this is also true before CacheAllStructures has run.
            return !IsOrifice(id) && !IsPump(id) && !IsWeir(id);
        }

        /// <summary> Determines if we can orifice with given identifier. </summary>
        /// <param name="id"> Structure ID. </param>
        /// <returns> <c>true</c> if it contains (is orifice), <c>false</c> if not. </returns>
        public bool IsOrifice(string id)
        {
            return m_orificeIds.Contains(id);
        }

        /// <summary> Determines if we can pump with given identifier. </summary>
        /// <param name="id"> Structure ID. </param>
        /// <returns> <c>true</c> if it contains (is pump), <c>false</c> if not. </returns>
        public bool IsPump(string id)
        {
            return m_pumpIds.Contains(id);
        }

        /// <summary> Determines if we can weir with given identifier. </summary>
        /// <param name="id"> Structure ID. </param>
        /// <returns> <c>true</c> if it contains (is weir), <c>false</c> if not. </returns>
        public bool IsWeir(string id)
        {
            return m_weirIds.Contains(id);
        }

        /// <summary> Determines if we can pipe with given identifier. </summary>
        /// <param name="id"> Structure ID. </param>
        /// <returns> <c>true</c> if it contains (is pipe), <c>false</c> if not. </returns>
        public bool IsPipe(string id)
        {
            return m_pipeIds.Contains(id);
        }

        /// <summary> Determines if a connection point exists for given pointid. </summary>
        /// <param name="id"> Connection point ID. </param>
        /// <returns> <c>true</c> if it contains (has), <c>false</c> if not. </returns>
        public bool HasConnectionPoint(string id)
        {
            return ConnectionPointDataCollection.ContainsKey(id);
        }

        /// <summary> Iterates over the all structures and caches their IDs. </summary>
        /// <remarks> Virtual method that is used to cache all structures. </remarks>
        public virtual void CacheAllStructures()
        {
            // Pipes are not part of this pass; CachePipes has to be called on its own before
            // IsPipe gives meaningful answers.
            CacheOrifices();
            CachePumps();
            CacheWeirs();
        }

        /// <summary> Caches orifices into their collection. </summary>
        public void CacheOrifices()
        {
            // The sets only grow; calling this again adds new IDs and keeps those already cached.
            CacheElementIdsIntoSet(Structure[HeStructureConstants.Orifices.ELEMENT_NAME], m_orificeIds);
        }

        /// <summary> Caches pumps into their collection. </summary>
        public void CachePumps()
        {
            CacheElementIdsIntoSet(Structure[StructureConstants.Pumps.ELEMENT_NAME], m_pumpIds);
        }

        /// <summary> Caches weirs into their collection. </summary>
        public void CacheWeirs()
        {
            CacheElementIdsIntoSet(Structure[HeStructureConstants.Weirs.ELEMENT_NAME], m_weirIds);
        }

        /// <summary> Caches pipes into their collection. </summary>
        public void CachePipes()
        {
            CacheElementIdsIntoSet(Structure[StructureConstants.Pipes.ELEMENT_NAME], m_pipeIds);
        }
    }
}
