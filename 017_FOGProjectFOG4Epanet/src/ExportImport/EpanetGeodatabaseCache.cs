/*
 * Records which of a list of candidate IDs belong to each Epanet node and link class, so later
 * code can classify an ID with a set lookup instead of a geodatabase query. The manhole cache
 * covers manholes, tanks and reservoirs, and the pipe cache covers pipes, pumps and control
 * valves. CacheAll must run first: until then every Is check returns false and the geometry sets
 * are empty. For manholes and pipes it also reads geometry, keeping each manhole's point and each
 * pipe's midpoint for structure construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Project.ExportImport;
using FOG.Project.Network;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Project.FOG4Epanet.ExportImport
{
    class EpanetManholeGeodatabaseCache : FogGeodatabaseCache
    {
        #region Fields

        /// <summary>
        /// Each set starts empty and is replaced wholesale by CacheAll, never merged with the
        /// results of an earlier call.
        /// </summary>
        private HashSet<string> m_tankIds = new HashSet<string>();
        private HashSet<string> m_manholeIds = new HashSet<string>();
        /// <summary>
        /// Holds manholes that have both an ID and a non-empty shape, each with its own copy of the
        /// point geometry.
        /// </summary>
        private HashSet<ManholeForStructureConstruction> m_manholes = new HashSet<ManholeForStructureConstruction>();
        private HashSet<string> m_reservoirIds = new HashSet<string>();

        #endregion

        #region Constructors
        public EpanetManholeGeodatabaseCache(IFogStructure structure)
            : base(structure)
        {
        }

        #endregion
        #region Methods

        public void CacheAll(IEnumerable<string> ids)
        {
        	// The sequence is materialized once because several cache calls enumerate it, and a
        	// lazy query would otherwise run again for each of them.
        	ids = ids.ToList();
        	CacheManholes(ids);
        	CacheTanks(ids);
        	CacheReservoirs(ids);
        }
        #region Cache Methods
        
        private void CacheManholes(IEnumerable<string> ids)
        {
        	m_manholeIds = CacheElementIdsIntoSet(Structure[StructureConstants.Manholes.ELEMENT_NAME], ids);
        	m_manholes = CacheManholes(Structure[StructureConstants.Manholes.ELEMENT_NAME], ids);
        }
        
        protected HashSet<ManholeForStructureConstruction> CacheManholes(IFogElement element, IEnumerable<string> potentialIds)
		{
		    // Builds a query filter from the element's ID field and the candidate IDs, then passes
		    // it to the overload below, which also releases it.
		    IQueryFilter filter = GdbUtils.CreateQueryFilter(
		        FOGCursor.MakeFieldsList(element, true, true, new[] { element.Fields.IDFieldName }),
		        FogQueryConstructor.IdFieldInList(element, element.Fields.IDFieldName, potentialIds));
		    return CacheManholes(element, filter);
		}
		
		/// <summary>
		/// Features with a null or empty shape, or with a null or empty ID, are skipped, so the
		/// result can hold fewer entries than the candidate list.
		/// </summary>
		protected HashSet<ManholeForStructureConstruction> CacheManholes(IFogElement element, IQueryFilter filter)
		{
		    var result = new HashSet<ManholeForStructureConstruction>();
		    using(FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
		    {
		        foreach (IFeature feature in cursor.Features)
		        {
		            if (!GeometryUtils.IsNullOrEmpty(feature.Shape))
		            {
		                string id = element.GetRowValue<string>(feature, element.Fields.IDFieldName);

		                if (!String.IsNullOrEmpty(id))
		                {
		                    // ShapeCopy yields a copy of the geometry, so the cached point is not
		                    // the feature's own shape object.
		                    var cache = new ManholeForStructureConstruction()
		                                         {
		                                             ID = id,
		                                             Point = (IPoint) (feature.ShapeCopy)
		                                         };
		                    if (!result.Contains(cache))
		                    {
		                        result.Add(cache);
		                    }
		                }
		            }
		        }
		    }
		    // The filter is released only after the using block has disposed the cursor that
		    // searched with it.
		    CommonUtils.ReleaseComObject(filter);
		    return result;
		}
		
		private void CacheTanks(IEnumerable<string> ids)
		{
			m_tankIds = CacheElementIdsIntoSet(Structure[EpanetStructureConstants.Tanks.ELEMENT_NAME], ids);
		}
		
		private void CacheReservoirs(IEnumerable<string> ids)
		{
			m_reservoirIds = CacheElementIdsIntoSet(Structure[StructureConstants.Reservoirs.ELEMENT_NAME], ids);
		}
		
        #endregion

        #region Flow Control
		
        /// <summary>
        /// The set starts empty, so this returns false for every ID until CacheAll has run.
        /// </summary>
        public bool IsTank(string id)
        {
        	return m_tankIds.Contains(id);
        }

        public bool IsReservoir(string id)
        {
        	return m_reservoirIds.Contains(id);
        }

        public bool IsManhole(string id)
        {
        	return m_manholeIds.Contains(id);
        }
        #endregion
        
        /// <summary>
        /// Returns the cached set itself rather than a copy; a later CacheAll assigns a new set, so
        /// a caller holding an earlier result keeps the old contents.
        /// </summary>
        public IEnumerable<ManholeForStructureConstruction> GetManholesForStructures()
        {
        	return m_manholes;
        }
        #endregion
    }
    class EpanetPipeGeodatabaseCache : FogGeodatabaseCache
    {
        #region Fields

        private HashSet<string> m_pumpIds = new HashSet<string>();
        private HashSet<string> m_pipeIds = new HashSet<string>();
        private HashSet<PipeForStructureConstruction> m_pipes = new HashSet<PipeForStructureConstruction>();
        private HashSet<string> m_controlValveIds = new HashSet<string>();

        #endregion

        #region Constructors
        public EpanetPipeGeodatabaseCache(IFogStructure structure)
            : base(structure)
        {
        }

        #endregion
        #region Methods

        public void CacheAll(IEnumerable<string> ids)
        {
        	// The IDs are listed once here, for the same reason as in the manhole cache: three
        	// cache calls enumerate them.
        	ids = ids.ToList();
        	CachePipes(ids);
        	CachePumps(ids);
        	CacheControlValves(ids);
        }
        #region Cache Methods
        
        private void CachePipes(IEnumerable<string> ids)
        {
        	m_pipeIds = CacheElementIdsIntoSet(Structure[StructureConstants.Pipes.ELEMENT_NAME], ids);
        	m_pipes = CachePipes(Structure[StructureConstants.Pipes.ELEMENT_NAME], ids);
        }
        
        protected HashSet<PipeForStructureConstruction> CachePipes(IFogElement element, IEnumerable<string> potentialIds)
		{
		    IQueryFilter filter = GdbUtils.CreateQueryFilter(
		        FOGCursor.MakeFieldsList(element, true, true, new[] { element.Fields.IDFieldName }),
		        FogQueryConstructor.IdFieldInList(element, element.Fields.IDFieldName, potentialIds));
		    return CachePipes(element, filter);
		}
		
		/// <summary>
		/// The skip rules match the manhole overload: features with a null or empty shape or an
		/// empty ID are left out.
		/// </summary>
		protected HashSet<PipeForStructureConstruction> CachePipes(IFogElement element, IQueryFilter filter)
		{
		    var result = new HashSet<PipeForStructureConstruction>();
		    using(FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, filter, true))
		    {
		        foreach (IFeature feature in cursor.Features)
		        {
		            if (!GeometryUtils.IsNullOrEmpty(feature.Shape))
		            {
		                string id = element.GetRowValue<string>(feature, element.Fields.IDFieldName);

		                if (!String.IsNullOrEmpty(id))
		                {
		                	// The cast requires the pipe feature class to store polylines; any
		                	// other geometry type throws InvalidCastException here.
		                	var line = (IPolyline)feature.Shape;
		                	// The output point takes the line's spatial reference, so the midpoint
		                	// is expressed in the same coordinate system as the pipe.
		                	IPoint startPoint = new PointClass() { SpatialReference = line.SpatialReference };
			                // A distance of 0.5 with asRatio true means half the line's length: on
			                // a 120 m pipe the point lands 60 m from its start, whatever the
			                // vertex spacing.
			                line.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, startPoint);
		                    var cache = new PipeForStructureConstruction()
		                                         {
		                                             ID = id,
		                                             MiddlePoint = startPoint
		                                         };
		                    if (!result.Contains(cache))
		                    {
		                        result.Add(cache);
		                    }
		                }
		            }
		        }
		    }
		    // As in the manhole cache, the filter is released once the cursor is finished with it.
		    CommonUtils.ReleaseComObject(filter);
		    return result;
		}
		
		private void CachePumps(IEnumerable<string> ids)
		{
			m_pumpIds = CacheElementIdsIntoSet(Structure[StructureConstants.Pumps.ELEMENT_NAME], ids);
		}
		
		private void CacheControlValves(IEnumerable<string> ids)
		{
			m_controlValveIds = CacheElementIdsIntoSet(Structure[EpanetStructureConstants.ControlValves.ELEMENT_NAME], ids);
		}
		
        #endregion

        #region Flow Control
		
        /// <summary>
        /// Answers only for IDs cached by the last CacheAll, and returns false before the first
        /// call.
        /// </summary>
        public bool IsPump(string id)
        {
        	return m_pumpIds.Contains(id);
        }

        public bool IsControlValve(string id)
        {
        	return m_controlValveIds.Contains(id);
        }

        public bool IsPipe(string id)
        {
        	return m_pipeIds.Contains(id);
        }
        #endregion
        
        /// <summary>
        /// Exposes the live set of pipe midpoints, which the next CacheAll replaces rather than
        /// updates.
        /// </summary>
        public IEnumerable<PipeForStructureConstruction> GetPipesForStructures()
        {
        	return m_pipes;
        }
        #endregion
    }
}
