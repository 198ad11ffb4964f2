/*
 * Extends result-layer info with the feature class name, the dynamic value's name and code, and
 * flags for absolute values and live-link values.
 */
namespace FOG.Interfaces
{
    public interface IFOGDynamicResultLayerInfo : IFogResultLayerInfo
    {
        string FeatureClassName { get; set; }
        string DynamicValueName { get; set; }
        int DynamicValueCode { get; set; }
        bool UseAbsoluteValues { get; set; }
        bool IsLiveLinkValues { get; set; }
    }
}
