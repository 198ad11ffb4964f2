using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Common
{
    public partial class MapContext
    {
        /// <summary>
        /// Adds the element at the top of the graphics container (zOrder 0).
        /// </summary>
        public void AddElement(IElement element)
        {
            AddElement(element, 0);
        }

        private partial class FeatureFlasher
        {
            /// <summary>
            /// Brings the feature into view (zoomed to it with the border when Zoom is set, else
            /// only centred on it) and flashes it once the view has been drawn again.
            /// </summary>
            internal void FindAndFlash(IFeature feature)
            {
                m_featureGeometry = feature.ShapeCopy;
                m_featureOid = feature.OID;

                if (Zoom)
                {
                    m_context.SetMapExtent(m_featureGeometry.Envelope, (int)BorderPercentage);
                }
                else
                {
                    m_context.SetMapLocation(m_featureGeometry);
                }

                m_afterDrawEventHandler = AfterDrawEventHandler;
                ((IActiveViewEvents_Event)m_context.ActiveView).AfterDraw += m_afterDrawEventHandler;
                m_context.ActiveView.Refresh();
            }
        }
    }
}
