/*
 * One fixing suggestion: the feature class and OID involved, the strategy behind it, and an area
 * ratio against the greatest recipient.
 */
namespace FOG.Interfaces
{
    public interface IFogTopologyErrorFixingInfo
    {
        IFogTopologyFeatureClass TopologyFeatureClass { get; }
        IFogTopologyErrorCorrectionStrategy FixingStrategy { get; }
        double AreaRelativeToGreatestRecipient { get; }
        int OID { get; }
    }
}
