/*
 * Settings for a new project: the inherited directory names, a project type, and two spatial
 * references, a main one and one for distances.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.ProjectManagement
{
    internal class FogNewProjectParameters : CalveNiaRepositoryName
    {
        /// <summary>
        /// Starts with an undefined project type and empty directory names; both spatial references
        /// stay null until they are set.
        /// </summary>
        public FogNewProjectParameters() : base()
        {
            ProjectType = ProjectTypes.Undefined;
            CityDirName = string.Empty;
            ModelCatalogueDirName = string.Empty;
        }

        public int SpatialReferenceCode
        {
            get
            {
                // -1 stands for no spatial reference; otherwise the reference's factory code is
                // returned.
                if (SpatialReference == null)
                    return -1;
                return SpatialReference.FactoryCode;
            }
        }

        public ESRI.ArcGIS.Geometry.ISpatialReference SpatialReference { get; set; }

        public int DistanceSpatialReferenceCode
        {
            get
            {
                if (DistanceSpatialReference == null)
                    return -1;
                return DistanceSpatialReference.FactoryCode;
            }
        }

        public ESRI.ArcGIS.Geometry.ISpatialReference DistanceSpatialReference { get; set; }

        public ProjectTypes ProjectType { get; set; }

        /// <summary>
        /// Liczy domyślne domeny obu spatial reference
        /// </summary>
        /// <returns>Ekstent ustawionej domeny głównego systemu współrzędnych</returns>
        public float SetDefaultSpatialReferenceDomains()
        {
            float extent;
            // Both calls write to the same variable, so the distance reference's extent is
            // overwritten and only the main reference's value is returned.
            GeometryUtils.SetDefaultDomain(DistanceSpatialReference, out extent);
            GeometryUtils.SetDefaultDomain(SpatialReference, out extent);
            return extent;
        }
    }
}
