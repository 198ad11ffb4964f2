/*
 * Command that zooms the default map to the combined extent of its feature-backed layers. It keeps
 * only layers that implement IGeoDataset, are valid feature layers with a feature class, and whose
 * feature class extent is not null or empty. Each remaining layer's extent is copied, projected
 * into the map's spatial reference and merged into one envelope. If that envelope is not empty, it
 * is applied to the map with SetMapExtent and the value 5, and the map is refreshed. Otherwise the
 * view stays as it is. The command is always enabled.
 */
using FOG.Common;
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Extension
{
    /// <summary>
    /// Summary description for ZoomFullExtentCommand.
    /// </summary>
    [Guid("D978C348-DECB-4458-B88E-5720E31A215A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.ZoomFullExtent")]
    public sealed class ZoomFullExtentCommand : FOGMxCommand
    {
        #region Construction / destruction

        /// <summary>
        /// Gets or sets the program id.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.ZoomFullExtent";
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        public const string GUID = "D978C348-DECB-4458-B88E-5720E31A215A";

        /// <summary>
        /// Initializes a new instance of the ZoomFullExtentCommand class.
        /// </summary>
        public ZoomFullExtentCommand()
            : base()
        {
            BitmapName = "FOG.Extension.System.res.ZoomFullExtentBitmap.bmp";
            m_commandName = "FOG_ZoomFullExtent";
            ResetCategory();
            ResetCaptionMessageTooltip();
        }


        #endregion

        #region Methods
        /// <summary>
        /// Resets the captions, message and tooltips based on the current project type
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.ALL_TYPES,
                                     global::FOG.Extension.Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_CAPTION,
                                     global::FOG.Extension.Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_MESSAGE,
                                     global::FOG.Extension.Properties.Resources.ZOOM_FULL_EXTENT_COMMAND_TOOLTIP);
        }

        protected override void OnClicked()
        {
            ZoomToFullExtent();
        }

        protected override bool IsEnabled()
        {
            // Enabled whatever the project or map state; an empty map simply leads to no zoom.
            return true;
        }

        #endregion

        #region Utility methods


        private void ZoomToFullExtent()
        {
            IMap map = Context.DefaultMapContext.Map;

            // The envelope starts empty and carries the map's spatial reference, so every union
            // happens in map coordinates.
            IEnvelope fullExtent = new EnvelopeClass();
            fullExtent.SpatialReference = map.SpatialReference;

            // OfType keeps only layers implementing IGeoDataset; each is paired with its
            // IFeatureLayer cast, which is null for non-feature layers.
            var visibleLayers = from layer in Context.DefaultMapContext.GetLayers(ArcMapLayerType.ALL).OfType<IGeoDataset>()
                                select new
                                {
                                    layer,
                                    featureLayer = layer as IFeatureLayer
                                };

            // Keeps pairs whose layer is a feature layer marked Valid with a non-null feature
            // class; layer visibility is not tested here.
            var visibleFeatureLayers = from e in visibleLayers
                                       where (e.featureLayer != null && e.featureLayer.Valid && e.featureLayer.FeatureClass != null)
                                       select e;

            // This tests the feature class extent; the loop below separately tests the layer's own
            // extent before using it.
            var visibleFeatureLayerWithExtent = from e in visibleFeatureLayers
                                                where !(e.featureLayer.FeatureClass as IGeoDataset).Extent.IsNullOrEmpty()
                                                select e;

            var visibleLayersWithExtent = from e in visibleFeatureLayerWithExtent
                                          select e.layer;

            foreach (IGeoDataset layer in visibleLayersWithExtent)
            {
                if (!layer.Extent.IsNullOrEmpty())
                {
                    // Working on a copy means projection changes only this envelope and not the
                    // layer's extent.
                    IEnvelope extent = layer.Extent.CreateCopy<IEnvelope>();
                    GeometryUtils.Project(extent, fullExtent.SpatialReference);
                    // Union grows fullExtent to cover both envelopes. For example, (0,0)-(10,10)
                    // merged with (5,5)-(20,8) gives (0,0)-(20,10). The first union into the empty
                    // envelope yields the layer extent itself.
                    fullExtent.Union(extent);
                }
            }

            // If no layer qualified, the envelope is still empty and the map extent is left
            // unchanged.
            if (!fullExtent.IsNullOrEmpty())
            {
                Context.DefaultMapContext.SetMapExtent(fullExtent, 5);
                Context.DefaultMapContext.Refresh();
            }

        }

        #endregion

    }
}
