/*
 * Holds one fixing suggestion: the strategy, the feature class and OID it targets, and an area
 * relative to the greatest recipient. OID is -1 until it is set.
 */
using FOG.Interfaces;

namespace FOG.Project.Topology {

    public class FogTopologyErrorFixingInfo : IFogTopologyErrorFixingInfo {
        #region Constructors

        public FogTopologyErrorFixingInfo() {
            OID = -1;
        }

        #endregion

        #region Implementation of IFogTopologyErrorFixingInfo

        public IFogTopologyFeatureClass TopologyFeatureClass { get; set; }

        public IFogTopologyErrorCorrectionStrategy FixingStrategy { get; set; }

        public double AreaRelativeToGreatestRecipient { get; set; }

        public int OID { get; set; }

        #endregion
    }

}
