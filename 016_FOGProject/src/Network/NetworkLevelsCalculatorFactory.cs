/*
 * Builds NetworkLevelsCalculator instances, each pairing a manhole level calculator with an
 * existing-pipe binder. The interpolation variant derives a precise slope from the path's start
 * level, end level and total length, and binds the path's end manholes to those levels. The
 * terrain variant places manholes a fixed depth below a raster, and the dummy variant yields NaN
 * levels. The protected virtual methods let a subclass swap the binder. None of the variants sets
 * Precision, so it stays 0 unless the caller sets it.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common.Terrain;
using FOG.Interfaces;

namespace FOG.Project.Network
{
    public class NetworkLevelsCalculatorFactory
    {
        public NetworkLevelsCalculator CreateFromToInterpolationLevelsCalculator(INewNetworkPathParameters parameters, FogNetworkSlopeCalculator slopeCalculator)
        {
            var totalLength = parameters.TotalLength;
            // The slope is computed from TotalLength, while the distances it is later multiplied
            // by come from summing PipeLengths.
            var preciseSlope = slopeCalculator.CalculateSlopePrecise(parameters.StartLevel, parameters.EndLevel, totalLength);
            var manholeLevelCalculator = new FromToInterpolationLevelsCalculator() { StartLevel = parameters.StartLevel, EndLevel = parameters.EndLevel, PreciseSlope = preciseSlope, PipeLengths = parameters.PipeLengths };

            var existingPipeBindingCalculator = CreateFromToInterpolationPipeBinding(parameters);
            var result = new NetworkLevelsCalculator()
                            {
                                ManholeLevelCalculator = manholeLevelCalculator,
                                ExistingPipeBinder = existingPipeBindingCalculator
                            };

            return result;
        }

        protected virtual NetworkExistingPipeBindingCalculator CreateFromToInterpolationPipeBinding(INewNetworkPathParameters parameters)
        {
            // Uses the same start and end levels as the manhole calculator, so the first and last
            // manholes bind pipes at those levels with planned status.
            var result = new NetworkStartEndRedefiningExistingPipeBindingCalculator() { StartLevel = parameters.StartLevel, EndLevel = parameters.EndLevel };

            return result;
        }

        public NetworkLevelsCalculator CreateBelowTerrainLevelsCalculator(INewNetworkPathParameters parameters, IRasterLayer rasterLayer, ISpatialReference mapSpatialReference)
        {
            var manholeLevelCalculator = new BelowTerrainLevelsCalculator() { BelowTerrainLevel = parameters.BelowTerrain, SurfaceGrid = rasterLayer, MapSpatialReference = mapSpatialReference };
            var existingPipeBindngCalculator = CreateBellowTerrainPipeBinding();

            var result = new NetworkLevelsCalculator()
                            {
                                ManholeLevelCalculator = manholeLevelCalculator,
                                ExistingPipeBinder = existingPipeBindngCalculator
                            };

            return result;
        }

        protected virtual NetworkExistingPipeBindingCalculator CreateBellowTerrainPipeBinding()
        {
            // A plain binder with TopManholePipeBinding left false, so pipes bind at each
            // manhole's bottom level and status.
            return new NetworkExistingPipeBindingCalculator();
        }

        public NetworkLevelsCalculator CreateDummyCalculator()
        {
            var manholeLevelCalculator = new DummyManholeLevelsCalculator();
            var existingPipeBindngCalculator = new NetworkExistingPipeBindingCalculator();

            var result = new NetworkLevelsCalculator() { ManholeLevelCalculator = manholeLevelCalculator, ExistingPipeBinder = existingPipeBindngCalculator };
            return result;
        }
    }
}
