/*
 * Mirrors a longitudinal profile from an IProfileMirrorSource into its own
 * LongitudinalProfileContext, like the display element, but draws through the bitmap-based base
 * class. Draw gets a target rectangle for the display, stores it as the work area's device port,
 * and hands off to DrawViaPictureElement. DrawToCustomRectangle renders the work area onto a
 * System.Drawing Graphics, optionally switching it to pixel units. Setting MirrorSource subscribes
 * to the source's events and loads data at once; the two synchronization flags then gate whether
 * later events reload data or physical ports. Clone, Assign, Load and Save carry the two flags on
 * top of the base values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using FOG.GraphControls.Controls.Layout.Base;
using FOG.GraphControls.WorkArea;
using FOG.Interfaces;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using GraphicsUnit = System.Drawing.GraphicsUnit;

#pragma warning disable 1591

namespace FOG.GraphControls.Controls.Layout
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("E7F80527-7D37-47d4-9D74-057CCDB58247")]
    [ProgId("FOG.GraphControls.Controls.Layout.LongitudinalProfileIndependentElement")]
    public class LongitudinalProfileIndependentElement : BaseLongitudinalProfileBitmapElement, IIndependentProfileGraphicElement
    {
        /// <summary>
        /// Null until MirrorSource is set; while it is null, Draw skips the profile.
        /// </summary>
        private IProfileMirrorSource m_profileMirrorSource;
        private bool m_synchronizedByDataset;
        private bool m_synchronizedByExtent;

        /// <summary>
        /// Per-element context holding the work area and loaded datasets that rendering reads.
        /// </summary>
        private LongitudinalProfileContext m_profileContext = new LongitudinalProfileContext();
        // ReSharper disable InconsistentNaming
        public LongitudinalProfileIndependentElement()
            // ReSharper restore InconsistentNaming
        {
        }


        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {

            if (m_profileMirrorSource != null)
            {
                Rectangle rectangleToDraw = GetTargetRectangle(display);
                // The device port is set to the target rectangle before drawing, so the work
                // area's device coordinates match it.
                m_profileContext.WorkArea.ViewPorts.DevicePort = rectangleToDraw;

                DrawViaPictureElement(display, rectangleToDraw, trackCancel);
            }

            base.Draw(display, trackCancel);
        }

        /// <summary>
        /// Prepares the Graphics, then resizes and draws the work area through a
        /// SimpleGraphicsDrawer, and finally resets PixelOffsetMode to None.
        /// </summary>
        protected override void DrawToCustomRectangle(Graphics graphics, Rectangle rectangleToDraw,bool scaleSymbols)
        {
            WorkArea.WorkArea workArea = m_profileContext.WorkArea;

            PrepareGraphics(graphics, scaleSymbols);

            // The scaleSymbols choice is forwarded so the drawer and the Graphics setup agree.
            ISimpleDrawer drawer = new SimpleGraphicsDrawer(graphics)
                                       { ScaleSymbolsAccordingToUnits = scaleSymbols };
            workArea.Resize(rectangleToDraw, drawer);
            workArea.Draw(drawer);

            graphics.PixelOffsetMode = PixelOffsetMode.None;
        }

        private static void PrepareGraphics(Graphics graphics, bool scaleSymbols)
        {
            GraphicsUnit u = graphics.PageUnit;
            graphics.PageUnit = u;
            // Antialiasing is off and compositing is left at its default.
            graphics.SmoothingMode = SmoothingMode.None;
            graphics.CompositingQuality = CompositingQuality.Default;
            // Without symbol scaling, the page unit becomes pixels at scale 1, so sizes are device
            // pixels; with scaling, the existing page unit and scale are kept.
            if (!scaleSymbols)
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.PageScale = 1;
            }
            // The surface is cleared to white before the profile is drawn.
            graphics.Clear(Color.White);
        }

        #region IClone
        public override void Assign(IClone src)
        {
            base.Assign(src);

            if (src is LongitudinalProfileIndependentElement)
            {
                var clone = (LongitudinalProfileIndependentElement)src;

                // src's flags are assigned through this element's setters, so a flag turning on
                // reloads data if this element has a mirror source.
                SynchronizeByDataset = clone.SynchronizeByDataset;
                SynchronizeByExtent = clone.SynchronizeByExtent;
            }
        }

        public override IClone Clone()
        {
            var clone = base.Clone() as LongitudinalProfileIndependentElement;
            if (clone == null)
            {
                return null;
            }

            // The fresh clone has no mirror source, so only the flag values are stored and no data
            // is loaded.
            AssignCurrentValuesToElement(clone);

            return clone;
        }

        private void AssignCurrentValuesToElement(LongitudinalProfileIndependentElement profileElement)
        {
            profileElement.SynchronizeByDataset = SynchronizeByDataset;
            profileElement.SynchronizeByExtent = SynchronizeByExtent;
        }

        protected override BaseLongitudinalProfileElement InstantiateClone()
        {
            // Supplies base Clone with an instance of this type.
            return new LongitudinalProfileIndependentElement();
        }
        #endregion

        #region IPersistVariant
        public override void Load(IVariantStream stream)
        {
            // I don't know how ArcMap implement this method, so in order to avoid some random exceptions I don't want to read more properties
            // than i can, this is the reason for which we use a try-catch.
            base.Load(stream);

            try
            {
                // Read after the base values, straight into the fields, so no reload is triggered;
                // a failed read leaves the remaining flag unchanged.
                m_synchronizedByDataset = Convert.ToBoolean(stream.Read());
                m_synchronizedByExtent = Convert.ToBoolean(stream.Read());
            }
            catch
            {
                // ignored
            }
        }

        public override void Save(IVariantStream stream)
        {
            base.Save(stream);

            try
            {
                // Appended after the base values, in the order Load reads them.
                stream.Write(m_synchronizedByDataset);
                stream.Write(m_synchronizedByExtent);
            }
            catch
            {
                // ignored
            }
        }
        #endregion

        public bool SynchronizeByDataset
        {
            get { return m_synchronizedByDataset; }
            set
            {
                // Reloads only on a false-to-true change; turning the flag off keeps the data
                // already loaded.
                var callUpdate = !m_synchronizedByDataset && value;

                m_synchronizedByDataset = value;

                if (callUpdate && m_profileMirrorSource != null)
                {
                    InitializeElementWithDataset(false);
                }
            }
        }

        public bool SynchronizeByExtent
        {
            get { return m_synchronizedByExtent; }
            set
            {
                // On the same transition, the source's current physical domains are copied in.
                var callUpdate = !m_synchronizedByExtent && value;

                m_synchronizedByExtent = value;

                if (callUpdate && m_profileMirrorSource != null)
                {
                    SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
                }
            }
        }

        public IProfileMirrorSource MirrorSource
        {
            get { return m_profileMirrorSource; }
            set
            {
                if (m_profileMirrorSource != null)
                {
                    // The old source's handlers are detached before switching.
                    m_profileMirrorSource.DatasetModified -= OnSourceDatasetModified;
                    m_profileMirrorSource.DatasetReplaced -= OnSourceDatasetReplaced;
                    m_profileMirrorSource.PhysicalExtentChanged -= OnSourcePhysicalExtentChanged;
                }

                m_profileMirrorSource = value;

                // The new value is dereferenced, so it must not be null.
                m_profileMirrorSource.DatasetModified += OnSourceDatasetModified;
                m_profileMirrorSource.DatasetReplaced += OnSourceDatasetReplaced;
                m_profileMirrorSource.PhysicalExtentChanged += OnSourcePhysicalExtentChanged;

                // A new source loads immediately with a zoom to all, then its current physical
                // domains are applied on top.
                InitializeElementWithDataset(false);
                SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
            }
        }

        public IProfileDrawersFactory DrawersFactory
        {
            set { m_profileContext.DrawersFactory = value; }
        }


        private void OnSourcePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            // Extent changes are ignored unless synchronizing by extent; otherwise the ports are
            // updated and a refresh is requested.
            if (!SynchronizeByExtent)
            {
                return;
            }

            SetNewPhysicalPorts(currentPhysicalDomains);
            m_profileMirrorSource.RequestRefresh();
        }


        private void SetNewPhysicalPorts(IDomain2dCollection currentPhysicalDomains)
        {
            // Assigns the domains as given, with no null check.
            m_profileContext.WorkArea.ViewPorts.PhysicalPorts = currentPhysicalDomains;
        }

        private void OnSourceDatasetReplaced()
        {
            if (!SynchronizeByDataset)
            {
                return;
            }

            InitializeElementWithDataset(false);
            m_profileMirrorSource.RequestRefresh();
        }

        private void OnSourceDatasetModified(bool keepExtent)
        {
            if (!SynchronizeByDataset)
            {
                return;
            }

            InitializeElementWithDataset(keepExtent);
            m_profileMirrorSource.RequestRefresh();
        }

        private void InitializeElementWithDataset(bool keepExtent)
        {
            // Captured before loading so keepExtent can restore them.
            IDomain2dCollection currentPhysicalPorts = m_profileContext.WorkArea.ViewPorts.PhysicalPorts;
            // Both source datasets are dereferenced to clone them, so the source must supply
            // non-null ProfileDataset and BackgroundProfileDataset.
            ILongitudinalProfileDataset dataset  =
                SynchronizeByDataset ? m_profileMirrorSource.ProfileDataset.ShallowClone() : m_profileMirrorSource.ProfileDataset.Clone();

            ILongitudinalProfileDataset backgroundDataset =
                SynchronizeByDataset ? m_profileMirrorSource.BackgroundProfileDataset.ShallowClone() : m_profileMirrorSource.BackgroundProfileDataset.Clone();

            // Only a separate copy is converted, never the source's own dataset object.
            if (dataset != m_profileMirrorSource.ProfileDataset)
            {
                dataset.ConvertToLayoutDataset();
            }

            m_profileContext.Settings = m_profileMirrorSource.Settings;
            m_profileContext.LoadData(dataset);
            m_profileContext.LoadBackgroundData(backgroundDataset);

            // keepExtent restores the captured ports; otherwise ZoomAll fits the view to the new
            // data.
            if (keepExtent)
            {
                SetNewPhysicalPorts(currentPhysicalPorts);
            }
            else
            {
                m_profileContext.ZoomAll();
            }
        }
    }
}
