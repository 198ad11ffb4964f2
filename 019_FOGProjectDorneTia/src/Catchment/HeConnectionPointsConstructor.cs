/*
 * Sets up HE connection point construction. The batch constructor is given the same single-point
 * constructor instance, so batch and single builds share one implementation. The default
 * parameters are the HE-specific type.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.DorneTia.Catchment.Construction;
using FOG.Project.Structure;

namespace FOG.Project.DorneTia.Catchment
{
    public class HeConnectionPointsConstructor : FogConnectionPointsConstructor
    {
        public HeConnectionPointsConstructor()
        {
            SingleConstructor = new HeSingleConnectionPointConstructor();
            BatchConstructor = new HeBatchConnectionPointConstructor {SingleConstructor = SingleConstructor};
        }

        public override IFogConnectionPointConstructionParameters CreateDefaultParameters()
        {
            return new HeConnectionPointConstructionParameters();
        }
    }
}
