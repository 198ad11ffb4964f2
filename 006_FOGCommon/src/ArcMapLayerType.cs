/*
 * Enumerates ArcMap layer kinds; Feature, FogMappedFeatureLayer and FeatureLayers share
 * FeatureLayer's value and All shares Any's, so each pair compares equal.
 */
using System.Windows.Forms;

namespace FOG.Common
{
  /// <summary>
  /// Enumeration defining layer types in ArcMap
  /// </summary>
  public enum ArcMapLayerType
  {
    Any,
    DataLayer,
    FeatureLayer,
    GeoFeatureLayer,
    GraphicsLayer,
    GroupLayer,
    // other spellings the callers use
    Feature = FeatureLayer,
    FogMappedFeatureLayer = FeatureLayer,
    FeatureLayers = FeatureLayer,
    All = Any
  }
}
