/*
 * Base for topology fixing strategies. It holds the spatial reference and caches a strategy works
 * with, and makes subclasses supply both the suggestion pass and the corrector that carries it
 * out.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    public abstract class FogTopologyErrorCorrectionStrategy : IFogTopologyErrorCorrectionStrategy
    {
        public ISpatialReference CalculationSpatialReference { get; set; }
        public IFogAreaCacheForTopology InvolvedFogAreasCacheForTopology { get; set; }
        public IFogTopologyInvolvedItemsCache FogTopologyInvolvedItems { get; set; }
        public string Name { get; protected set; }

        public abstract void AddErrorFixingSuggestions ( IFogTopologyErrors errors, IFogProgressBar progressBar );

        public abstract IFogTopologyErrorCorrector CreateErrorCorrector ();

        /// <summary>
        /// Non-areal shapes such as points or lines give 0. The area is taken after projecting into
        /// the calculation spatial reference and is made non-negative with Math.Abs.
        /// </summary>
        protected double GetShapeAreaInCalculationUnits ( IGeometry shape, ISpatialReference calculationSpatialReference )
        {
            if ( shape is IArea ) {
                shape = GeometryUtils.CopyAndProject ( shape, calculationSpatialReference );
                var area = ( (IArea)shape ).Area;
                return Math.Abs ( area );
            }
            return 0.0;
        }
    }
}
