/*
 * Zooms the default map to the combined extent of its feature layers. Only layers with a valid
 * data source, a feature class and non-empty extents count. Each qualifying extent is copied,
 * projected into the map's spatial reference, and unioned into one envelope. If no layer
 * contributes, the envelope stays empty and the map is left unchanged. The command is enabled at
 * all times.
 */
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;

namespace Fog.Extension.Utilities
{
    /// <summary>
    /// Summary description for ZoomFullExtentCommand.
    /// </summary>
    public abstract class ZoomFullExtentCommand : FogMxCommand
    {
        public ZoomFullExtentCommand()
        {
            BitmapName = "Fog.Extension.Utilities.res.ZoomFullExtentBitmap.bmp";
            CommandName = "FOG_ZoomFullExtent";
            ResetCaptionMessageTooltip();
        }

        #region ICommand-Eigenschaften

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL, Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_CAPTION,
                                     Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_MESSAGE,
                                     Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_TOOLTIP);
        }

        #endregion

        #region Click-Ereignis

        protected override void OnClicked()
        {
            ZoomToFullExtent();
        }

        #endregion Click-Ereignis

        #region Enabled-Eigenschaft

        protected override bool IsEnabled()
        {
            // Enabled at all times, even without a project; with no qualifying layers a click
            // changes nothing.
            return true;
        }

        #endregion Enabled-Eigenschaft

        /// <summary>
        /// Zoom to tha maps full extent
        /// </summary>
        private void ZoomToFullExtent()
        {
            var map = Context.DefaultMapContext.Map;

            // Sum up all layer extensions
            IEnvelope extent = new EnvelopeClass();
            // Every unioned envelope is projected into this reference, so the result is in map
            // coordinates.
            extent.SpatialReference = map.SpatialReference;
            // Keeps only feature layers that also implement IGeoDataset, each paired with its
            // IFeatureLayer view for the checks below.
            var layers = from layer in Context.DefaultMapContext.GetLayers(ArcMapLayerType.Feature).OfType<IGeoDataset>()
                         select new
                                    {
                                        layer,
                                        featureLayer = layer as IFeatureLayer
                                    };
            // Skips invalid layers and layers whose feature class is missing or has a null or
            // empty extent.
            var validExtentLayers = from e in layers
                                    where e.featureLayer != null && e.featureLayer.Valid && e.featureLayer.FeatureClass != null
                                    where !GeometryUtils.IsNullOrEmpty(((IGeoDataset)e.featureLayer.FeatureClass).Extent)
                                    select e.layer;
            foreach (var layer in validExtentLayers)
            {
                // The layer's own extent is tested as well, separately from the feature class
                // extent filtered above.
                if (!GeometryUtils.IsNullOrEmpty(layer.Extent))
                {
                    // The copy is projected in place, so all envelopes are unioned in one
                    // coordinate system.
                    var envelope = GeometryUtils.CreateCopy(layer.Extent);
                    GeometryUtils.Project(envelope, extent.SpatialReference);
                    extent.Union(envelope);
                }
            }

            // Stays empty when no layer contributed, and then neither the extent nor the display
            // is touched.
            if (!GeometryUtils.IsNullOrEmpty(extent))
            {
                Context.DefaultMapContext.SetMapExtent(extent, 5);
                Context.DefaultMapContext.Refresh();
            }
        }
    }
}
