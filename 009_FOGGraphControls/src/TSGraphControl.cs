/*
 * Windows Forms control that shows a time series by drawing a TSWorkArea onto a child panel. Data
 * reaches the work area in one of two ways: TimeSeries hands over the series' SetOfTabData2D, and
 * TimeSeriesTableSet sets a table set directly, with the last assignment winning. Settings passes
 * its WorkArea child to the work area, and settings are created with defaults when none are set.
 * Drawing is double-buffered: DrawIntoBufferBitmap renders the work area into a bitmap sized to
 * the panel, and DrawBitmap copies that bitmap onto the panel. OnResize recomputes the layout and
 * rebuilds the buffer, while OnPaint only copies the existing buffer.
 */
namespace FOG.GraphControls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CoordinatePrimitive;
    using Common;
    using static DrawGp;
    using FOG.Interfaces;
    using Settings;

    /// <summary>
    /// Graph Control for visualisation of Time Series.
    /// </summary>
    public class TSGraphControl : UserControl
    {
        #region Constants

        /// <summary>
        /// Name given to the default settings container that InitializeSettings creates.
        /// </summary>
        private const string NAME_TASK_CONSTRUCT_SETTINGS = "fogTSGraphCtrl";

        #endregion

        #region Fields

        private IFOGTimeSeries m_timeSeries;

        private FOG.Interfaces.Settings.ITSGraphControlSetting m_settings;
        private IFOGSetOfTabData2D m_setOfTabData2D;

        private IContainer components;
        private Panel DrawSurface;

        /// <summary>
        /// One viewport for the control's lifetime; the constructor marks its X axis as time and
        /// attaches it to the work area.
        /// </summary>
        private readonly IViewPort2D m_viewPort = new ViewPort2D();
        private readonly GraphControls.WorkArea.TSWorkArea m_workArea = new GraphControls.WorkArea.TSWorkArea();

        /// <summary>
        /// Starts as a 1x1 placeholder; DrawIntoBufferBitmap recreates it at the panel size before
        /// each render.
        /// </summary>
        private readonly FogBitmap m_bitmap = new FogBitmap(new Bitmap(1, 1));

        #endregion

        #region Constructors

        /// <summary>
        /// Create a Graph Control
        /// </summary>
        public TSGraphControl()
        {
            // InitializeComponent must run first, because it creates the DrawSurface panel that
            // all drawing targets.
            InitializeComponent();
            // Creating default settings here also attaches their WorkArea child to the work area
            // through the Settings setter.
            InitializeSettings();

            m_viewPort.IsTimeAxisX = true;
            m_workArea.ViewPort = m_viewPort;
            // m_timeSeries is still null at this point, so the work area starts with no data.
            StickUpConstructDataSet();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the Time Series to display
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFOGSetOfTabData2D TimeSeriesTableSet
        {
            set
            {
                // This replaces any data set installed by the TimeSeries setter; that setter does
                // not update this backing field, so the getter can return a different set from the
                // one being drawn.
                m_setOfTabData2D = value;
                if (m_workArea != null)
                {
                    m_workArea.TabularDataSet = m_setOfTabData2D;
                }
            }

            get { return m_setOfTabData2D; }
        }

        /// <summary>
        /// Gets or Sets the Time Series to display
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFOGTimeSeries TimeSeries
        {
            set
            {
                // Assigning null clears the work area's data; ZoomAll then fits the viewport to
                // the new data and redraws.
                m_timeSeries = value;
                StickUpConstructDataSet();
                ZoomAll();
            }
            get
            {
                return m_timeSeries;
            }
        }

        /// <summary>
        /// Gets or Sets the settings setting
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public FOG.Interfaces.Settings.ITSGraphControlSetting Settings
        {
            set
            {
                m_settings = value;
                if (m_workArea != null)
                {
                    // Settings.WorkArea goes through the getter, which returns the m_settings just
                    // stored. Assigning null clears the work area's settings, and the next read of
                    // the getter rebuilds the defaults.
                    m_workArea.Settings = m_settings != null ? Settings.WorkArea : null;
                }
            }
            get
            {
                // Lazily recreates default settings. This goes through the setter, so the work
                // area is rewired to the new WorkArea child.
                if (m_settings == null)
                {
                    InitializeSettings();
                }

                return m_settings;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Passes the current series' table set to the work area, or null when there is no series.
        /// </summary>
        private void StickUpConstructDataSet()
        {
            if (m_workArea != null)
            {
                m_workArea.TabularDataSet = m_timeSeries != null ? m_timeSeries.SetOfTabData2D : null;
            }
        }

        private void InitializeSettings()
        {
            // Assigning through the property first means the next line's getter returns this new
            // instance and resets its values.
            Settings = new TSGraphControlSetting(NAME_TASK_CONSTRUCT_SETTINGS);
            Settings.DiscardAllValuesToDefaults();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TSGraphControl));
            DrawSurface = new Panel();
            SuspendLayout();

            resources.ApplyResources(DrawSurface, "DrawSurface");
            DrawSurface.BackColor = Color.Transparent;
            DrawSurface.Name = "DrawSurface";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(DrawSurface);
            Name = "TSGraphControl";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Both the buffer size and the target rectangle for the copy come from here, so the buffer
        /// always matches the panel's client area.
        /// </summary>
        private Rectangle GetWorkArea()
        {
            return SubAreaUtils.CloneRectangle(DrawSurface.ClientRectangle);
        }

        private void DrawIntoBufferBitmap()
        {
            // The red fill is only visible if drawing fails, because Draw begins with
            // Clear(White).
            m_bitmap.CreateBitmap(GetWorkArea().Size, Color.Red);

            // Exceptions during rendering are swallowed, leaving the buffer with whatever had been
            // drawn before the failure.
            try
            {
                using (Graphics g = m_bitmap.MakeGraphics())
                {
                    Draw(g);
                }
            }
            catch (Exception)
            {
                // Graphics are disposed, it's OK
            }
        }

        internal void Draw(Graphics graphics)
        {
            // The graphics container is saved here and restored at EndContainer, so the smoothing,
            // compositing and page unit settings below do not leak to the caller's Graphics.
            GraphicsContainer ctn = graphics.BeginContainer();

            graphics.Clear(Color.White);

            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.CompositingQuality = CompositingQuality.GammaCorrected;
            graphics.PageUnit = GraphicsUnit.Pixel;

            // The work area draws through the ISimpleDrawer abstraction, not through Graphics
            // directly.
            ISimpleDrawer g = new SimpleGraphicsDrawer(graphics);

            m_workArea.Draw(g);

            graphics.EndContainer(ctn);
        }

        /// <summary>
        /// Copies the existing buffer without rendering again, so this is cheap enough for paint
        /// and resize.
        /// </summary>
        internal void DrawBitmap()
        {
            using (Graphics g = DrawSurface.CreateGraphics())
            {
                Bitmaps.DrawBitmap(g, GetWorkArea(), m_bitmap.Bitmap);
            }
        }

        /// <summary>
        /// Full refresh: render into the buffer, then show it on the panel.
        /// </summary>
        internal void DrawContent()
        {
            if (m_workArea != null)
            {
                DrawIntoBufferBitmap();
                DrawBitmap();
            }
        }

        internal void ResizeContent()
        {
            try
            {
                if (m_workArea != null)
                {
                    // Resize needs a drawer from the panel's Graphics, and the work area
                    // recomputes its layout for the new client rectangle.
                    using (Graphics g = DrawSurface.CreateGraphics())
                    {
                        ISimpleDrawer d = new SimpleGraphicsDrawer(g);
                        m_workArea.Resize(GetWorkArea(), d);
                    }

                    // Only the buffer is rebuilt here; OnResize shows it afterwards.
                    DrawIntoBufferBitmap();
                }
            }
            catch
            {
                // Ignore all erorrs while the OnResize() event.
                // If we ignore it then it will be recalculate.
            }
        }

        /// <summary>
        /// Fits the viewport to the current data, then redraws; any exception, including one raised
        /// while redrawing, is swallowed.
        /// </summary>
        internal void ZoomAll()
        {
            try
            {
                if (m_workArea != null)
                {
                    m_workArea.NormalizeViewPort();
                }

                DrawContent();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Overrides

        /// <inheritdoc cref="UserControl.OnResize"/>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Layout and buffer are rebuilt first so that DrawBitmap copies content at the new
            // size.
            ResizeContent();
            DrawBitmap();
        }

        /// <inheritdoc cref="UserControl.OnPaint"/>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Paint only copies the buffer. Changes to data or settings therefore appear only
            // after ZoomAll, DrawContent or a resize rebuilds it.
            DrawBitmap();
        }

        /// <inheritdoc cref="UserControl.Dispose(bool)"/>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
