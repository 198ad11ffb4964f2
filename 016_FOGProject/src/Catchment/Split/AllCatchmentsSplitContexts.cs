using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Split
{
    /// <summary>
    /// A collection of contexts that stores all catchments within the display window not only limited to catchments to be affected.
    /// contexts, deleted catchment names and added catchment names for all affected catchments.
    /// </summary>
    public class AllCatchmentsSplitContexts
    {
        /// <summary>
        /// Keeps insertion order, while the dictionary gives lookup by area type.
        /// </summary>
        readonly List<SplitCatchmentContext> m_contexts = new List<SplitCatchmentContext>();
        readonly Dictionary<IFogRunoffSourceAreaType, SplitCatchmentContext> m_contextsByAreaType = new Dictionary<IFogRunoffSourceAreaType, SplitCatchmentContext>();

        public AllCatchmentsSplitContexts()
        {
            PotentiallyInvolvedCatchmentOids = new PotentiallyInvolvedSplitCatchmentOids();
        }

        public void AddContext(SplitCatchmentContext context)
        {
            // Only the first context for an area type is kept, and later contexts for the same
            // type are silently ignored.
            if (!m_contextsByAreaType.ContainsKey(context.AreaType))
            {
                m_contexts.Add(context);
                m_contextsByAreaType[context.AreaType] = context;
            }
        }

        public SplitCatchmentContext GetContext(IFogRunoffSourceAreaType areaType)
        {
            SplitCatchmentContext context = null;
            // Returns null when no context exists for the area type.
            m_contextsByAreaType.TryGetValue(areaType, out context);
            return context;
        }

        /// <summary>
        /// Gets the area types that has some contexts.
        /// </summary>
        public IEnumerable<IFogRunoffSourceAreaType> AreaTypesAffected
        {
            get { return m_contextsByAreaType.Keys; }
        }

        public IPolycurve SplittingGeometry { get; set; }

        /// <summary>
        /// May be affected catchments, derived via spatial searches in affected catchment and sub watersheds.
        /// </summary>
        public PotentiallyInvolvedSplitCatchmentOids PotentiallyInvolvedCatchmentOids { get; private set; }
    }
}
