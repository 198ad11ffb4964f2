/*
 * Holds the split state of one runoff area type. It tracks the originals keyed by ID, the new
 * pieces keyed by generated ID, the names to delete and the OIDs created.
 * FogAreaSplitTaskConstructor fills it and FogCatchmentSplitter reads it to delete and recreate
 * catchments.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// Normally contains about
    /// each layer and then each catchment in different layers is being processed
    /// </summary>
    public class SplitCatchmentContext
    {
        /// <summary>
        /// Keyed by the original catchment ID; m_newAreas is keyed by the generated ID of each
        /// piece.
        /// </summary>
        private readonly Dictionary<string, AreaToSplitDescription> m_splittedAreas =
            new Dictionary<string, AreaToSplitDescription>();
        // strings are new names of newly created areas
        private readonly Dictionary<string, SplitAreaDescription> m_newAreas = 
            new Dictionary<string, SplitAreaDescription>();

        public SplitCatchmentContext(IFogRunoffSourceAreaType areaType)
        {
            m_splittedAreas = new Dictionary<string, AreaToSplitDescription>();
            m_newAreas = new Dictionary<string, SplitAreaDescription>();
            CatchmentNamesToDelete = new FogGroupObjectNamesList();
            AreaType = areaType;
            NewCatchmentOids = new HashSet<int>();
        }


        /// <summary>
        /// Contains ids of result areas: those names will be asigned to result
        /// features
        /// </summary>
        public IEnumerable<string> NewCatchmentIds
        {
            // Returns the same keys as GetAllNewAreaIds. The view is live, so anything added later
            // also appears.
            get { return m_newAreas.Keys; }
        }

        public string GetOriginalAreaIdBySplitAreaId(string splitAreaId)
        {
            // The Get methods index directly and throw KeyNotFoundException for an unknown ID; the
            // Try methods return null for null, empty or unknown IDs.
            return m_newAreas[splitAreaId].Area.ParentArea.ID;
        }

        public IGeometry GetNewAreaGeometry(string splitAreaId)
        {
            return m_newAreas[splitAreaId].Area.GeometryForConnectionPoint;
        }

        public double GetNewAreaSharePercentage(string splitAreaId)
        {
            return m_newAreas[splitAreaId].PercentageOfOriginalArea;
        }

        public AreaToSplitDescription TryGetAreaToSplit(string splitAreaId)
        {
            AreaToSplitDescription targetArea;
            if (string.IsNullOrEmpty(splitAreaId) ||
                !m_splittedAreas.TryGetValue(splitAreaId, out targetArea))
            {
                return null;
            }
            return targetArea;
        }

        public SplitAreaDescription TryGetNewArea(string areaId)
        {
            SplitAreaDescription targetArea;
            if (string.IsNullOrEmpty(areaId) ||
                !m_newAreas.TryGetValue(areaId, out targetArea))
            {
                return null;
            }
            return targetArea;
        }

        public IFogAreaConstructionParameters TryGetConstructionParametersForNewArea(string splitAreaId)
        {
            SplitAreaDescription newArea;
            if (string.IsNullOrEmpty(splitAreaId) ||
                !m_newAreas.TryGetValue(splitAreaId, out newArea))
            {
                return null;
            }
            // The cast throws InvalidCastException if a piece's parent is not an
            // AreaToSplitDescription.
            return ((AreaToSplitDescription)newArea.ParentArea).ConstructionParameters;
        }

        public IEnumerable<string> GetAllAreaToSplitIds()
        {
            return m_splittedAreas.Keys;
        }

        public IEnumerable<string> GetAllNewAreaIds()
        {
            return m_newAreas.Keys;
        }

        public void AddAreaToSplit(
            AreaToSplitDescription existingArea)
        {
            // Dictionary.Add throws for a null or repeated ID, which is why callers check
            // TryGetAreaToSplit first.
            m_splittedAreas.Add(existingArea.ID, existingArea);
        }

        public void AddSplitResultArea(SplitAreaDescription newArea)
        {
            m_newAreas.Add(newArea.ID, newArea);
        }

        public bool ContainsNewAreaId(string id)
        {
            return m_newAreas.ContainsKey(id);
        }

        public bool ContainsAreaToSplit(string id)
        {
            return m_splittedAreas.ContainsKey(id);
        }


        /// <summary>
        /// Representation of names of areas to be deleted
        /// </summary>
        public IFOGGroupObjectNamesList CatchmentNamesToDelete { get; private set; }

        public IFogRunoffSourceAreaType AreaType { get; private set; }

        /// <summary>
        /// Starts empty and is filled by FogCatchmentSplitter as each new catchment is created.
        /// </summary>
        public ICollection<int> NewCatchmentOids { get; private set; }
    }

}
