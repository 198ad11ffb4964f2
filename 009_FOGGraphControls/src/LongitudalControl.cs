/*
 * A WinForms chart control that shows a longitudinal profile. It holds a profile context that owns
 * the datasets, settings and work area, and gives that work area to the base chart. Loading data
 * zooms to the full extent and redraws. Tools supplied through ToolsManager report clicks, double
 * clicks, pans and rectangle selections, and the handlers turn these into selection, edit, zoom or
 * translate actions, each followed by a redraw. Screen points map to the draw surface's client
 * coordinates and then through the main viewport to domain coordinates, while the flag
 * m_sendOnChangePictureEvent lets the picture-changed event fire once per arming.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Controls.Utilities.Tools;
using FOG.GraphControls.WorkArea;
using Point = System.Drawing.Point;

namespace FOG.GraphControls
{
    internal class LongitudalControl : FogChart
    {
        /// <summary>
        /// Owns the datasets, settings, drawers factory and work area; the constructor hands its
        /// WorkArea to the base chart, so the properties below read through it.
        /// </summary>
        readonly LongitudinalProfileContext m_profileContext = new LongitudinalProfileContext();
        
        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudinalProfileDataset ProfileDataset
        {
            get { return m_profileContext.ProfileDataset; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudinalProfileDataset ProfileBackgroundDataset
        {
            get { return m_profileContext.ProfileBackgroundDataset; }
        }

        #endregion
        
        #region Methods

        public void LoadData(ILongitudinalProfileDataset dataset)
        {
            m_profileContext.LoadData(dataset);
            // Fits the whole new dataset into view before redrawing, so the picture matches the
            // dataset's extent.
            ZoomAll();
            DrawProfile();
        }

        public void LoadBackgroundData(ILongitudinalProfileDataset dataset)
        {
            m_profileContext.LoadBackgroundData(dataset);
            // Tests the passed dataset and also the background dataset as the context holds it
            // after loading; when both are empty, the current view is left untouched.
            if (dataset.IsEmpty == false || ProfileBackgroundDataset.IsEmpty == false)
            {
                ZoomAll();
                DrawProfile();
            }
        }

        public IProfileDrawersFactory DrawersFactory
        {
            set { m_profileContext.DrawersFactory = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTableVisible
        {
            get { return ProfileWorkArea.IsTableVisible; }
            set
            {
                // Arms the one-shot flag so the next FireOnChangeSurfacePictureEvent call actually
                // raises the event after the table is shown or hidden.
                m_sendOnChangePictureEvent = true;
                ProfileWorkArea.IsTableVisible = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ILongitudalProfileControlSetting Settings
        {
            get { return m_profileContext.Settings; }
            set { m_profileContext.Settings = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ContainsChangedElements
        {
            // A missing dataset counts as having no changes.
            get { return (ProfileDataset == null) ? false : ProfileDataset.ContainsChangedElements; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WorkArea.WorkArea ProfileWorkArea
        {
            // Null when the base WorkArea is not this concrete type; DrawProfile and DrawAreaBound
            // guard against that.
            get { return WorkArea as WorkArea.WorkArea; }
        }

        public ToolsManager ToolsManager
        {
            set
            {
                // Assigning null just clears the manager; the mode is pushed only to a non-null
                // manager.
                m_toolsManager = value;

                if (m_toolsManager == null)
                {
                    return;
                }
                // Every tool gets the click and double-click handlers; pan and rectangle tools
                // also get their own specific events.
                foreach (GraphicControlTool tool in m_toolsManager.Tools)
                {
                    tool.Click += OnClick;
                    tool.DoubleClick += OnDoubleClick;
                    if (tool is PanGraphicControlTool)
                    {
                        ((PanGraphicControlTool)tool).Pan += OnPan;
                    }
                    if (tool is RectangleGraphicControlTool)
                    {
                        ((RectangleGraphicControlTool)tool).RectangleSelected += OnRectangleSelected;
                    }
                }
                // Applies the mode stored earlier, because the Mode setter forwards a value only
                // when a manager already exists.
                m_toolsManager.Mode = m_mode;
            }
        }

        #endregion

        /// <summary>
        /// Обработка события выбора прямоугольника на карте в зависимости от выбранного инструмента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="screenRectange"></param>
        private void OnRectangleSelected(RectangleGraphicControlTool sender, Rectangle screenRectange)
        {
            // Without a dataset the handler does nothing, not even the redraw at the end.
            if (ProfileDataset == null)
            {
                return;
            }

            // The tool's mode picks the action; any other mode only gets the redraw below.
            switch (sender.Mode)
            {
                case FogChartToolCode.EditObject:
                    IDomain2D intersectingDomain1 = ScreenToDomainRect(screenRectange);
                    //проверяем, выбран ли колодец
                    string id = ProfileDataset.Manholes.FindIntersectingItemId(intersectingDomain1);
                    // An empty id means no hit, and manholes take priority: pipes are searched
                    // only when no manhole intersects the rectangle.
                    if (id.Length > 0)
                    {
                        FireOnEditManholeEvent(id);
                    }
                    else
                    {
                        id = ProfileDataset.Pipes.FindIntersectingItemId(intersectingDomain1);
                        if (id.Length > 0)
                        {
                            FireOnEditPipeEvent(id);
                        }
                    }
                    break;

                case FogChartToolCode.Select:
                    IDomain2D intersectingDomain2 = ScreenToDomainRect(screenRectange);
                    // Selection is done in domain coordinates, and listeners then receive the
                    // dataset's selected objects.
                    ProfileDataset.Select(intersectingDomain2);
                    FireOnSelectObjectsEvent();
                    break;

                case FogChartToolCode.ZoomIn:
                    // Zoom rectangles are passed in local surface coordinates, not domain ones.
                    ProfileWorkArea.ZoomIn(ScreenToLocalRect(screenRectange));
                    break;

                case FogChartToolCode.ZoomOut:
                    ProfileWorkArea.ZoomOut(ScreenToLocalRect(screenRectange));
                    break;
            }
            // Runs after every mode, including edit and select, so the view always refreshes and
            // raises the picture event.
            ResizeAndDraw();
        }

        private void ResizeAndDraw()
        {
            // Arms the flag so the picture event fires exactly once after the resize and redraw.
            m_sendOnChangePictureEvent = true;
            ResizeAndRedrawContent();
            FireOnChangeSurfacePictureEvent();
        }

        private void OnPan(PanGraphicControlTool sender, Point startPanPoint, Point finishPanPoint)
        {
            // The offset is start minus finish: dragging from (100,50) to (130,40) gives
            // Size(-30,10), which is passed to Translate.
            Size sizeTranslation = new Size(startPanPoint.X - finishPanPoint.X, startPanPoint.Y - finishPanPoint.Y);

            ProfileWorkArea.Translate(sizeTranslation);
            ResizeAndDraw();
        }

        private void OnDoubleClick(GraphicControlTool sender, Point point)
        {
            // Double clicks act only in select mode and only when a dataset is loaded.
            if (sender.Mode != FogChartToolCode.Select || ProfileDataset == null)
            {
                return;
            }
            IPoint2D physicalPoint = ScreenToDomainPoint(point);

            string id;
            // The currently selected collection decides what is searched, and manholes are
            // searched when nothing is selected; the resulting id is passed on even when it is
            // empty.
            if (ProfileDataset.Manholes.IsSelected)
            {
                id = ProfileDataset.Manholes.FindIntersectingItemId(physicalPoint);
                FireOnEditManholeEvent(id);
            }
            else if (ProfileDataset.Pipes.IsSelected)
            {
                id = ProfileDataset.Pipes.FindIntersectingItemId(physicalPoint);
                FireOnEditPipeEvent(id);
            }
            else
            {
                id = ProfileDataset.Manholes.FindIntersectingItemId(physicalPoint);
                FireOnEditManholeEvent(id);
            }
            // Repaints the bitmap without resizing, so no picture-changed event is raised here.
            FireOnSelectObjectsEvent();
            DrawBitmap();
        }

        private void OnClick(GraphicControlTool sender, Point point)
        {
            if (sender.Mode != FogChartToolCode.Select || ProfileDataset == null)
            {
                return;
            }
            // Requires Shift alone: a Ctrl+Shift click fails this comparison and is ignored.
            if (ModifierKeys != Keys.Shift)
            {
                return;
            }
            IPoint2D physicalPoint = ScreenToDomainPoint(point);

            ProfileDataset.SelectManhole(physicalPoint);
            FireOnSelectObjectsEvent();
            DrawBitmap();
        }

        /// <summary>
        /// Resizes the work area to rectangleToDraw, draws it onto the given Graphics, and then
        /// resizes it back to its saved on-screen boundary, using a drawer over the draw surface's
        /// own Graphics so later screen drawing has the right layout again.
        /// </summary>
        public void DrawToCustomRectangle(Graphics graphics, Rectangle rectangleToDraw, bool scaleSymbols)
        {
            PrepareGraphics(graphics, scaleSymbols);

            // Store initial boundary
            Rectangle initialBoundary = ProfileWorkArea.AreaBoundary;

            // Draw to custom rectangle
            using (ISimpleDrawer customRectDrawer = new SimpleGraphicsDrawer(graphics)
                {
                    ScaleSymbolsAccordingToUnits = scaleSymbols
                })
            {
                ProfileWorkArea.Resize(rectangleToDraw, customRectDrawer);
                ProfileWorkArea.Draw(customRectDrawer);
                graphics.PixelOffsetMode = PixelOffsetMode.None;
            }
            // Restores the layout using the on-screen surface's Graphics, so that measurements
            // once again match the screen rather than the target Graphics.
            using (Graphics g = DrawSurface.CreateGraphics())
            {
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(g);
                ProfileWorkArea.Resize(initialBoundary, drawer);
            }
        }

        /// <summary>
        /// Resets smoothing and compositing and clears to white; when symbols are not scaled, it
        /// forces pixel units at scale 1, otherwise the caller's page unit and scale are kept.
        /// </summary>
        private static void PrepareGraphics(Graphics graphics, bool scaleSymbols)
        {
            GraphicsUnit oldGraphicUnit = graphics.PageUnit;
            graphics.PageUnit = oldGraphicUnit;
            graphics.SmoothingMode = SmoothingMode.None;
            graphics.CompositingQuality = CompositingQuality.Default;

            if (scaleSymbols == false)
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.PageScale = 1;
            }

            graphics.Clear(Color.White);
        }

        /// <summary>
        /// Рисует профиль с отступом
        /// </summary>
        /// <param name="graphics"></param>
        public void Draw(Graphics graphics)
        {
            // The container isolates the state changes below, so the caller's Graphics settings
            // return after EndContainer.
            GraphicsContainer container = graphics.BeginContainer();
            {
                graphics.Clear(Color.White);
                graphics.SmoothingMode = SmoothingMode.None;
                graphics.CompositingQuality = CompositingQuality.Default;
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.PageScale = 1;
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(graphics);
                ProfileWorkArea.Draw(drawer);
                graphics.PixelOffsetMode = PixelOffsetMode.None;
            }
            graphics.EndContainer(container);
        }

        public void DrawProfile()
        {
            if (ProfileWorkArea == null)
            {
                return;
            }
            // Forces a full redraw instead of reusing cached content.
            ProfileWorkArea.IsNeedRedraw = true;
            DrawContent();
            // Raises the event only if some earlier step armed the flag.
            FireOnChangeSurfacePictureEvent();
        }

        /// <summary>
        /// Для заданного картинку размера и нового размера находит размер
        /// для рисования картинки
        /// </summary>
        /// <param name="originalSize"></param>
        /// <param name="newSize"></param>
        /// <param name="coef"></param>
        /// <returns></returns>
        private static Size GetRestrictSize(Size originalSize, Size newSize, ref float coef)
        {
            //Коэфициент пересчета высоты
            Size retValue = new Size(1, 1);
            coef = 1;

            //Обработать случай, когда высота содержимого равна 0
            if (originalSize.Height == 0)
            {
                // Zero-height content yields a zero height and leaves coef at 1; zero width is
                // handled the same way just below.
                return new Size(newSize.Width, 0);
            }

            //Обработать случай, когда ширина содержимого равна 0
            if (originalSize.Width == 0)
            {
                return new Size(0, newSize.Height);
            }

            // Fits the content's aspect ratio inside newSize. For example, 400x100 content (ratio
            // 4) in a 200x200 area (ratio 1) is wider, giving 200x50; 100x400 content gives
            // 50x200.
            float contentDisplayRatio = (float)originalSize.Width / originalSize.Height;
            float screenDisplayRatio = (float)newSize.Width / newSize.Height;

            if (contentDisplayRatio > screenDisplayRatio)
            {
                retValue.Width = newSize.Width;
                retValue.Height = (int)(newSize.Width / contentDisplayRatio);
            }
            else
            {
                retValue.Width = (int)(newSize.Height * contentDisplayRatio);
                retValue.Height = newSize.Height;
            }
            // Uniform scale from the original size to the fitted size, taken from the widths:
            // 200/400 = 0.5 in both examples above.
            coef = (float)retValue.Width / originalSize.Width;
            return retValue;
        }

        public Size GetAdjustedBitmapSize(Size size, out float coefficient)
        {
            coefficient = 1;
            // Fits the base chart's work area size into the requested size and reports the scale
            // through coefficient.
            return GetRestrictSize(GetWorkArea().Size, size, ref coefficient);
        }

        public FogChartToolCode Mode
        {
            set
            {
                // Stored even without a manager, so that a later ToolsManager assignment can apply
                // it.
                m_mode = value;
                if (m_toolsManager != null)
                {
                    m_toolsManager.Mode = value;
                }
            }
        }

        protected override Rectangle DrawAreaBound
        {
            get
            {
                // A 1x1 placeholder is used when there is no work area.
                return (ProfileWorkArea == null) ? new Rectangle(0, 0, 1, 1) : ProfileWorkArea.DrawArea.AreaBoundary;
            }
        }

        Point ScreenToLocalPoint(Point point)
        {
            // Tool points arrive in screen coordinates and are converted to the draw surface's
            // client coordinates.
            return DrawSurface.PointToClient(point);
        }

        IPoint2D ScreenToDomainPoint(Point point)
        {
            // Screen, then surface client, then the physical domain through the main viewport.
            return ProfileWorkArea.MainViewPort.ConvertToPhysical(ScreenToLocalPoint(point));
        }

        IDomain2D ScreenToDomainRect(Rectangle rect)
        {
            return ProfileWorkArea.MainViewPort.ConvertToPhysical(ScreenToLocalRect(rect));
        }

        internal void OnProfileSettingsChanges()
        {
            // Rebuilds the work area's viewport list after profile settings change.
            ProfileWorkArea.UpdateViewPortList(CommonUtils.Missing);
        }

        #region Events

        public event OnPhysicalExtentChanged PhysicalExtentChanged;

        private void RaisePhysicalExtentChanged(IDomain2dCollection currentPhysicalDomains)
        {
            if (PhysicalExtentChanged != null)
            {
                // Forwards the work area's extent change, which the constructor subscribed to.
                PhysicalExtentChanged(currentPhysicalDomains);
            }
        }

        /// <summary>
        /// Событие, возникающее при редактирования трубы профиля
        /// </summary>
        public event OnEditObject OnEditPipe;

        protected virtual void FireOnEditPipeEvent(string id)
        {
            if (OnEditPipe != null)
            {
                OnEditPipe(id);
            }
        }

        /// <summary>
        /// Событие, возникающее при редактирования колодца профиля
        /// </summary>
        public event OnEditObject OnEditManhole;

        private void FireOnEditManholeEvent(string id)
        {
            if (OnEditManhole != null)
            {
                OnEditManhole(id);
            }
        }

        /// <summary>
        /// Событие, возникающее при изменении картинки на поверхности
        /// </summary>
        public event OnChangePicture OnChangeSurfacePicture;

        private void FireOnChangeSurfacePictureEvent()
        {
            // One-shot: the flag is cleared even when nobody is subscribed, so later calls stay
            // silent until an action re-arms it.
            if (m_sendOnChangePictureEvent)
            {
                if (OnChangeSurfacePicture != null)
                {
                    OnChangeSurfacePicture();
                }
                m_sendOnChangePictureEvent = false;
            }
        }

        public event OnSelectObject OnSelectObjects;

        private void FireOnSelectObjectsEvent()
        {
            // Nothing is sent without a dataset or subscribers.
            if (ProfileDataset != null && OnSelectObjects != null)
            {
                OnSelectObjects(ProfileDataset.GetSelectedObjects());
            }
        }

        #endregion

        private void DrawSurface_MouseWheel(object sender, MouseEventArgs e)
        {
            // Delta comes in multiples of 120 per notch; with 3 scroll lines, one notch forward
            // gives 120*3/120 = 3 steps and a zoom factor of 1.3, and one notch back gives 0.7.
            // Multiplying before dividing lets partial deltas of 40 still count as one step.
            int stepsCount = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
            try
            {
                if (stepsCount != 0)
                {
                    ProfileWorkArea.Zoom(1 + 0.1 * stepsCount);
                }
            }
            catch (Exception) { }
            // The redraw and picture event happen even when the step count is zero or the zoom
            // threw.
            m_sendOnChangePictureEvent = true;
            ResizeAndRedrawContent();
            FireOnChangeSurfacePictureEvent();
        }

        public void ZoomAll()
        {
            try 
            {
                m_profileContext.ZoomAll();
                ResizeAndRedrawContent();
                // Armed after the redraw but not fired here; the next
                // FireOnChangeSurfacePictureEvent, such as the one in DrawProfile after LoadData,
                // sends it.
                m_sendOnChangePictureEvent = true;
            }
            catch (Exception) { }
        }

        public void UnselectAll()
        {
            try
            {
                // Armed first so that DrawProfile's event actually fires.
                m_sendOnChangePictureEvent = true;
                ProfileDataset.DeselectAll();
                FireOnSelectObjectsEvent();
                DrawProfile();
            }
            catch (Exception) { }
        }

        public void SelectAll()
        {
            try
            {
                m_sendOnChangePictureEvent = true;
                ProfileDataset.SelectAll();
                FireOnSelectObjectsEvent();
                DrawProfile();
            }
            catch (Exception) { }
        }

        public delegate void OnChangePicture();
        public delegate void OnEditObject(string id);
        public delegate void OnSelectObject(IFOGLongitudinalSectionContent sectionObject);

        #region Atributes
        
        /// <summary>
        /// One-shot gate consumed by FireOnChangeSurfacePictureEvent and set by actions that change
        /// the picture.
        /// </summary>
        private bool m_sendOnChangePictureEvent = false;
        /// <summary>
        /// Defaults to Select, so the click handlers work before any Mode is assigned.
        /// </summary>
        protected FogChartToolCode m_mode = FogChartToolCode.Select;
        private ToolsManager m_toolsManager;

        #endregion

        #region Constructors

        public LongitudalControl()
        {
            try
            {
                InitializeComponent();
                // Must come before the subscription below, because ProfileWorkArea reads the base
                // WorkArea set here.
                WorkArea = m_profileContext.WorkArea;
                ProfileWorkArea.PhysicalExtentChanged += RaisePhysicalExtentChanged;
                DrawSurface.MouseWheel += DrawSurface_MouseWheel;
                // Armed so that the first drawing raises the picture-changed event.
                m_sendOnChangePictureEvent = true;
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(null, ex.ToString());
            }
        }

        #endregion
        /// <summary>
        /// Освобождение ресурсов, занимаемых элементом управления.
        /// </summary>
        /// <param name="disposing">
        /// true - если уже производится очистка ресурсов, занимаемых
        /// компонентами элемента управления; в противном случае - false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The assigned tools manager is disposed together with the control, whatever the value
            // of disposing.
            if (m_toolsManager != null)
            {
                m_toolsManager.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof (LongitudalControl));
            this.SuspendLayout();
            // 
            // LongitudalControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = Color.Transparent;
            this.Name = "LongitudalControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
