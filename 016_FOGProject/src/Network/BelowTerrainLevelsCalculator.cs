/*
 * Computes each manhole's binding level as the terrain raster value under it minus a fixed depth.
 * Prepare samples the raster once at every manhole location, in list order. GetManholeBindingLevel
 * then reads that profile by manhole index. It therefore relies on Prepare having run on the same
 * manhole list, with one profile point per location in input order.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Terrain;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Network
{
    public class BelowTerrainLevelsCalculator : NetworkManholeLevelsCalculator
    {
        public double BelowTerrainLevel { get; set; }
        public IRasterLayer SurfaceGrid { get; set; }

        public ISpatialReference MapSpatialReference
        {
            get;
            set;
        }

        List<FOG.Common.Terrain.GridTerrain.TerrainPoint> m_terrainLevels;
        public override void Prepare(IList<IManholeToCreate> manholes)
        {
            m_terrainLevels = new List<FOG.Common.Terrain.GridTerrain.TerrainPoint>();

            var terrain = new FOG.Common.Terrain.GridTerrain(SurfaceGrid, MapSpatialReference);

            List<IPoint> locations = new List<IPoint>(manholes.Count);
            for (int i = 0; i < manholes.Count; i++)
            {
                locations.Add(manholes[i].Location);
            }
            m_terrainLevels = terrain.GetProfileByGrid(locations);
        }

        public override double GetManholeBindingLevel(int manholeIndex)
        {
            // Throws until Prepare has filled the profile, or when the index lies beyond it.
            if (m_terrainLevels == null || manholeIndex >= m_terrainLevels.Count)
                throw new InvalidOperationException("Can't perform operation without preparing on valid raster layer");

            // The sampled point's Y is used as the level: Y 52.347, BelowTerrainLevel 2 and
            // Precision 2 give Math.Round(50.347, 2) = 50.35.
            return Math.Round(m_terrainLevels[manholeIndex].Y - BelowTerrainLevel, Precision);
        }
    }
}
