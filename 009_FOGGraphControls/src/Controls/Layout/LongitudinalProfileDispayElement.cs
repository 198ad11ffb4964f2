/*
 * Draws a longitudinal profile straight onto an ArcObjects display, mirroring the datasets,
 * settings and physical extents of an IProfileMirrorSource into its own private
 * LongitudinalProfileContext. Setting MirrorSource subscribes to three source events and loads
 * data and physical ports immediately. After that, the SynchronizeByDataset and
 * SynchronizeByExtent flags decide whether those events reload this element and request a refresh
 * from the source. Draw sizes the work area from the element envelope, optionally deriving its
 * width from a layout X-axis scale. ConvertToGraphics runs the same resize-then-draw path through
 * a drawer that builds graphics in the view's container. Clone, Assign, Load and Save extend the
 * base with the two flags.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.GraphControls.Controls.Layout.Base;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using System.Drawing;
using FOG.GraphControls.WorkArea;



namespace FOG.GraphControls.Controls.Layout
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Guid("ACE6F766-C7E4-47ff-9258-2EEC67BC63E2")]
    [ProgId("FOG.GraphControls.Controls.Layout.LongitudinalProfileDispayElement")]
    public class LongitudinalProfileDispayElement : BaseLongitudinalProfileElement,
        IIndependentProfileGraphicElement, IConvertableToGraphics
    {
        /// <summary>
        /// Owned by this element: MirrorSource and the sync handlers load data into it, and Draw
        /// and ConvertToGraphics render from it.
        /// </summary>
        private readonly LongitudinalProfileContext m_profileContext = new LongitudinalProfileContext();
        /// <summary>
        /// Null until MirrorSource is set; while it is null, Draw skips the profile and turning a
        /// flag on loads nothing.
        /// </summary>
        private IProfileMirrorSource m_profileMirrorSource;
        private bool m_synchronizedByDataset;
        private bool m_synchronizedByExtent;

        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {
            // A device context handle is also required; with hDC 0, only base.Draw runs.
            if (m_profileMirrorSource != null && display.hDC != 0)
            {
                var rectangle = Geometry.Envelope;

                // We must set the dimensions of the work area based on how was the map when the element was added to the layout.
                WorkArea.WorkArea workArea = m_profileContext.WorkArea;
                if (((IProfileLayoutWorkAreaSettings)workArea.Settings).UseXAxisScaleToLayout.Value)
                {
                    // For example: The user added the profile to the layout with a scale of 1:100, so the laytoutXAxisScale.Value will be 100
                    int layoutXAxisScale = ((IProfileLayoutWorkAreaSettings)workArea.Settings).XAxisScaleToLayout.Value;
                    // It's a standard unit conversion
                    double meterinolayout = CommonUtils.ConvertUnit(1, esriUnits.esriMeters, display.DisplayTransformation.Units);
                    // It's the inverse of the scale factor. When we divide the layout width by this factor we get the work area width for the profile
                    double scaleFactor = rectangle.Width / meterinolayout * layoutXAxisScale;

                    // The work area width is overwritten only when the setting is on; otherwise it
                    // keeps its current width.
                    workArea.WidthInInternalMeters = scaleFactor;
                }

                // Resize must run before Draw so the work area matches the drawer's pixel extent;
                // the drawer is disposed once drawing ends.
                using (ISimpleDrawer drawer = new SimpleEsriDisplayDrawer(display, rectangle))
                {
                    Rectangle rectangleToDraw = ((BaseEsriDisplayDrawer) drawer).ExtentForDrawers;
                    workArea.Resize(rectangleToDraw, drawer);
                    workArea.Draw(drawer);
                }
            }
            // base.Draw runs whether or not the profile was drawn.
            base.Draw(display, trackCancel);
        }


        #region IClone
        public override void Assign(IClone src)
        {
            // The base copies name, type, geometry, scale, spatial reference and border before the
            // flags are copied.
            base.Assign(src);

            if (src is LongitudinalProfileDispayElement)
            {
                var clone = (LongitudinalProfileDispayElement)src;

                // Called on the source with this element as the target, so src's flags are
                // assigned through this element's setters, which reload data when a flag turns on
                // and this element already has a mirror source.
                clone.AssignCurrentValuesToElement(this);
            }
        }

        public override IClone Clone()
        {
            // base.Clone creates the instance through InstantiateClone and copies the base values.
            var clone = base.Clone() as LongitudinalProfileDispayElement;
            if (clone == null)
            {
                return null;
            }

            // The new clone has no mirror source, so setting its flags only stores them and loads
            // no data; MirrorSource itself is not copied.
            AssignCurrentValuesToElement(clone);

            return clone;
        }

        private void AssignCurrentValuesToElement(LongitudinalProfileDispayElement profileElement)
        {
            profileElement.SynchronizeByDataset = SynchronizeByDataset;
            profileElement.SynchronizeByExtent = SynchronizeByExtent;
        }

        protected override BaseLongitudinalProfileElement InstantiateClone()
        {
            // Supplies base Clone with an instance of this type.
            return new LongitudinalProfileDispayElement();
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
                // Read after the base's eight values, straight into the fields, so loading
                // triggers no reload; a failed read leaves the remaining flag unchanged.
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
                // Appended after the base values, in the same order Load reads them.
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
                // Reloads only on a false-to-true change; turning the flag off, or setting true
                // again, keeps the data already loaded.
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
                var callUpdate = !m_synchronizedByExtent && value;

                m_synchronizedByExtent = value;

                if (callUpdate && m_profileMirrorSource != null)
                {
                    // On the same false-to-true change, the source's current physical domains are
                    // copied into the work area.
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
                    // Handlers are detached from the previous source first, so it stops driving
                    // this element.
                    m_profileMirrorSource.DatasetModified -= OnSourceDatasetModified;
                    m_profileMirrorSource.DatasetReplaced -= OnSourceDatasetReplaced;
                    m_profileMirrorSource.PhysicalExtentChanged -= OnSourcePhysicalExtentChanged;
                }

                m_profileMirrorSource = value;

                // The new value is dereferenced here, so it must not be null.
                m_profileMirrorSource.DatasetModified += OnSourceDatasetModified;
                m_profileMirrorSource.DatasetReplaced += OnSourceDatasetReplaced;
                m_profileMirrorSource.PhysicalExtentChanged += OnSourcePhysicalExtentChanged;

                // A new source is loaded at once regardless of the flags: ZoomAll first, then the
                // source's current physical domains are applied on top.
                InitializeElementWithDataset(false);
                SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
            }
        }

        public IProfileDrawersFactory DrawersFactory
        {
            // Write-only; the factory is passed straight to the context.
            set { m_profileContext.DrawersFactory = value; }
        }


        private void OnSourcePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            // Extent changes from the source are ignored unless synchronizing by extent.
            if (!SynchronizeByExtent)
            {
                return;
            }

            SetNewPhysicalPorts(currentPhysicalDomains);
            // After the ports are updated, the source is asked for a refresh.
            m_profileMirrorSource.RequestRefresh();
        }


        private void SetNewPhysicalPorts(IDomain2dCollection currentPhysicalDomains)
        {
            if (currentPhysicalDomains == null)
            {
                // Null domains leave the current physical ports unchanged.
                return;
            }

            m_profileContext.WorkArea.ViewPorts.PhysicalPorts = currentPhysicalDomains;
        }

        private void OnSourceDatasetReplaced()
        {
            if (!SynchronizeByDataset)
            {
                return;
            }

            // A replaced dataset is always reloaded with a zoom to all.
            InitializeElementWithDataset(false);
            m_profileMirrorSource.RequestRefresh();
        }

        private void OnSourceDatasetModified(bool keepExtent)
        {
            if (!SynchronizeByDataset)
            {
                return;
            }

            // keepExtent comes from the source event and decides whether the current view ports
            // survive the reload.
            InitializeElementWithDataset(keepExtent);
            m_profileMirrorSource.RequestRefresh();
        }

        private void InitializeElementWithDataset(bool keepExtent)
        {
            // Captured before loading so they can be restored when keepExtent is true.
            IDomain2dCollection currentPhysicalPorts = m_profileContext.WorkArea.ViewPorts.PhysicalPorts;
            // A synchronized element takes a shallow clone and an unsynchronized one a full Clone;
            // a missing source dataset gives null.
            ILongitudinalProfileDataset dataset = m_profileMirrorSource.ProfileDataset != null
                                                      ? SynchronizeByDataset ? m_profileMirrorSource.ProfileDataset.ShallowClone() : m_profileMirrorSource.ProfileDataset.Clone()
                                                      : null;
            ILongitudinalProfileDataset backgroundDataset = m_profileMirrorSource.BackgroundProfileDataset != null
                                                      ? SynchronizeByDataset ? m_profileMirrorSource.BackgroundProfileDataset.ShallowClone() : m_profileMirrorSource.BackgroundProfileDataset.Clone()
                                                      : null;

            // Without a main dataset nothing is loaded, even if a background dataset exists.
            if (dataset == null)
            {
                return;
            }

            // Conversion applies only when the clone is a different object from the source's
            // dataset, so the source's own dataset is not converted.
            if (dataset != m_profileMirrorSource.ProfileDataset)
            {
                dataset.ConvertToLayoutDataset();
            }



            // The context takes the same settings object that the source exposes.
            m_profileContext.Settings = m_profileMirrorSource.Settings;
            m_profileContext.LoadData(dataset);
            m_profileContext.LoadBackgroundData(backgroundDataset);

            if (keepExtent)
            {
                // keepExtent restores the captured ports; otherwise ZoomAll fits the view to the
                // loaded data.
                SetNewPhysicalPorts(currentPhysicalPorts);
            }
            else
            {
                m_profileContext.ZoomAll();
            }
        }

        #region IConvertableToGraphics Members
        /// <summary>
        /// Uses the same resize-then-draw path as Draw but without the X-axis scale step, and does
        /// nothing without a mirror source.
        /// </summary>
        public void ConvertToGraphics(IActiveView activeView, IConvertToGraphicsSettings settings)
        {
            if (m_profileMirrorSource != null)
            {
                IEnvelope envelope = Geometry.Envelope;
                
                WorkArea.WorkArea workArea = m_profileContext.WorkArea;

                // StartDrawing and FinishDrawing are paired through try/finally, so FinishDrawing
                // runs even when drawing throws; no screen cache is used.
                activeView.ScreenDisplay.StartDrawing(0, (short)esriScreenCache.esriNoScreenCache);
                try
                {
                    // The drawer receives the view as its graphics container, together with the
                    // caller's construction settings.
                    using (ISimpleDrawer drawer
                        = new SimpleEsriDisplayConstructorDrawer(activeView.ScreenDisplay, envelope)
                              {
                                  GraphicsContainer = (IGraphicsContainer)activeView,
                                  GraphicConstructionSettings = settings
                              })
                    {
                        Rectangle rectangleToDraw = ((BaseEsriDisplayDrawer) drawer).ExtentForDrawers;
                        workArea.Resize(rectangleToDraw, drawer);
                        workArea.Draw(drawer);
                    }
                }
                finally
                {
                    activeView.ScreenDisplay.FinishDrawing();
                }
            }
        }

        #endregion
    }
}
