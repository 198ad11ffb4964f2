/*
 * A chart control that shows one object as an XY graph, using a SimpleXyWorkAreaAdvanced with a 2D
 * viewport and a CrossSectionGraphControlSetting. Mouse events from the inherited draw surface are
 * raised again as Chart* events. Their arguments also carry the cursor position converted to
 * physical coordinates through the viewport. The mouse wheel zooms by 1.25 or 0.8 per notch. Pan
 * and rectangle tools supplied through ToolsManager move or zoom the work area. After each such
 * change the chart recomputes the layout with ResizeAndRedrawContent and then repaints the
 * buffered bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.GraphControls.Controls;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Interfaces;
using FOG.GraphControls.Settings;
using FOG.GraphControls.WorkArea.CrossSections;
using FOG.GraphControls.Controls.Utilities.Tools;
using FOG.GraphControls.Controls.CommonControls;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Controls.CommonControls
{
    /// <summary>
    /// Контрол, предназначенный для визуализации данных в виде простого XY графа.
    /// </summary>
    public class SimpleXyChart : FogSingleVisualizableObjectChart, ISingleViewPortChartEvents
    {
        #region Constants

        /// <summary>
        /// Name given to the settings object that InitializeSettings creates.
        /// </summary>
        public const string SETTING_NAME = "obrerexCSGraphCtrl";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Backing delegates for the public Chart* events; each handler below raises its delegate
        /// only when it is non-null.
        /// </summary>
        private ChartMouseAction m_chartMouseClick;
        private ChartMouseAction m_chartMouseMove;
        private ChartMouseAction m_chartMouseDown;
        private ChartMouseAction m_chartMouseUp;
        private ChartMouseAction m_chartMouseDoubleClick;
        private ChartMouseAction m_chartMouseWheel;

        private ICSGraphControlSetting m_settings;
        private ToolsManager m_toolsManager;

        #endregion Fields

        #region Constructors

        public SimpleXyChart()
        {
            // The work area has to exist before InitializeSettings, because the Settings setter
            // writes into WorkArea.Settings.
            WorkArea = new SimpleXyWorkAreaAdvanced();

            InitializeSettings();

            WorkArea.ViewPort = new ViewPort2D();

            // The draw surface, not this control, receives the mouse input, so its events are
            // handled here and forwarded.
            DrawSurface.MouseMove += DrawSurface_MouseMove;
            DrawSurface.MouseDoubleClick += DrawSurface_MouseDoubleClick;
            DrawSurface.MouseClick += DrawSurface_MouseClick;
            DrawSurface.MouseDown += DrawSurface_MouseDown;
            DrawSurface.MouseUp += DrawSurface_MouseUp;
            DrawSurface.MouseWheel += DrawSurface_MouseWheel;
        }

        #endregion Constructors

        #region Events and Delegates

        /// <summary>
        /// Browsable makes these custom events appear in the designer's event list.
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseClick
        {
            add { m_chartMouseClick += value; }
            remove { m_chartMouseClick -= value; }
        }

        [Browsable(true)]
        public event ChartMouseAction ChartMouseMove
        {
            add { m_chartMouseMove += value; }
            remove { m_chartMouseMove -= value; }
        }

        [Browsable(true)]
        public event ChartMouseAction ChartMouseDown
        {
            add { m_chartMouseDown += value; }
            remove { m_chartMouseDown -= value; }
        }

        [Browsable(true)]
        public event ChartMouseAction ChartMouseUp
        {
            add { m_chartMouseUp += value; }
            remove { m_chartMouseUp -= value; }
        }

        [Browsable(true)]
        public event ChartMouseAction ChartMouseDoubleClick
        {
            add { m_chartMouseDoubleClick += value; }
            remove { m_chartMouseDoubleClick -= value; }
        }

        [Browsable(true)]
        public event ChartMouseAction ChartMouseWheel
        {
            add { m_chartMouseWheel += value; }
            remove { m_chartMouseWheel -= value; }
        }
        #endregion Events and Delegates

        #region Properties

        /// <summary>
        /// Данный граф, работает только со специальым классом Work Area. Достаем по ходу ссылку
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        internal new SimpleXyWorkAreaAdvanced WorkArea
        {
            // Returns null if the base work area is any other GraphArea type, which is why the
            // overrides below check WorkArea for null.
            get { return base.WorkArea as SimpleXyWorkAreaAdvanced; }
            set { base.WorkArea = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICSGraphControlSetting Settings
        {
            get
            {
                // Creates default settings on demand when none were assigned or null was assigned.
                if (m_settings == null)
                    InitializeSettings();
                return m_settings;
            }
            set
            {
                m_settings = value;
                // Reading Settings.WorkArea here cannot recurse into InitializeSettings, because
                // m_settings is already non-null; assigning null clears the work area's settings
                // too.
                WorkArea.Settings = m_settings != null
                                        ? Settings.WorkArea
                                        : null;
            }
        }

        #endregion Properties

        #region Methods

        protected void InitializeSettings()
        {
            Settings = new CrossSectionGraphControlSetting(SETTING_NAME);
        }

        protected override void ReloadVisualRepresentation(IFogVisualizableSpecialObject objectToVisualize)
        {
            // Only hands the object to the work area; the actual drawing happens later through
            // DrawContent.
            if (WorkArea != null)
                WorkArea.ObjectToVisualize = objectToVisualize;
        }

        protected override void ZoomWorkAreaToFullExtent()
        {
            // Lets the work area fit its view to all of the data; ZoomAll in the base class calls
            // this between reloading and drawing.
            if (WorkArea != null)
                WorkArea.ZoomToFullExtent();
        }

        

        /// <summary>
        /// Переопределение событий мыши для работы инструментов
        /// </summary>
        private void DrawSurface_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left-button clicks are forwarded; clicks with other buttons raise nothing.
            if (e.Button != MouseButtons.Left)
                return;
            if (m_chartMouseClick != null)
                m_chartMouseClick.Invoke(this, new ChartMouseEventArgs(
                                                    e,
                                                    WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }

        private void DrawSurface_MouseWheel(object sender, MouseEventArgs e)
        {
            // Counts whole wheel notches. With a scroll delta of 120 per notch, a delta of -240
            // gives 2 steps. Integer division drops partial notches, so a delta of 60 gives 0
            // steps and a scale of 1.
            int stepCount = Math.Abs(e.Delta / SystemInformation.MouseWheelScrollDelta);
            // Each notch scales by 1.25 forward or 0.8 backward. These are reciprocals, so one
            // notch each way returns to the same zoom. For example, 2 notches forward give 1.25^2
            // = 1.5625.
            var scaleCoef = Math.Pow(e.Delta > 0 ? 1.25 : 0.8, stepCount);
            WorkArea.Zoom(scaleCoef);
            // Recomputes the layout and refills the buffer, then invalidates the surface so that
            // it repaints.
            ResizeAndRedrawContent();
            DrawBitmap();

            // The physical point is converted after zooming, so it reflects the new view rather
            // than the old one.
            if (m_chartMouseWheel != null)
                m_chartMouseWheel.Invoke(this, new ChartMouseEventArgs(
                                                    e,
                                                    WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }

        private void DrawSurface_MouseMove(object sender, MouseEventArgs e)
        {
            // Raised on every move, and each time the location is converted through the viewport.
            if (m_chartMouseMove != null)
                m_chartMouseMove(this, new ChartMouseEventArgs(
                                           e,
                                           WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }

        private void DrawSurface_MouseDown(object sender, MouseEventArgs e)
        {
            // Also raises this control's own MouseDown, so subscribers to the standard event see
            // presses made on the draw surface.
            OnMouseDown(e);
            if (m_chartMouseDown != null)
                m_chartMouseDown(this, new ChartMouseEventArgs(
                                           e,
                                           WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }

        private void DrawSurface_MouseUp(object sender, MouseEventArgs e)
        {
            // Mirrors MouseDown: the standard MouseUp event fires first, then ChartMouseUp.
            OnMouseUp(e);
            if (m_chartMouseUp != null)
                m_chartMouseUp(this, new ChartMouseEventArgs(
                                         e,
                                         WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }

        private void DrawSurface_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (m_chartMouseDoubleClick != null)
                m_chartMouseDoubleClick(this, new ChartMouseEventArgs(
                                                  e,
                                                  WorkArea.ViewPort.ConvertToPhysical(e.Location)));
        }
        #endregion Methods

        /// <summary>
        /// Falls back to a 1x1 rectangle when there is no work area. Otherwise it returns the work
        /// area's drawing boundary, which FogChart converts to screen coordinates.
        /// </summary>
        protected override Rectangle DrawAreaBound
        {
            get
            {
                if (WorkArea == null)
                    return new Rectangle(0,0,1,1);
                return WorkArea.DrawArea.AreaBoundary;
            }
        }

        /// <summary>
        /// Write-only. Assigning a manager subscribes this chart to the Pan event of each pan tool
        /// and the RectangleSelected event of each rectangle tool in it. Other tools are ignored,
        /// and assigning null just stores null.
        /// </summary>
        public ToolsManager ToolsManager
        {
            set
            {
                m_toolsManager = value;
                if (m_toolsManager != null)
                    foreach (GraphicControlTool tool in m_toolsManager.Tools)
                    {
                        if (tool is PanGraphicControlTool)
                            ((PanGraphicControlTool)tool).Pan += OnPanTool;
                        if (tool is RectangleGraphicControlTool)
                            ((RectangleGraphicControlTool)tool).RectangleSelected += OnRectangleSelectedTool;
                    }
            }
        }

        #region Tools

        private void OnRectangleSelectedTool(RectangleGraphicControlTool sender, Rectangle screenRectange)
        {
            // Without an object to show, the selected rectangle is ignored and nothing is redrawn.
            if (WorkArea.ObjectToVisualize == null)
                return;
            // The tool reports the rectangle in screen coordinates, so it is converted to the draw
            // surface's client coordinates. Modes other than ZoomIn and ZoomOut change nothing,
            // but the chart is still redrawn.
            if (sender.Mode == FogChartToolCode.ZoomIn)
                WorkArea.ZoomIn(ScreenToLocalRect(screenRectange));
            else if (sender.Mode == FogChartToolCode.ZoomOut)
                WorkArea.ZoomOut(ScreenToLocalRect(screenRectange));
            ResizeAndRedrawContent();
            DrawBitmap();
        }

        private void OnPanTool(PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint)
        {
            // The offset is start minus finish. For example, a drag from (100, 50) to (130, 40)
            // gives (-30, 10), which Translate then applies to the work area.
            var diff = new Size(startPanPoint.X - finishPanPoint.X, startPanPoint.Y - finishPanPoint.Y);
            WorkArea.Translate(diff);
            ResizeAndRedrawContent();
            DrawBitmap();
        }

        #endregion
    }
}
