/*
 * Checks a geo feature layer and returns a layer validation result, given a progress bar passed as
 * trackCancel.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGLayerValidator.
  /// </summary>
  public interface IFogLayerValidator
  {
    ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel);
  }
}
