/*
 * Three abstract layout elements that show a longitudinal profile on a page. The two independent
 * kinds each own a LongitudinalProfileContext whose WorkArea is loaded from an
 * IProfileMirrorSource. Setting MirrorSource subscribes the element to the source's dataset and
 * extent events, and the SynchronizeByDataset and SynchronizeByExtent flags decide whether those
 * events reload the data or copy the physical ports before the element asks the source to refresh.
 * LongitudinalProfileIndependentElement renders its work area into a bitmap through a
 * System.Drawing Graphics, while LongitudinalProfileDispayElement draws straight onto the ArcGIS
 * display and can also turn its drawing into graphic elements.
 * LongitudinalProfileSimpleMirrorElement keeps no profile data and has an IFOGGraphProvider paint
 * the bitmap.
 */
using System;
using System.Drawing;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Common;
using FOG.GraphControls;
using FOG.GraphControls.Controls.Layout;
using FOG.GraphControls.Controls.Layout.Base;
using FOG.GraphControls.WorkArea;

namespace Fog.Extension.Customization.LongitudinalProfile
{
    /// <summary>
    /// Bitmap-based element with its own copy of the profile, refreshed from a mirror source
    /// according to the two synchronization flags.
    /// </summary>
    public abstract class LongitudinalProfileIndependentElement :
            BaseLongitudinalProfileBitmapElement, IIndependentProfileGraphicElement
    {
        /// <summary>
        /// Null until MirrorSource is set; Draw and the flag setters skip all source work while it
        /// is null.
        /// </summary>
        private IProfileMirrorSource m_profileMirrorSource;
        /// <summary>
        /// Holds the work area, settings and loaded datasets that this element draws; it is created
        /// with the element and never replaced.
        /// </summary>
        private LongitudinalProfileContext m_profileContext = new LongitudinalProfileContext();

        /// <summary>
        /// Backing fields for the flags; Load writes them directly, so reading a stored element
        /// does not trigger a reload the way the public setters can.
        /// </summary>
        private bool m_synchronizedByDataset;
        private bool m_synchronizedByExtent;

        public LongitudinalProfileIndependentElement() : base()
        {
        }

        
        /// <summary>
        /// Draws only once a mirror source is attached, and sets the device port to the target
        /// rectangle before the bitmap is produced. This keeps the work area's view ports in step
        /// with the area that DrawViaPictureElement renders into. base.Draw runs in every case.
        /// </summary>
        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {
            if (m_profileMirrorSource != null)
            {
                Rectangle targetRectangle = GetTargetRectangle(display);
                
                m_profileContext.WorkArea.ViewPorts.DevicePort = targetRectangle;
                DrawViaPictureElement(display, targetRectangle, trackCancel);
            }
            base.Draw(display, trackCancel);
        }

        /// <summary>
        /// Prepares the Graphics, then resizes the work area to rectangleToDraw through a drawer
        /// that scales symbols only when asked, draws it, and afterwards resets PixelOffsetMode to
        /// None.
        /// </summary>
        protected override void DrawToCustomRectangle(Graphics graphics, Rectangle rectangleToDraw, bool scaleSymbols)
        {
            WorkArea workArea = m_profileContext.WorkArea;
            PrepareGraphics(graphics, scaleSymbols);

            ISimpleDrawer outputDrawer = new SimpleGraphicsDrawer(graphics) { ScaleSymbolsAccordingToUnits = scaleSymbols};
            workArea.Resize(rectangleToDraw, outputDrawer);
            workArea.Draw(outputDrawer);
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
        }

        /// <summary>
        /// When symbols are not scaled, the page is switched to pixels at scale 1, so one drawing
        /// unit equals one device pixel. The whole surface is then cleared to white, which gives
        /// the bitmap an opaque white background.
        /// </summary>
        private static void PrepareGraphics(Graphics graphics, bool scaleSymbols)
        {
            GraphicsUnit old = graphics.PageUnit;
            graphics.PageUnit = old;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.Default;
            if (!scaleSymbols) 
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.PageScale = 1f;
            }
            graphics.Clear(System.Drawing.Color.White);
        }

        /// <summary>
        /// Copies the base state first, then has the source element push its two flags onto this
        /// one; any other IClone gets only the base assignment.
        /// </summary>
        public override void Assign(IClone src)
        {
            base.Assign(src);
            if (src is LongitudinalProfileIndependentElement)
            {
                ((LongitudinalProfileIndependentElement)src).AssignCurrentValuesToElement(this);
            }

        }

        /// <summary>
        /// Returns null when the base clone is not of this type. The flags go through the public
        /// setters, so a false-to-true change on a clone that already has a mirror source reloads
        /// from that source.
        /// </summary>
        public override IClone Clone()
        {
            LongitudinalProfileIndependentElement result = (base.Clone() as LongitudinalProfileIndependentElement);
            if (result == null) return null;
            AssignCurrentValuesToElement(result);
            return result;
        }

        private void AssignCurrentValuesToElement(LongitudinalProfileIndependentElement profileElement)
        {
            profileElement.SynchronizeByDataset = this.SynchronizeByDataset;
            profileElement.SynchronizeByExtent = this.SynchronizeByExtent;
            
        }

        /// <summary>
        /// Reads the base data first and then the two flags, in the same order Save writes them; if
        /// reading them fails, the flags keep their current values.
        /// </summary>
        public override void Load(IVariantStream stream)
        {
            base.Load(stream);

            try 
            { 
                m_synchronizedByDataset = Convert.ToBoolean(stream.Read());
                m_synchronizedByExtent = Convert.ToBoolean(stream.Read());
            }  
            catch 
            {
                // old element
            }
        }

        /// <summary>
        /// Writes the flags after the base data so that Load finds them in the same position.
        /// </summary>
        public override void Save(IVariantStream stream)
        {
            base.Save(stream);

            try 
            { 
                stream.Write(m_synchronizedByDataset);
                stream.Write(m_synchronizedByExtent);
            }  
            catch 
            {
                // old element
            }
        }

    

    #region "Profile Stuff"

        /// <summary>
        /// Only a change from false to true reloads from the source, and it does so with ZoomAll.
        /// Setting the flag to true again, or turning it off, leaves the loaded data as it is.
        /// </summary>
        public bool SynchronizeByDataset
        {
            get { return m_synchronizedByDataset; }
            set
            {
                bool changedByDataset = m_synchronizedByDataset != true && value == true;
                m_synchronizedByDataset = value;

                if (changedByDataset == true && m_profileMirrorSource != null)
                {
                    // better to replace with source's data than to leave rubbish:
                    InitializeElementWithDataset(false);
                }
            }
        }
        
        /// <summary>
        /// Only a change from false to true copies the source's current physical domains. Switching
        /// the flag off keeps whatever extent is shown at that moment.
        /// </summary>
        public bool SynchronizeByExtent
        {
            get { return m_synchronizedByExtent; }
            set 
            {
                bool changedByExtent = m_synchronizedByExtent != true && value == true;
                    
                m_synchronizedByExtent = value;

                if (changedByExtent == true && m_profileMirrorSource != null)
                {
                    // better to update display to original source's extent than to leave rubbish:
                    SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
                }
            }
        }

        /// <summary>
        /// Detaches the three handlers from the previous source before attaching them to the new
        /// one, so the old source stops driving this element. It then loads the source's data and
        /// finally copies the source's physical domains, which overrides the ZoomAll done while
        /// loading.
        /// </summary>
        public IProfileMirrorSource MirrorSource 
        { 
            get { return m_profileMirrorSource; } 
            set 
            { 
                
                if (m_profileMirrorSource != null)
                {
                    m_profileMirrorSource.DatasetModified -= this.OnSourceDatasetModified;
                    m_profileMirrorSource.DatasetReplaced -= this.OnSourceDatasetReplaced;
                    m_profileMirrorSource.PhysicalExtentChanged -= this.OnSourcePhysicalExtentChanged;
                }

                m_profileMirrorSource = value;
                m_profileMirrorSource.DatasetModified += this.OnSourceDatasetModified;
                m_profileMirrorSource.DatasetReplaced += this.OnSourceDatasetReplaced;
                m_profileMirrorSource.PhysicalExtentChanged += this.OnSourcePhysicalExtentChanged;

                
                InitializeElementWithDataset(false);
                SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
            } 
        }

        /// <summary>
        /// Write-only; the factory is passed straight to the profile context.
        /// </summary>
        public IProfileDrawersFactory DrawersFactory
        {
            set
            {
                m_profileContext.DrawersFactory = value;
            }
        }

        /// <summary>
        /// Ignored while extent synchronization is off; otherwise the element adopts the source's
        /// new domains and asks the source to refresh.
        /// </summary>
        private void OnSourcePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            if (SynchronizeByExtent == false) return;

            SetNewPhysicalPorts(currentPhysicalDomains);
            m_profileMirrorSource.RequestRefresh();
        }

        private void SetNewPhysicalPorts(IDomain2dCollection currentPhysicalDomains)
        {
            m_profileContext.WorkArea.ViewPorts.PhysicalPorts = currentPhysicalDomains;
        }


        /// <summary>
        /// When dataset synchronization is on, the element reloads without keeping its extent
        /// (ZoomAll) and then requests a refresh.
        /// </summary>
        private void OnSourceDatasetReplaced()
        {
            if (SynchronizeByDataset == false) return;
            InitializeElementWithDataset(false);
            m_profileMirrorSource.RequestRefresh();
        }

        /// <summary>
        /// Works like a replacement, except that the source decides through keepExtent whether the
        /// current physical ports survive the reload.
        /// </summary>
        private void OnSourceDatasetModified(bool keepExtent)
        {
            if (SynchronizeByDataset == false) return;
            InitializeElementWithDataset(keepExtent);
            m_profileMirrorSource.RequestRefresh();
        }

        /// <summary>
        /// Captures the current physical ports before loading, because LoadData and ZoomAll act on
        /// the same work area and the old ports are needed when keepExtent is true. A synchronized
        /// element takes a shallow clone of the source's datasets and an unsynchronized one takes a
        /// full clone.
        /// </summary>
        private void InitializeElementWithDataset(bool keepExtent)
        {
            IDomain2dCollection currentPhysicalPorts = m_profileContext.WorkArea.ViewPorts.PhysicalPorts;

            ILongitudinalProfileDataset newData = SynchronizeByDataset == true ? m_profileMirrorSource.ProfileDataset.ShallowClone()
                : m_profileMirrorSource.ProfileDataset.Clone();

            ILongitudinalProfileDataset newBackgroundData = m_profileMirrorSource.BackgroundProfileDataset != null ? (SynchronizeByDataset == true ? m_profileMirrorSource.BackgroundProfileDataset.ShallowClone() 
                : m_profileMirrorSource.BackgroundProfileDataset.Clone()) : null;

            // Reference comparison: only a clone that is a separate object is converted to a
            // layout dataset, so the source's own dataset is never converted here.
            if (newData != m_profileMirrorSource.ProfileDataset)
            {
                newData.ConvertToLayoutDataset();                 
            }
            // Settings come from the source and are set before LoadData, so the data is loaded
            // under the source's settings.
            m_profileContext.Settings = m_profileMirrorSource.Settings;
            m_profileContext.LoadData(newData);
            m_profileContext.LoadBackgroundData(newBackgroundData);

            if (keepExtent == true)
            {
                SetNewPhysicalPorts(currentPhysicalPorts);
            }
            else 
            {
                m_profileContext.ZoomAll();
            }
        }

        #endregion
    }
    



    /// <summary>
    /// Draws the profile directly onto the ArcGIS display inside the element's geometry envelope
    /// instead of through a bitmap. It can also convert its drawing into ordinary graphic elements.
    /// </summary>
    public abstract class LongitudinalProfileDispayElement : BaseLongitudinalProfileElement, IIndependentProfileGraphicElement, IConvertableToGraphics
    {
        private IProfileMirrorSource m_profileMirrorSource;
        /// <summary>
        /// Readonly: the context lives exactly as long as the element.
        /// </summary>
        private readonly LongitudinalProfileContext m_profileContext = new LongitudinalProfileContext();

        private bool m_synchronizedByDataset;
        private bool m_synchronizedByExtent;

        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {
            // Skips drawing when no source is attached, when the display has no device context, or
            // when the work area has no settings yet.
            if (m_profileMirrorSource != null && display.hDC != 0 && m_profileContext.WorkArea.Settings != null)
            {
                IEnvelope extent = Geometry.Envelope;

                WorkArea workArea = m_profileContext.WorkArea;
                // The settings must implement IProfileLayoutWorkAreaSettings or the cast throws.
                // With a layout X scale, the work area's width is the envelope width in meters
                // times the scale: a width of 0.2, metersInMapUnit 1 and XAxisScaleToLayout 1000
                // give WidthInInternalMeters = 0.2 / 1 * 1000 = 200.
                if (((IProfileLayoutWorkAreaSettings)workArea.Settings).UseXAxisScaleToLayout.Value)
                {
                    int xScale = ((IProfileLayoutWorkAreaSettings)workArea.Settings).XAxisScaleToLayout.Value;
                    // convert scale to meters
                    double metersInMapUnit = CommonUtils.ConvertUnit(1.0, esriUnits.esriMeters, display.DisplayTransformation.Units);
                    // ground distance of 1-meter map in wanted scale
                    double metersOnGround = (extent.Width / metersInMapUnit) * xScale;
                    workArea.WidthInInternalMeters = metersOnGround;
                }

                // The drawer is disposed after drawing, and its ExtentForDrawers gives the
                // rectangle the work area is resized to.
                using (ISimpleDrawer outputDrawer = new SimpleEsriDisplayDrawer(display, extent))
                {

                    Rectangle targetRectangle = ((BaseEsriDisplayDrawer)outputDrawer).ExtentForDrawers;
                    workArea.Resize(targetRectangle, outputDrawer);
                    workArea.Draw(outputDrawer);
                }
            }
            base.Draw(display, trackCancel);
        }

        /// <summary>
        /// Copies the base state, then takes the source element's two flags, as the bitmap element
        /// does.
        /// </summary>
        public override void Assign(IClone src)
        {
            base.Assign(src);
            if (src is LongitudinalProfileDispayElement)
            {
                ((LongitudinalProfileDispayElement)src).AssignCurrentValuesToElement(this);
            }

        }

        /// <summary>
        /// Returns null when the base clone is not of this type; the flags pass through the
        /// setters, so they can trigger a reload on the clone.
        /// </summary>
        public override IClone Clone()
        {
            LongitudinalProfileDispayElement result = (base.Clone() as LongitudinalProfileDispayElement);
            if (result == null) return null;
            AssignCurrentValuesToElement(result);
            return result;
        }

        private void AssignCurrentValuesToElement(LongitudinalProfileDispayElement profileElement)
        {
            profileElement.SynchronizeByDataset = this.SynchronizeByDataset;
            profileElement.SynchronizeByExtent = this.SynchronizeByExtent;

        }

        /// <summary>
        /// Reads the flags after the base data; if reading them fails, the flags keep their current
        /// values.
        /// </summary>
        public override void Load(IVariantStream stream)
        {
            base.Load(stream);

            try 
            { 
                m_synchronizedByDataset = Convert.ToBoolean(stream.Read());
                m_synchronizedByExtent = Convert.ToBoolean(stream.Read());
            }  
            catch 
            {
                // old element
            }
        }

        public override void Save(IVariantStream stream)
        {
            base.Save(stream);

            try 
            { 
                stream.Write(m_synchronizedByDataset);
                stream.Write(m_synchronizedByExtent);
            }  
            catch 
            {
                // old element
            }
        }

    #region "Profile Stuff"

        /// <summary>
        /// Same transition rule as in the bitmap element: only a change from false to true reloads,
        /// with ZoomAll.
        /// </summary>
        public bool SynchronizeByDataset
        {
            get { return m_synchronizedByDataset; }
            set
            {
                bool changedByDataset = m_synchronizedByDataset != true && value == true;
                m_synchronizedByDataset = value;

                if (changedByDataset == true && m_profileMirrorSource != null)
                {
                    // better to replace with source's data than to leave rubbish:
                    InitializeElementWithDataset(false);
                }
            }
        }
        
        public bool SynchronizeByExtent
        {
            get { return m_synchronizedByExtent; }
            set 
            {
                bool changedByExtent = m_synchronizedByExtent != true && value == true;
                    
                m_synchronizedByExtent = value;

                if (changedByExtent == true && m_profileMirrorSource != null)
                {
                    // better to update display to original source's extent than to leave rubbish:
                    SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
                }
            }
        }

        /// <summary>
        /// Same handler swap and load order as in the bitmap element, so the source's physical
        /// domains win over the ZoomAll done during loading.
        /// </summary>
        public IProfileMirrorSource MirrorSource 
        { 
            get { return m_profileMirrorSource; } 
            set 
            { 
                
                if (m_profileMirrorSource != null)
                {
                    m_profileMirrorSource.DatasetModified -= this.OnSourceDatasetModified;
                    m_profileMirrorSource.DatasetReplaced -= this.OnSourceDatasetReplaced;
                    m_profileMirrorSource.PhysicalExtentChanged -= this.OnSourcePhysicalExtentChanged;
                }

                m_profileMirrorSource = value;
                m_profileMirrorSource.DatasetModified += this.OnSourceDatasetModified;
                m_profileMirrorSource.DatasetReplaced += this.OnSourceDatasetReplaced;
                m_profileMirrorSource.PhysicalExtentChanged += this.OnSourcePhysicalExtentChanged;

                
                InitializeElementWithDataset(false);
                SetNewPhysicalPorts(m_profileMirrorSource.CurrentPhysicalDomains);
            } 
        }

        public IProfileDrawersFactory DrawersFactory
        {
            set
            {
                m_profileContext.DrawersFactory = value;
            }
        }

        private void OnSourcePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            if (SynchronizeByExtent == false) return;

            SetNewPhysicalPorts(currentPhysicalDomains);
            m_profileMirrorSource.RequestRefresh();
        }

        /// <summary>
        /// Null domains are ignored, which keeps the current ports. The work area must be a
        /// MultiViewPortGraphArea or the cast throws.
        /// </summary>
        private void SetNewPhysicalPorts(IDomain2dCollection currentPhysicalDomains)
        {
            if (currentPhysicalDomains == null) return;
            ((MultiViewPortGraphArea)m_profileContext.WorkArea).ViewPorts.PhysicalPorts = currentPhysicalDomains;
        }


        private void OnSourceDatasetReplaced()
        {
            if (SynchronizeByDataset == false) return;
            InitializeElementWithDataset(false);
            m_profileMirrorSource.RequestRefresh();
        }

        private void OnSourceDatasetModified(bool keepExtent)
        {
            if (SynchronizeByDataset == false) return;
            InitializeElementWithDataset(keepExtent);
            m_profileMirrorSource.RequestRefresh();
        }

        /// <summary>
        /// Unlike in the bitmap element, a missing source dataset is tolerated. The method then
        /// stops before touching settings or data, so the profile loaded earlier stays in place.
        /// </summary>
        private void InitializeElementWithDataset(bool keepExtent)
        {
            IDomain2dCollection currentPhysicalPorts = ((MultiViewPortGraphArea)m_profileContext.WorkArea).ViewPorts.PhysicalPorts;

            ILongitudinalProfileDataset newData = m_profileMirrorSource.ProfileDataset != null ? (SynchronizeByDataset == true ? m_profileMirrorSource.ProfileDataset.ShallowClone()
                : m_profileMirrorSource.ProfileDataset.Clone()) : null;

            ILongitudinalProfileDataset newBackgroundData = m_profileMirrorSource.BackgroundProfileDataset != null ? (SynchronizeByDataset == true ? m_profileMirrorSource.BackgroundProfileDataset.ShallowClone()
                : m_profileMirrorSource.BackgroundProfileDataset.Clone()) : null;

            if (newData == null) return;

            // Reference comparison: only a separate clone is converted to a layout dataset.
            if (newData != m_profileMirrorSource.ProfileDataset)
            {
                newData.ConvertToLayoutDataset();
            }

            m_profileContext.Settings = m_profileMirrorSource.Settings;
            m_profileContext.LoadData(newData);
            m_profileContext.LoadBackgroundData(newBackgroundData);

            if (keepExtent == true)
            {
                SetNewPhysicalPorts(currentPhysicalPorts);
            }
            else
            {
                m_profileContext.ZoomAll();
            }
        }

        #endregion

        #region IConvertableToGraphics Members

        /// <summary>
        /// Draws the work area through a constructor drawer that adds graphic elements to the
        /// active view, so the view must also be an IGraphicsContainer. StartDrawing without a
        /// screen cache is paired with FinishDrawing in the finally block, which releases the
        /// display even if drawing throws.
        /// </summary>
        public void ConvertToGraphics(IActiveView activeView, IConvertToGraphicsSettings settings)
        {
            if (m_profileMirrorSource != null)
            {
                IEnvelope extent = Geometry.Envelope;

                var workArea = m_profileContext.WorkArea;
                // convert to graphics
                activeView.ScreenDisplay.StartDrawing(0, (short)esriScreenCache.esriNoScreenCache /*dc*/);
                try
                {
                    ISimpleDrawer convertDrawer = new SimpleEsriDisplayConstructorDrawer(activeView.ScreenDisplay, extent)
                    {
                        GraphicsContainer = (IGraphicsContainer)activeView,
                        GraphicConstructionSettings = settings
                    };

                    using (convertDrawer)
                    {
                        Rectangle targetRectangle = ((BaseEsriDisplayDrawer)convertDrawer).ExtentForDrawers;
                        workArea.Resize(targetRectangle, convertDrawer);
                        workArea.Draw(convertDrawer);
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

    /// <summary>
    /// Element without its own profile data: drawing is handed to an IFOGGraphProvider, and nothing
    /// is drawn until a provider is set.
    /// </summary>
    public abstract class LongitudinalProfileSimpleMirrorElement : BaseLongitudinalProfileBitmapElement, ISimpleMirrorProfileGraphicElement
    {
        private IFOGGraphProvider m_graphProvider;

        public override void Draw(IDisplay display, ITrackCancel trackCancel)
        {
            if (m_graphProvider != null)
            {
                Rectangle targetRectangle = GetTargetRectangle(display);
                DrawViaPictureElement(display, targetRectangle, trackCancel);
            }
            base.Draw(display, trackCancel);
        }

        /// <summary>
        /// Reached through the bitmap path, and it relies on a provider being set, as Draw checks
        /// before starting that path.
        /// </summary>
        protected override void DrawToCustomRectangle(Graphics graphics, Rectangle fontScaledTargetDeviceRectangle, bool scaleSymbols)
        {
            m_graphProvider.DrawToCustomRectangle(graphics, fontScaledTargetDeviceRectangle, scaleSymbols);
        }

        public override void Assign(IClone src)
        {
            base.Assign(src);
            if (src is LongitudinalProfileSimpleMirrorElement)
            {
                LongitudinalProfileSimpleMirrorElement mirrorSrc = (LongitudinalProfileSimpleMirrorElement)src;
                // Assign takes the source's provider onto this element.
                this.ProfileProvider = mirrorSrc.ProfileProvider;
            }       

        }

        public override IClone Clone()
        {
            LongitudinalProfileSimpleMirrorElement result = (base.Clone() as LongitudinalProfileSimpleMirrorElement);
            if (result == null) return null;
            // The clone shares this element's provider object.
            result.ProfileProvider = this.ProfileProvider;
            return result;
        }

    #region "Profile Stuff"

       
        /// <summary>
        /// Each non-null assignment subscribes this element to the provider's GraphChanged event.
        /// </summary>
        public IFOGGraphProvider ProfileProvider 
        { 
            get { return m_graphProvider; } 
            set 
            { 
                
                m_graphProvider = value;

                if (m_graphProvider != null)
                {
                    m_graphProvider.GraphChanged += this.OnProfilePictureChanged;
                }
            } 
        }

        private void OnProfilePictureChanged()
        {
            
        }

        #endregion
    }
}
