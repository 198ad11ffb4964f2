/*
 * Shows a cross-section shape's tabular 2D points in a work area with a 2D view port, and turns
 * mouse actions on the drawing surface into chart events that carry physical coordinates. Setting
 * CrossingSection can start ZoomAll, which loads the shape's data set into the work area, zooms to
 * its full extent and redraws. The mouse wheel, the pan tool and the rectangle tool change the
 * view port and then redraw. The hit-test helpers compare table rows with a proximity radius built
 * from the view-port scale and screen DPI, or with a selection rectangle. The constructor's order
 * matters because settings, view port and construct settings are all attached to the work area.
 */
namespace FOG.GraphControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using FOG.Common.Geometry;
    using FOG.GraphControls.Controls;
    using FOG.GraphControls.Controls.CrossSection;
    using FOG.GraphControls.Controls.Utilities.Tools;
    using FOG.GraphControls.CoordinatePrimitive;
    using FOG.GraphControls.Interfaces;
    using FOG.GraphControls.Settings;
    using FOG.GraphControls.WorkArea;
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;

    using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;

    #region class CSGraphControl
    
    /// <summary>
    /// Chart control for a single cross-section shape; it reads points from the shape's Table,
    /// where column 0 is X and column 1 is Y.
    /// </summary>
    public class CSGraphControl : FogChart, ISingleViewPortChartEvents
    {
        /// <summary>
        /// Name passed to every CrossSectionGraphControlSetting created by InitializeSettings.
        /// </summary>
        private const string SETTING_NAME = "fogCSGraphCtrl";
        /// <summary>
        /// Data set last pushed to the work area; LoadSetOfTabData2D rebuilds it from the current
        /// shape.
        /// </summary>
        private IFOGSetOfTabData2D m_setOfTabData2D;
        private IFOGSpecificObject m_crossSectionShape;
        private readonly IViewPort2D m_viewPort;
        private readonly IFOGCrossingSectionSetting m_constructSettings;
        private ICSGraphControlSetting m_settings;
        /// <summary>
        /// Draws the mouse selection on DrawSurface; AllowDrawSelectionRectangle reads and writes
        /// its flag.
        /// </summary>
        private SurfaceSelectionDrawer m_selectionDrawer;
        #region конструктор
        
        /// <summary>
        /// WorkArea is created first: InitializeSettings goes through the Settings setter, which
        /// writes WorkArea.Settings, and StickUpConstructSettings does nothing while WorkArea is
        /// null.
        /// </summary>
        public CSGraphControl()
        {
            AutoZoomToNewCrossSection = true;
            // work area for data visualization
            WorkArea = new CrossSectionWorkArea();

            // init setting
            InitializeSettings();
            // create view port modeler for work area
            m_viewPort = new ViewPort2D();
            // init view port
            WorkArea.ViewPort = m_viewPort;

            // init construct settings
            m_constructSettings = new FogCrossingSectionSetting();
            // stick up construct settings
            StickUpConstructSettings();

            // init drawer
            m_selectionDrawer = new SurfaceSelectionDrawer(DrawSurface);

            // handle mouse events
            DrawSurface.MouseWheel += DrawSurface_MouseWheel;
            // Each handler converts the mouse location to physical coordinates and raises the
            // matching Chart* event only if someone subscribed.
            DrawSurface.MouseMove += DrawSurface_MouseMove;
            DrawSurface.MouseDoubleClick += DrawSurface_MouseDoubleClick;
            DrawSurface.MouseClick += DrawSurface_MouseClick;
            DrawSurface.MouseDown += DrawSurface_MouseDown;
            DrawSurface.MouseUp += DrawSurface_MouseUp;
        }

        #endregion
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoZoomToNewCrossSection { get; set; }

        #region свойство CrossingSection

 
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFOGSpecificObject CrossingSection
        {
            get
            {
                return m_crossSectionShape;
            }

            set
            {
                // Assigning a shape does not load its data by itself; only ZoomAll (run here when
                // the value is non-null and AutoZoomToNewCrossSection is set) or RefreshContent
                // pushes it to the work area. Assigning null leaves the old data shown until one
                // of them runs.
                m_crossSectionShape = value;
                if (m_crossSectionShape != null)
                {
                	if(AutoZoomToNewCrossSection)
                    	ZoomAll();
                }
            }
        }

        #endregion

        #region свойство ChartSetting
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICSGraphControlSetting Settings
        {
            get
            {
                // Lazy fallback after Settings was set to null: InitializeSettings assigns a new
                // default through the setter.
                if (m_settings == null)
                {
                    InitializeSettings();
                }

                return m_settings;
            }

            set
            {
                m_settings = value;
                // When the value is non-null, the getter returns the instance just stored, so the
                // work area gets that instance's WorkArea section; null clears the work-area
                // settings without going through the getter's lazy creation.
                WorkArea.Settings = m_settings == null ? null : Settings.WorkArea;
            }
        }

        #endregion

        #region свойство WorkArea
        /// <summary>
        /// Work area for visualization
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new CrossSectionWorkArea WorkArea
        {
            get
            {
                // Null when the base work area is not a CrossSectionWorkArea, which the null
                // checks below depend on.
                return base.WorkArea as CrossSectionWorkArea;
            }

            set
            {
                base.WorkArea = value;
            }
        }
        #endregion

        #region События

        #region  SelectPoint
        /// <summary>
        /// Событие, происходящее при нажатии мыши 
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseClick;
        #endregion

        #region  MovingPoint
        /// <summary>
        /// Событие, происходящее при перемещении мыши
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseMove;
        #endregion

        #region  AddObject
        /// <summary>
        /// Событие, происходящее при нажатии кнопки мыши
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseDown;
        #endregion

        #region  DeleteObject
        /// <summary>
        /// Событие, происходящее при отжатии кнопки мыши
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseUp;
        #endregion

        #region ChartMouseDoubleClick
        /// <summary>
        /// Событие, происходящее при двойном клике кнопкой мыши
        /// </summary>
        [Browsable(true)]
        public event ChartMouseAction ChartMouseDoubleClick;

        #endregion

        #region ChartMouseWheel
        /// <summary>
        /// Событие, происходящее при прокрутке колеса мыши
        /// </summary>
        [Browsable(true)] 
        public event ChartMouseAction ChartMouseWheel;
        #endregion
        #endregion

        /// <summary>
        /// Determines - Shift and Ctrl modifier keys must be pressed for start drawing of rectangle
        /// or this control always draw rectangle if mouse down
        /// </summary>
        [Browsable(true)]
        public bool AllowDrawSelectionRectangle
        {
            get
            {
                return m_selectionDrawer.AllowDrawSelectionRectangle;
            }

            set
            {
                m_selectionDrawer.AllowDrawSelectionRectangle = value;
            }
        }

        public IDomain2D CrossingSectionImageRectangle
        {
            get
            {
                if (WorkArea == null)
                {
                    return null;
                }

                return WorkArea.Backgroung.ImageRectangle;
            }
        }

        public Image CrossingSectionImage
        {
            get
            {
                if (WorkArea == null)
                {
                    return null;
                }

                return WorkArea.Backgroung.Image;
            }

            set
            {
                if (WorkArea != null)
                {
                    WorkArea.Backgroung.Image = value;
                }
            }
        }

        internal void LoadSetOfTabData2D()
        {
            // Reset first, so that with no shape the work area receives null and stops showing old
            // data.
            m_setOfTabData2D = null;

            if (m_crossSectionShape != null)
            {
                //загружаем данные
                m_setOfTabData2D = m_crossSectionShape.SetOfTabData2D;
            }

            if (WorkArea != null)
            {
                //передаем данные в графическую область
                WorkArea.TabularDataSet = m_setOfTabData2D;
            }
        }

        internal void StickUpConstructSettings()
        {
            if (WorkArea != null)
            {
                WorkArea.ConstructSettings = m_constructSettings;
            }
        }

        protected void InitializeSettings()
        {
            Settings = new CrossSectionGraphControlSetting(SETTING_NAME);
        }

		/// <summary>
		/// Load, then zoom, then draw: the full extent must be computed from the freshly loaded
		/// data set. Any exception in these steps is caught, so the call then ends without a redraw
		/// and without an error.
		/// </summary>
		public void ZoomAll()
		{
			try
			{
                // load set of tab data if any
				LoadSetOfTabData2D();
				
				if (WorkArea != null)
				{
					WorkArea.ZoomToFullExtent();
				}
				
				DrawContent();
			}
			catch (Exception)
			{
				return;
			}
		}
        /// <summary>
        /// Returns the row index of the first table point within the proximity radius of center
        /// (physical coordinates), or -1. The first match in row order wins, not the nearest one.
        /// </summary>
        public int GetPointOnLocation(IPoint2D center)
        {
            if (CanNotVisualize)
            {
                return -1;
            }

            double radius = 0;
            using (var graphics = CreateGraphics())
            {
                // Radius in physical units: physical width per device pixel times DpiX/25.
                // Example: SizeX 500, device width 1000 px, DpiX 96 gives 0.5 × 3.84 = 1.92.
                radius = WorkArea.ViewPort.PhysicalPort.SizeX / ((IViewPortDeviceConverter)WorkArea.ViewPort).DevicePort.Width * (graphics.DpiX / 25);
            }

            for (int i = 0; i < m_crossSectionShape.Table.RowCount; i++)
            {
                double[] coords = m_crossSectionShape.Table.Get(i);
                var dx = coords[0] - center.X;
                var dy = coords[1] - center.Y;

                // Squared distances are compared, so no square root is needed.
                if ((dx * dx + dy * dy) <= radius * radius)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Finds the first segment between rows i and i+1 whose distance from center is
        /// non-negative and within the proximity radius. It returns the [x, y] point that
        /// GetNormalParametersIfAny yields for it and sets previousVertexIndex to i. With fewer
        /// than two rows the loop does not run and the result is null with index -1.
        /// </summary>
        public double[] GetPointOnLineByLocation(IPoint2D center, out int previousVertexIndex)
        {
            previousVertexIndex = -1;
            if (CanNotVisualize)
            {
                return null;
            }

            // Same radius formula as GetPointOnLocation.
            double proximityRadius = (WorkArea.ViewPort.PhysicalPort.SizeX / ((IViewPortDeviceConverter)WorkArea.ViewPort).DevicePort.Width * (CreateGraphics().DpiX / 25));
            int i;
            for (i = 0; i < m_crossSectionShape.Table.RowCount - 1; i++)
            {
                double[] p1 = m_crossSectionShape.Table.Get(i);
                double[] p2 = m_crossSectionShape.Table.Get(i + 1);

                var segment = new FOG.Common.Geometry.GeometryLine(p1[0], p1[1], p2[0], p2[1]);
                double xc, yc;
                var dist = segment.GetNormalParametersIfAny(center.X, center.Y, out xc, out yc);
                if ((dist >= 0) && (dist <= proximityRadius))
                {
                    previousVertexIndex = i;
                    return new[] { xc, yc };
                }
            }

            return null;
        }

        /// <summary>
        /// Stops at the first row inside the rectangle. upperLeft must hold the smaller X and the
        /// larger Y: with upperLeft (0,10) and bottomRight (5,0), point (2,3) is inside, but
        /// swapping the corners matches nothing.
        /// </summary>
        public bool HasSelectedPoints(IPoint2D upperLeft, IPoint2D bottomRight)
        {
            if (CanNotVisualize)
            {
                return false;
            }

            for (int i = 0; i < m_crossSectionShape.Table.RowCount; i++)
            {
                double[] cOord = m_crossSectionShape.Table.Get(i);

                if ((cOord[0] >= upperLeft.X) && (cOord[0] <= bottomRight.X) &&
                    (cOord[1] <= upperLeft.Y) && (cOord[1] >= bottomRight.Y))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same rectangle rule as HasSelectedPoints, but it collects every matching row index in
        /// ascending order. It returns an empty list, never null, when nothing can be shown.
        /// </summary>
        public List<int> GetSelectedPoints(IPoint2D upperLeft, IPoint2D bottomRight)
        {
            List<int> selectedPointsIds = new List<int>();

            if (CanNotVisualize)
            {
                return selectedPointsIds;
            }

            for (int i = 0; i < m_crossSectionShape.Table.RowCount; i++)
            {
                var point = m_crossSectionShape.Table.Get(i);
                if ((point[0] >= upperLeft.X) && (point[0] <= bottomRight.X) &&
                    (point[1] <= upperLeft.Y) && (point[1] >= bottomRight.Y))
                {
                    selectedPointsIds.Add(i);
                }
            }

            return selectedPointsIds;
        }

        #region защищенные методы

        /// <summary>
        /// True when there is nothing to hit-test. It reads WorkArea.ViewPort, so WorkArea must not
        /// be null when it is evaluated.
        /// </summary>
        private bool CanNotVisualize
        {
            get
            {
                return (WorkArea.ViewPort == null) ||
                       (m_crossSectionShape == null) ||
                       (m_crossSectionShape.Table == null);
            }
        }

        /// <summary>
        /// Reloads the shape's data and redraws without rezooming, so the current view is kept; any
        /// exception is caught and ignored.
        /// </summary>
        public void RefreshContent()
        {
            try
            {
				LoadSetOfTabData2D();
                DrawContent();
            }
            catch
            {
            }
        }
       #endregion

       #region Обработчики событий
        /// <summary>
        /// Обработка события нажатия клавиши мыши на viewport
        /// </summary>
        
        private void DrawSurface_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left-button clicks reach ChartMouseClick.
            if(e.Button != MouseButtons.Left)
                return;
            
            if (ChartMouseClick != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseClick(this, args);
            }

             
        }

        private void DrawSurface_MouseWheel(object sender, MouseEventArgs e)
        {
            // Integer division by the system wheel delta (commonly 120) counts notches. Delta 240
            // gives 2 steps and a factor of 1.25² = 1.5625; Delta -120 gives 0.8. A delta below
            // one notch gives 0 steps and a factor of 1, so the view does not zoom but is still
            // redrawn.
            int steps = Math.Abs(e.Delta / SystemInformation.MouseWheelScrollDelta);
            double zoomFactor = Math.Pow(e.Delta > 0 ? 1.25 : 0.8, steps);

            WorkArea.Zoom(zoomFactor);

            ResizeAndRedrawContent();

            if (ChartMouseWheel != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                // Converted after the zoom, so subscribers get coordinates in the new view.
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseWheel(this, args);
            }
        }

        private void DrawSurface_MouseMove(object sender, MouseEventArgs e)
        {
            if (ChartMouseMove != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseMove(this, args);
            }
        }
        /// <summary>
        /// Handles Mouse Down event
        /// </summary>
        

        private void DrawSurface_MouseDown(object sender, MouseEventArgs e)
        {
            // This is needed for full size selection
            this.OnMouseDown(e);
            // OnMouseDown has just raised the control's own MouseDown before this event, so those
            // subscribers run first.
            if (ChartMouseDown != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseDown(this, args);
            }
        }

        private void DrawSurface_MouseUp(object sender, MouseEventArgs e)
        {
            // Mirrors MouseDown: the control-level MouseUp is raised before ChartMouseUp.
            this.OnMouseUp(e);
            if (ChartMouseUp != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseUp(this, args);
            }
        }

        private void DrawSurface_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ChartMouseDoubleClick != null)
            {
                // подготовим данные
                Point actionPosition = e.Location;
                IPoint2D removableCoord = WorkArea.ViewPort.ConvertToPhysical(actionPosition);
                // создадим аргументы события
                ChartMouseEventArgs args = new ChartMouseEventArgs(e, removableCoord);
                // вызовем событие
                ChartMouseDoubleClick(this, args);
            }
        }
        #endregion
        


        #region класс ToolsManager

        private ToolsManager m_toolsManager;

        /// <summary>
        /// Hooks the Pan and RectangleSelected events only for the tools in the collection at the
        /// moment of assignment.
        /// </summary>
        public ToolsManager ToolsManager
        {
            get
            {
                return m_toolsManager;
            }

            set
            {
                m_toolsManager = value;
                if (m_toolsManager != null)
                {
                    foreach (var tool in m_toolsManager.Tools)
                    {
                        if (tool is PanGraphicControlTool)
                        {
                            ((PanGraphicControlTool)tool).Pan += OnPanTool;
                        }

                        if (tool is RectangleGraphicControlTool)
                        {
                            ((RectangleGraphicControlTool)tool).RectangleSelected += OnRectangleSelectedTool;
                        }
                    }
                }
            }
        }

        #region таумлип
        /// <summary>
        /// Обработчик события выделения прямоугольника для зума
        /// </summary>
        /// <param name="sender">отправитель</param>
        /// <param name="screenRectange">Выделенный прямоугольник</param>
        private void OnRectangleSelectedTool(RectangleGraphicControlTool sender, Rectangle screenRectange)
        {
            // Without a loaded data set the rectangle is ignored and nothing is redrawn.
            if (WorkArea.TabularDataSet == null)
            {
                return;
            }

            // The screen rectangle is mapped to local coordinates first; a mode other than ZoomIn
            // or ZoomOut changes nothing but still redraws.
            if (sender.Mode == FogChartToolCode.ZoomIn)
            {
                // увеличиваем прямоугольник обзора рабочей области
                WorkArea.ZoomIn(ScreenToLocalRect(screenRectange));
            }
            else if (sender.Mode == FogChartToolCode.ZoomOut)
            {
                // увеличиваем прямоугольник обзора рабочей области
                WorkArea.ZoomOut(ScreenToLocalRect(screenRectange));
            }

            ResizeAndRedrawContent();
        }

        /// <summary>
        /// Обработчик события панорамирования
        /// </summary>
        /// <param name="sender">отправитель</param>
        /// <param name="startPanPoint">Начало панорамирования</param>
        /// <param name="finishPanPoint">Конец пакорамирования</param>
        private void OnPanTool(PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint)
        {
            // Offset is start minus finish: a drag from (100,100) to (130,90) gives (-30,10),
            // which is handed to Translate.
            Size panOffset = new Size(startPanPoint.X - finishPanPoint.X,
                                      startPanPoint.Y - finishPanPoint.Y);

            // панорамируем рабочую область
            WorkArea.Translate(panOffset);

            // обновляем содержимое
            ResizeAndRedrawContent();
        }
        #endregion
        #endregion

        /// <summary>
        /// When there is no work area a 1×1 rectangle is returned, so the base class never gets an
        /// empty bound.
        /// </summary>
        protected override Rectangle DrawAreaBound
        {
            get
            {
                if(WorkArea == null)
                    return new Rectangle(0, 0, 1, 1);

                return WorkArea.DrawArea.AreaBoundary;
            }
        }
    }
    #endregion
}
