/*
 * A Windows Forms chart control that shows time-series tables in a TSMultiViewWorkArea with a
 * movable time line, and renders through a buffer bitmap. The constructor builds the work area,
 * creates settings reset to defaults, and hands the settings' WorkArea part to the work area; any
 * later Settings assignment repeats that hand-off. Tools from a ToolsManager are wired to pan,
 * rectangle-zoom and click handlers: pans and zooms change the work area's view and then call
 * ResizeAndRedrawContent. A time-slicer click clamps X to the time-line area and raises
 * OnTimeMomentModified instead of moving the line itself. Drawing runs
 * DrawSurface.DrawIntoControl(Draw), then DrawBitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls
{
    #region class TSAdvancedGraphControl

    public class TSAdvancedGraphControl : FogChart
    {
        #region class data
        private const int TIME_LINE_DRAGGING_TOLERANCE = 10;

        /// <summary>
        /// Name given to TSGraphControlSetting whenever InitializeSettings creates a settings
        /// object.
        /// </summary>
        private const string SETTINGS_NAME = "fogTSGraphCtrl";

        private FOG.Interfaces.Settings.ITSGraphControlSetting m_settings = null;

        /// <summary>
        /// Returned by CurrentTimeStep only while there is no work area or time-line area; the
        /// setter stores it in every case.
        /// </summary>
        private long m_currentTimeMoment = 0;

        protected FOG.GraphControls.Controls.Utilities.Tools.ToolsManager m_toolsManager = null;

        private System.Windows.Forms.Cursor m_defaultCursor = Cursors.Arrow;

		/// <summary>
		/// Raised by time-slicer clicks with the physical time step; the control does not move its
		/// own line then, so a subscriber must set CurrentTimeStep for the line to move.
		/// </summary>
		public event FOG.Interfaces.TimeMomentModified OnTimeMomentModified;

        #endregion

        #region Constructors

        public TSAdvancedGraphControl()
            : base()
        {
            // Configures DrawSurface and adds it to Controls before any work area exists.
            InitializeComponent();

            // Goes through the internal WorkArea property, which stores into base.WorkArea; the
            // getter casts back with "as", so any other work-area type would read as null.
            WorkArea  = new FOG.GraphControls.WorkArea.TSMultiViewWorkArea();

            WorkArea.TimeLineArea.ShowTimeLine = true;
            WorkArea.DrawPoints = false;

            // Settings must exist before TransferSettingsToChildren runs, since that passes
            // Settings.WorkArea to the work area.
            InitializeSettings();

            TransferSettingsToChildren();
        }

        private void InitializeSettings()
        {
            // Assigning through the property already runs TransferSettingsToChildren, before the
            // values below are reset to defaults.
            Settings = new FOG.GraphControls.Settings.TSGraphControlSetting(SETTINGS_NAME);

            (this.Settings as FOG.Interfaces.Settings.ISettingContainer).DiscardAllValuesToDefaults();
        }

        private void TransferSettingsToChildren()
        {
            // Null settings leave the work area with null settings.
            WorkArea.Settings = Settings != null ? Settings.WorkArea : null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Reads TimeLevel from the time line when available. For example, setting 42 with a time
        /// line present stores 42 in both the field and TimeLevel, marks the line for redraw and
        /// refreshes the buffer.
        /// </summary>
        public long CurrentTimeStep
        {
            get
            {
                if (WorkArea != null && WorkArea.TimeLineArea != null)
                    return WorkArea.TimeLineArea.TimeLevel;
                else
                    return this.m_currentTimeMoment;
            }
            set
            {
                m_currentTimeMoment = value;

                if (WorkArea != null && WorkArea.TimeLineArea != null)
                {
                    WorkArea.TimeLineArea.TimeLevel = value;
                    WorkArea.TimeLineArea.IsNeedRedraw = true;

                    RefreshBitmap();
                }
            }
        }

        public bool ShowTimeLine
        {
            get
            {
                // Reports true when there is no time-line area to ask.
                return(WorkArea == null || WorkArea.TimeLineArea == null)
                    ? true
                    : WorkArea.TimeLineArea.ShowTimeLine;
            }
            set
            {
                // Without a time-line area the value is dropped, not stored.
                if (WorkArea != null && WorkArea.TimeLineArea != null)
                {
                    WorkArea.TimeLineArea.ShowTimeLine = value;
                    WorkArea.TimeLineArea.IsNeedRedraw = true;
                    RefreshBitmap();
                }
            }
        }

        public bool ShowLegend
        {
            get
            {
                // Reports true with no work area; the setter does not itself call RefreshBitmap.
                return (WorkArea == null)
                    ? true
                    : WorkArea.ShowLegend;
            }
            set
            {
                if (WorkArea != null)
                    WorkArea.ShowLegend = value;
            }
        }
        
        public bool AllowTimeLineDraging
        { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FOG.Interfaces.IFOGSetOfTabData2D TimeSeriesTableSet
        {
            // Reads WorkArea without a null check, unlike most other members here.
            get { return WorkArea.TabularDataSet; }
            set
            {
                // The data set goes to the work area first, so the resize and redraw below use it.
                TransferDataSetToChildren(value);
                ResizeAndRedrawContent();
            }
        }

        public FOG.Interfaces.Settings.IFOGLineSetting GetNextLineSettings(int lineIndex)
  
        {
            return WorkArea.GetNextLineSettings(lineIndex);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FOG.Interfaces.IFogTimeInfoConverter TimeInfoConverter
        {
            // Write-only; ignored when there is no work area.
            set 
            {
                if (WorkArea != null)
                    WorkArea.TimeInfoConverter = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FOG.Interfaces.Settings.ITSGraphControlSetting Settings
        {
            // Created lazily, so reading after assigning null yields fresh default settings.
            get
            {
                if (m_settings == null)
                    InitializeSettings();

                return m_settings; 
            }
            set 
            { 
                m_settings = value;
                TransferSettingsToChildren();
            }
        }

        #endregion

        /// <summary>
        /// Resets the view port, then redraws; any exception is caught and discarded, leaving the
        /// previous view.
        /// </summary>
        public void ZoomAll()
        {
            try
            {
                if (WorkArea != null)
                    WorkArea.NormalizeViewPort();

                ResizeAndRedrawContent();
            }
            catch (System.Exception)
            {
            }
        }

        #region protected part

        private void TransferDataSetToChildren(FOG.Interfaces.IFOGSetOfTabData2D timeSeriesTableSet)
        {
            if (WorkArea != null)
                WorkArea.TabularDataSet = timeSeriesTableSet;
        }
        
        internal FOG.GraphControls.WorkArea.TSMultiViewWorkArea WorkArea
        {
            get { return base.WorkArea as FOG.GraphControls.WorkArea.TSMultiViewWorkArea; }
            set { base.WorkArea = value; }
        }

        private void DrawIntoBufferBitmap()
        {
            DrawSurface.DrawIntoControl(Draw);
        }

        /// <summary>
        /// Wraps the Graphics in a SimpleGraphicsDrawer for the work area; exceptions during
        /// drawing are caught, leaving whatever was drawn so far.
        /// </summary>
        private void Draw(Graphics graphics)
        {
            try
            {
                FOG.Interfaces.ISimpleDrawer simpleDrawer = new SimpleGraphicsDrawer(graphics);
                WorkArea.Draw(simpleDrawer);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Renders into the buffer, then shows it; does nothing when there is no work area.
        /// </summary>
        internal void RefreshBitmap()
        {
            if (WorkArea != null)
            {
                DrawIntoBufferBitmap();
                DrawBitmap();
            }
        }

        private void ChangeTimePositionInView(int newTimeInDisplayCoordinates, bool notifyResultManager)
        {
            // Maps the display X through the time line's view port to physical time, truncated to
            // long.
            long newCurrentStep = (long) WorkArea.TimeLineArea.ViewPort.ConvertToPhysicalX(newTimeInDisplayCoordinates);

            // With notification only the event fires and the line stays put; otherwise the line is
            // moved directly.
            if (notifyResultManager)
            {
                if (this.OnTimeMomentModified != null)
                    OnTimeMomentModified(newCurrentStep);
            }
            else
                CurrentTimeStep = newCurrentStep;
        }

        protected override Rectangle DrawAreaBound
        {
            get
            {
                // A 1x1 rectangle is returned when there is no work area.
                if (WorkArea == null)
                    return new Rectangle(0,0,1,1);
                else
                    return WorkArea.DrawArea.AreaBoundary;
            }
        }

        public FOG.GraphControls.Controls.Utilities.Tools.ToolsManager ToolsManager
        {
            // Subscribes handlers by tool type on each assignment: pan, rectangle selection, and
            // clicks from point tools.
            set 
            {
                m_toolsManager = value;

                if (m_toolsManager != null)
                    foreach (FOG.GraphControls.Controls.Utilities.Tools.GraphicControlTool _tools in m_toolsManager.Tools)
                    {
                        if (_tools is FOG.GraphControls.Controls.Utilities.Tools.PanGraphicControlTool)
                            (_tools as FOG.GraphControls.Controls.Utilities.Tools.PanGraphicControlTool).Pan +=new FOG.GraphControls.Controls.Utilities.Tools.PanGraphicControlTool.OnPan(TSAdvancedGraphControl_Pan);
                        if (_tools is FOG.GraphControls.Controls.Utilities.Tools.RectangleGraphicControlTool)
                            (_tools as FOG.GraphControls.Controls.Utilities.Tools.RectangleGraphicControlTool).RectangleSelected += new FOG.GraphControls.Controls.Utilities.Tools.RectangleGraphicControlTool.OnRectangleSelected(TSAdvancedGraphControl_RectangleSelected);
                        if (_tools is  FOG.GraphControls.Controls.Utilities.Tools.PointGraphicControlTool)
                            _tools.Click += new FOG.GraphControls.Controls.Utilities.Tools.GraphicControlTool.OnClick(TSAdvancedGraphControl_Click);
                    }
            }
        }


        /// <summary>
        /// The point arrives in screen coordinates. For example, with the time-line area spanning
        /// client X 50 to 400, a click at client X 450 is clamped to 400 before conversion.
        /// </summary>
        private void TSAdvancedGraphControl_Click(FOG.GraphControls.Controls.Utilities.Tools.GraphicControlTool sender, Point point)
        {
            if (sender.Mode == FOG.Interfaces.FogChartToolCode.TimeSlicer)
            {
                Point pointInClientCoor = this.PointToClient(point);
                int timeLinePositionX = pointInClientCoor.X;

                if (timeLinePositionX > WorkArea.TimeLineArea.AreaBoundary.Right)
                    timeLinePositionX = WorkArea.TimeLineArea.AreaBoundary.Right;

                if (timeLinePositionX < WorkArea.TimeLineArea.AreaBoundary.Left)
                    timeLinePositionX = WorkArea.TimeLineArea.AreaBoundary.Left;

                ChangeTimePositionInView(timeLinePositionX, true);
            }
        }

        private void TSAdvancedGraphControl_RectangleSelected(FOG.GraphControls.Controls.Utilities.Tools.RectangleGraphicControlTool sender, Rectangle screenRectange)
        {
            // Without data nothing is zoomed or redrawn.
            if (this.WorkArea.TabularDataSet == null)
                return;

            // The rectangle is converted from screen to local coordinates; modes other than ZoomIn
            // and ZoomOut fall through to a plain redraw.
            if(sender.Mode == FOG.Interfaces.FogChartToolCode.ZoomIn)
                WorkArea.ZoomIn(ScreenToLocalRect(screenRectange));
            else if (sender.Mode == FOG.Interfaces.FogChartToolCode.ZoomOut)
                WorkArea.ZoomOut(ScreenToLocalRect(screenRectange));

            ResizeAndRedrawContent();
        }

        private void TSAdvancedGraphControl_Pan(FOG.GraphControls.Controls.Utilities.Tools.PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint)
        {
            // Offset is start minus finish: start (100,50) and finish (130,40) give (-30,10) for
            // Translate.
            Size moveSize = new Size(startPanPoint.X - finishPanPoint.X, startPanPoint.Y - finishPanPoint.Y);
            WorkArea.Translate(moveSize);
            ResizeAndRedrawContent();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container, then lets the base class dispose.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TSAdvancedGraphControl));
            this.SuspendLayout();
            // 
            // DrawSurface
            // 
            this.DrawSurface.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.DrawSurface, "DrawSurface");
            this.DrawSurface.Name = "DrawSurface";
            // 
            // TSAdvancedGraphControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.DrawSurface);
            this.Name = "TSAdvancedGraphControl";
            this.ResumeLayout(false);

        }

        #endregion

        #region class data
        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
    }

    #endregion
}
