/*
 * Draws a longitudinal-profile layout element by handing the drawing to an attached graph
 * provider, through the picture-element path of the bitmap base class. Draw uses that path only
 * while a provider is set, and always calls base.Draw afterwards. Clone and Assign copy only the
 * provider reference, so an element and its copies share one provider object.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

using FOG.Interfaces;

using FOG.GraphControls.Controls.Layout.Base;

namespace FOG.GraphControls.Controls.Layout
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.GraphControls.Controls.Layout.LongitudinalProfileElement")]
    [Guid("F9C018F3-384E-4582-80DA-544A3C9E47A6")]
    public class LongitudinalProfileSimpleMirrorElement : BaseLongitudinalProfileBitmapElement, ISimpleMirrorProfileGraphicElement, IProfileGraphicElement
    {
        // Fields

        private IFOGGraphProvider m_graphProvider;

        // Methods
        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {
            // Without a provider nothing is rendered through the picture element, but the base
            // drawing below still runs.
            if (m_graphProvider != null)
            {
                Rectangle rect = base.GetTargetRectangle(display);
                base.DrawViaPictureElement(display, rect, trackCancel);
            }
            base.Draw(display, trackCancel);
        }

        protected override void DrawToCustomRectangle(Graphics graphics, Rectangle fontScaledTargetDeviceRectangle, bool scaleSymbols)
        {
            
            // Needs a provider to be set: the provider paints the profile straight into the given
            // graphics, inside the font-scaled device rectangle.
            m_graphProvider.DrawToCustomRectangle(graphics, fontScaledTargetDeviceRectangle, scaleSymbols);

        }

        public override void Assign(IClone src)
        {
            base.Assign(src);
            if (src is LongitudinalProfileSimpleMirrorElement)
            {
                LongitudinalProfileSimpleMirrorElement test = src as LongitudinalProfileSimpleMirrorElement;
                // Only the reference is copied, so both elements point at the same provider.
                this.ProfileProvider = test.ProfileProvider;
            }
        }

        public override IClone Clone()
        {
            LongitudinalProfileSimpleMirrorElement src = base.Clone() as LongitudinalProfileSimpleMirrorElement;
            // If base.Clone returns an object that is not this type, the as-cast yields null and
            // no clone is returned.
            if (src == null)
            {
                return null;
            }
            src.ProfileProvider = this.ProfileProvider;
            return src;
        }

        protected override BaseLongitudinalProfileElement InstantiateClone()
        {
            return (BaseLongitudinalProfileElement) new LongitudinalProfileSimpleMirrorElement();
        }

        // Properties
        public IFOGGraphProvider ProfileProvider
        {
            get
            {
                return m_graphProvider;
            }
            set
            {
                m_graphProvider = value;
                if (m_graphProvider != null)
                {
                    // Each assignment of a non-null provider subscribes OnProfilePictureChanged to
                    // that provider's GraphChanged event.
                    m_graphProvider.GraphChanged += OnProfilePictureChanged;
                }
            }
        }

        // Handlers
        private void OnProfilePictureChanged()
        {
        }
    }
}
