/*
 * Runs a subnetworks detector over the given layer, passing it the progress bar and this
 * validator's Structure. It reports the detector's subnetwork count as the invalid-item count, and
 * sets AbleToValidate from whether the detector could update the layer.
 */
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;

namespace FOG.Project.Validation.Layers
{
    public class FogNetworkSubnetworksValidator : FogErrorLayerValidator
    {
        #region Public methods

        public override ILayerValidationResult ValidateLayer(IGeoFeatureLayer featureLayer, IFogProgressBar trackCancel)
        {
            var detector = new SubnetworksDetector()
            {
                ProgressBar = trackCancel,
                Structure = Structure
            };

            bool ableToValidate = detector.UpdateSubnetworksLayer(featureLayer);

            return new LayerValidationResult()
            {
                InvalidItemsCount = detector.SubnetworksCount,
                AbleToValidate = ableToValidate
            };
        }

        #endregion
    }
}
