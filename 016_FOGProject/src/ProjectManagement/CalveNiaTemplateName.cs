/*
 * Names a template by project type and main spatial reference. The new-template variant adds a
 * spatial index grid size that is computed from the spatial reference on first read.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    public class CalveNiaTemplateName : ICalveNiaTemplateName 
    {
        public CalveNiaTemplateName() { }

        /// <summary>
        /// Copies both values; the spatial reference object is shared with the prototype, not
        /// duplicated.
        /// </summary>
        public CalveNiaTemplateName(ICalveNiaTemplateName prototype)
        {
            ProjectType = prototype.ProjectType;
			MainSpatialReference = prototype.MainSpatialReference;
        }

		public ProjectTypes ProjectType { get; set; }

		public ISpatialReference MainSpatialReference { get; set; }

	}

    public class CalveNiaNewTemplateName : CalveNiaTemplateName, ICalveNiaNewTemplateName
    {
        public CalveNiaNewTemplateName() { }

        public CalveNiaNewTemplateName(ICalveNiaTemplateName prototype)
        : base(prototype)
        {
        }

        private float m_recommendedSpatialIndexSize;

	    public float RecommendedSpatialIndexSize
        {
            get
            {
			    // Zero means unset. The size is computed on first read and cached. With no spatial
			    // reference it stays 0 and is tried again on the next read, and setting 0 makes
			    // the next read recompute it.
			    if (m_recommendedSpatialIndexSize == 0.0f)
                {
                    m_recommendedSpatialIndexSize = MainSpatialReference != null ? GeometryUtils.GetRecommendedGridSize(MainSpatialReference) : 0.0f;
                }
                return m_recommendedSpatialIndexSize;
            }
            set
            {
                m_recommendedSpatialIndexSize = value;
            }
        }
    }
}
