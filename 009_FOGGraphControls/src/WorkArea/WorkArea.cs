/*
 * Longitudinal profile work area. It creates and registers its child areas: background mark lines,
 * legend, X axis, a list of Y axes, background and foreground profile draw areas, table, table
 * legend and curve legend. It keeps one view port per unit, with the main profile unit always
 * first. That list and the Y axes are rebuilt from the visible curves of the dataset. Constrained
 * physical ports come from a WorkAreaPhysicalPortResizeStrategy that is refilled with the current
 * boundary, settings, width and padded full extents on each call. ResizeSubArea runs the layout,
 * device port, physical-port validation and axis marks in that order; Draw resizes when needed and
 * then draws the children.
 */
using System.Drawing;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Drawers;
using FOG.GraphControls.WorkArea.Profile;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Common;

namespace FOG.GraphControls.WorkArea
{
    public sealed class WorkArea : LongitudalProfileArea, IProfileWorkArea
    {
        /// <summary>
        /// Starts as the null layout object and is replaced whenever the drawer factory is
        /// transferred.
        /// </summary>
        private IProfileWorkAreaLayout m_layout;

        #region Constructors

        public WorkArea():base()
        {          
            BackgroundMarkLinesArea = new ProfileBackgroundMarkLinesArea();
            AxisX = new Axis(TypeAxis.Horizontal) { Unit = FOG.Common.Properties.Resources.LONGITUDINAL_PROFILE_X_AXIS_MARK };
            AxisYList = new AxisList();
            // The main-unit axis and view port are always entry 0; UpdateViewPortList rebuilds
            // them the same way after clearing.
            AxisYList.AddAxis(TypeAxis.Vertical, MainProfileUnit, true);
            AxisYList[0].Unit = FOG.Common.Properties.Resources.LONGITUDINAL_PROFILE_Y_AXIS_MARK;
            DrawArea = new ProfileDrawArea(false) { TransparencyCoefficient = 1.0f};
            DrawBackgroundArea = new ProfileDrawArea(true) { TransparencyCoefficient = 0.3f};
            LegendArea = new LegendArea();
            CurveLegendArea = new CurveLegendArea();
            TableArea = new TableArea();
            TableLegendArea = new TableLegendArea();

            AddGraphArea(BackgroundMarkLinesArea);
            AddGraphArea(LegendArea);
            AddGraphArea(AxisX);
            AddGraphArea(AxisYList);
            AddGraphArea(DrawBackgroundArea);
            AddGraphArea(DrawArea);
            AddGraphArea(TableArea);
            AddGraphArea(TableLegendArea);
            AddGraphArea(CurveLegendArea);

            IViewPort2DList viewPorts = new ViewPort2DList();
            viewPorts.AddViewPort(new ViewPort2D(), MainProfileUnit, false);
            ViewPorts = viewPorts;

            m_layout = NullProfileWorkAreaLayout.Instance;
            // The strategy keeps this ViewPorts reference, and this class never reassigns it.
            // UpdateViewPortList clears and refills ViewPorts, so the strategy sees the rebuilt
            // ports.
            PhysicalPortResizeStrategy = new WorkAreaPhysicalPortResizeStrategy() { ViewPorts = ViewPorts };
            m_resizeSubAreaBeforeDraw = true;
        }

        #endregion

        #region Properties

        private WorkAreaPhysicalPortResizeStrategy PhysicalPortResizeStrategy { get; set; }

        private ILongitudinalProfileDataset m_backgroundProfileDataset;

        /// <summary>
        /// Gets or sets the dataset that contains background longitudinal profile.
        /// </summary>
        public ILongitudinalProfileDataset BackgroundProfileDataset
        {
            get { return m_backgroundProfileDataset; }
            set
            {
                // The dataset gets the current presentation settings; resizing is flagged and the
                // draw area is updated even when the value is null.
                m_backgroundProfileDataset = value;
                if (m_backgroundProfileDataset != null)
                {
                    m_backgroundProfileDataset.DatasetSettings = ContentPresentationSettings;
                }
                IsNeedResize = true;
                TransferBackgroundProfileDatasetToChildren();
            }
        }

        /// <summary>
        /// Transfers the background profile dataset to the children areas.
        /// </summary>
        public void TransferBackgroundProfileDatasetToChildren()
        {
            if (DrawBackgroundArea != null)
            {
                DrawBackgroundArea.ProfileDataset = BackgroundProfileDataset;
            }
        }

        protected override void TransferDrawerFactoryToChildren()
        {
            base.TransferDrawerFactoryToChildren();
            // With no drawer factory, the null layout is used; either way, the layout is
            // initialized with this work area before any resize uses it.
            m_layout = DrawerFactory != null ?
                DrawerFactory.CreateProfileWorkAreaLayout() : NullProfileWorkAreaLayout.Instance;
            m_layout.Initialize(this);
        }

        protected override void TransferProfileDatasetToChildren()
        {
            // Missing tells UpdateViewPortList to use ProfileDataset, so view ports and Y axes are
            // rebuilt before the base class passes the dataset on.
            UpdateViewPortList(CommonUtils.Missing);
            base.TransferProfileDatasetToChildren();
        }

        /// <summary>
        /// A System.Reflection.Missing argument selects ProfileDataset; any other non-dataset
        /// argument leaves only the main-unit axis and view port.
        /// </summary>
        internal override void UpdateViewPortList(object dataset)
        {
            var incomeDataset = (dataset as ILongitudinalProfileDataset);
            if (dataset is System.Reflection.Missing)
            {
                incomeDataset = ProfileDataset;
            }

            AxisYList.Clear();
            ViewPorts.Clear();
            
            AxisYList.AddAxis(TypeAxis.Vertical, MainProfileUnit, true);
            AxisYList[0].Unit = FOG.Common.Properties.Resources.LONGITUDINAL_PROFILE_Y_AXIS_MARK;
            ViewPorts.AddViewPort(new ViewPort2D(), MainProfileUnit, false);

            // Only elements with a visible curve setting that has a line add ports and axes.
            // Curves are matched by element name, in Z order.
            if (incomeDataset != null && ContentPresentationSettings != null)
            {
                var resultElements = incomeDataset.ResultElementSet;
                if (resultElements.Count > 0)
                {
                    var curveSet = ContentPresentationSettings.CurveLegend.CurveSet;
                    foreach (var resultElement in resultElements.GetResultElementsInZOrder())
                    {
                        if (resultElement != null)
                        {
                            string name = resultElement.Name;
                            var curveSetting = curveSet.GetCurve(name);
                            var lineSetting = curveSetting != null ? curveSetting.Line : null;
                            if (curveSetting != null && curveSetting.IsVisible.Value && lineSetting != null)
                            {
                                // One view port per unit: elements that share a unit reuse the
                                // first port.
                                if (!ViewPorts.ContainsName(resultElement.Unit))
                                {
                                    ViewPorts.AddViewPort(new ViewPort2D(), resultElement.Unit, false);
                                }

                                // The last constructor argument alternates. The main axis leaves a
                                // count of 1, so the next axis gets false, the one after true, and
                                // so on.
                                if (AxisYList.Count % 2 == 0)
                                {
                                    AxisYList.AddAxis(TypeAxis.Vertical, resultElement.Unit, true);
                                }
                                else
                                {
                                    AxisYList.AddAxis(TypeAxis.Vertical, resultElement.Unit, false);
                                }
                            }
                        }
                    }
                }
            }

            // The general view port is recalculated from the rebuilt list before the base update
            // runs.
            ViewPorts.RecalculateGeneralViewPort();
            base.UpdateViewPortList(dataset);
        }

        /// <summary>
        /// X marks come only from the main view port, and X arrays are reset to empty when it is
        /// absent. Y marks are generated per view port and copied to the axis found by that port's
        /// name, so each view port name must exist in AxisYList.
        /// </summary>
        private void SetAxises(ISimpleDrawer simpleDrawer, Font fontX, Font fontY)
        {
            if (MainViewPort != null)
            {
                MainViewPort.GenerateMarks(simpleDrawer, fontX, fontY, AxisX.Unit, string.Empty);
            }

            if (AxisX != null)
            {
                AxisX.ArrayMarks = MainViewPort != null ? 
                    MainViewPort.AxisMarkX : new AxisMarkArray();
            }

            if (AxisX != null)
            {
                AxisX.ArraySignedMarks = MainViewPort != null ? 
                    MainViewPort.SignedAxisMarkX : new SignedAxisMarkArray();
            }

            for (int i = 0; i < ViewPorts.Count; i++)
            {
                IViewPort2D viewPort = ViewPorts[i];
                string name = ViewPorts.GetName(i);
                if (viewPort != null && AxisYList != null)
                {
                    viewPort.GenerateMarks(simpleDrawer, fontX,
                        fontY, string.Empty, AxisYList[name].Unit);
                    if (AxisYList != null)
                    {
                        AxisYList[name].ArrayMarks = viewPort.AxisMarkY;
                    }

                    if (AxisYList != null)
                    {
                        AxisYList[name].ArraySignedMarks = viewPort.SignedAxisMarkY;
                    }
                }
            }
        }

        private IDomain2dCollection GetCommonGabarite()
        {
            // Per-unit element extents; with no dataset or no elements, a single default extent
            // under the main unit is used.
            IDomain2dCollection extents = ProfileDataset != null ? ProfileDataset.GetElementExtents() : new Domain2dCollection();
            if (extents.Count == 0)
            {
                extents.Add(MainProfileUnit, ViewPort2D.DefaultPhysicalPort);
            }
            return extents;
        }

        private IDomain2dCollection GetFullExtent()
        {
            IDomain2dCollection extents = GetCommonGabarite();
            if (extents == null)
            {
                extents = new Domain2dCollection();
            }
            if (extents.Count == 0)
            {
                extents.Add(MainProfileUnit, ViewPort2D.DefaultPhysicalPort);
            }
            // Padding factors: 5% on both axes, or 12.5% on X when IsZoomNoValueInFullExtent is
            // on. The factors are applied to every unit's extent through ZoomY and ZoomX.
            var yFactor = 1.05;
            var xFactor = 1.05;
            if (Settings != null && Settings.IsZoomNoValueInFullExtent.Value)
            {
                xFactor = 1.125;
            }          
            foreach (var extent in extents.Values)
            {
                extent.ZoomY(yFactor);
                extent.ZoomX(xFactor);
            }

            return extents;
        }

        /// <summary>
        /// Sets every view port's physical port from the padded full extent of its unit.
        /// </summary>
        public void ZoomToFullExtentWithNormalization()
        {
            var extents = GetFullExtent();
            NormalizePhysicalViewPorts(ViewPorts, extents);
        }

        protected override IDomain2D GetPhysicalPortWithConstrains(IDomain2D source, string unit)
        {
            // Every input is refreshed on each call, including a fresh GetFullExtent, so the
            // strategy uses the current boundary, settings and width.
            PhysicalPortResizeStrategy.AreaBoundary = AreaBoundary;
            PhysicalPortResizeStrategy.MainProfileUnit = MainProfileUnit;
            PhysicalPortResizeStrategy.Settings = Settings;
            PhysicalPortResizeStrategy.WidthInInternalMeters = WidthInInternalMeters;
            PhysicalPortResizeStrategy.FullExtents = GetFullExtent();
            return PhysicalPortResizeStrategy.GetPhysicalPortWithConstrains(source, unit);
        }

        private bool m_isTableVisible;
        public bool IsTableVisible
        {
            // When table settings exist, they are the source of truth and the cached field is
            // overwritten from them; otherwise the last value set is returned.
            get
            {
                if (m_settings != null && m_settings.TableArea != null)
                {
                    m_isTableVisible = m_settings.TableArea.IsDrawTable.Value;
                }
                return m_isTableVisible;
            }
            set
            {
                m_isTableVisible = value;
                if (m_settings != null && m_settings.TableArea != null)
                {
                    // The value is written back to the settings as well, so the getter returns it,
                    // and a resize is flagged to make room for the table.
                    m_settings.TableArea.IsDrawTable.Value = m_isTableVisible;
                }
                IsNeedResize = true;
            }
        }
        #endregion

        #region Methods

        protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
        {
            // The layout runs first. The device port is then taken from the draw area bounds, the
            // physical ports are validated, and the axis marks are generated against those ports.
            m_layout.UpdateSubareaLayouts(simpleDrawer);
            if (ViewPorts != null)
            {
                ViewPorts.DevicePort = DrawArea.AreaBoundary;
            }           
            ValidatePhysicalPorts();

            if (m_settings != null)
            {
                // Axis marks are generated only with settings present, using the X and Y axis
                // fonts from those settings.
                SetAxises(simpleDrawer, m_settings.AxisX.Text.Font.Font, m_settings.AxisY.Text.Font.Font);
            }
            base.ResizeSubArea(simpleDrawer);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the background area.
        /// </summary>
        /// <value>The background area.</value>
        internal BackgroundMarkLinesArea BackgroundMarkLinesArea { get; private set; }

        internal ProfileDrawArea DrawBackgroundArea { get; private set; }

        /// <summary>
        /// Gets or sets the draw area.
        /// </summary>
        /// <value>The draw area.</value>
        internal ProfileDrawArea DrawArea { get; private set; }

        /// <summary>
        /// Gets or sets the legend area.
        /// </summary>
        /// <value>The legend area.</value>
        internal LegendArea LegendArea { get; private set; }

        /// <summary>
        /// Gets or sets the curve legend area.
        /// </summary>
        /// <value>
        /// The curve legend area.
        /// </value>
        internal CurveLegendArea CurveLegendArea { get; private set; }
        internal Axis AxisX { get; private set; }
        internal AxisList AxisYList { get; private set; }
        internal TableArea TableArea { get; private set; }
        internal TableLegendArea TableLegendArea { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Transfers the content presentation settings to the children areas.
        /// </summary>
        protected override void TransferContentPresentationSettingsToChildren()
        {
            if (m_backgroundProfileDataset != null)
            {
                // The background dataset gets the same presentation settings as the main dataset.
                m_backgroundProfileDataset.DatasetSettings = ContentPresentationSettings;
            }
            base.TransferContentPresentationSettingsToChildren();
        }

        #endregion

        #region IProfileWorkArea Members

        private IProfileWorkAreaSetting m_settings;

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public IProfileWorkAreaSetting Settings
        {
            get
            {
                return m_settings;
            }
            set
            {
                // There is no null check; TransferSettingsToChildren reads members of m_settings,
                // so assigning null throws a NullReferenceException.
                m_settings = value;
                TransferSettingsToChildren();
            }
        }

        /// <summary>
        /// Transfers the settings to the children.
        /// </summary>
        private void TransferSettingsToChildren()
        {
            // The background and foreground draw areas share the DrawArea settings, and the table
            // and table legend share TableArea.
            BackgroundMarkLinesArea.Settings = m_settings.BackgroundArea;
            DrawBackgroundArea.Settings = m_settings.DrawArea;
            DrawArea.Settings = m_settings.DrawArea;
            LegendArea.Settings = m_settings.LegendArea;
            AxisX.Settings = m_settings.AxisX;
            AxisYList.Settings = m_settings.AxisY;
            TableArea.Settings = m_settings.TableArea;
            TableLegendArea.Settings = m_settings.TableArea;            
            CurveLegendArea.Settings = m_settings.CurveLegendArea;
            ContentPresentationSettings = m_settings.ContentPresentationSettings;
            // Passing the dataset again rebuilds view ports and axes against the new presentation
            // settings.
            if (ProfileDataset != null)
            {
                TransferProfileDatasetToChildren();
            }
            if (BackgroundProfileDataset != null)
            {
                TransferProfileDatasetToChildren();
            }
        }

        /// <summary>
        /// Passed to the resize strategy; values of zero or below leave the X size free of the
        /// width ratio.
        /// </summary>
        public double WidthInInternalMeters { get; set; }

        #endregion

        #region IGraphArea Members

        internal override bool CanDrawArea()
        {
            // Drawing also needs a profile dataset and settings on top of the base checks.
            return base.CanDrawArea() && ProfileDataset != null && Settings != null;
        }

        public override void Draw(ISimpleDrawer simpleDrawer)
        {
            try
            {
                if (CanDrawArea())
                {
                    // Sub-areas are resized only when resize-before-draw is enabled and a resize
                    // has been flagged.
                    if (m_resizeSubAreaBeforeDraw && IsNeedResize)
                    {
                        ResizeSubArea(simpleDrawer);
                    }

                    if (BackgroundMarkLinesArea != null)
                    {
                        BackgroundMarkLinesArea.Draw(simpleDrawer);
                    }
                    if (LegendArea != null)
                    {
                        LegendArea.Draw(simpleDrawer);
                    }
                    if (AxisX != null)
                    {
                        AxisX.Draw(simpleDrawer);
                    }
                    if (AxisYList != null)
                    {
                        AxisYList.Draw(simpleDrawer);
                    }
                    // The background profile is drawn only when its dataset exists and is not
                    // empty.
                    if (BackgroundProfileDataset != null && !BackgroundProfileDataset.IsEmpty && DrawBackgroundArea != null)
                    {
                        DrawBackgroundArea.Draw(simpleDrawer);
                    }
                    if (DrawArea != null)
                    {
                        DrawArea.Draw(simpleDrawer);
                    }
                    if (TableArea != null)
                    {
                        TableArea.Draw(simpleDrawer);
                    }
                    if (TableLegendArea != null)
                    {
                        TableLegendArea.Draw(simpleDrawer);
                    }
                    if (CurveLegendArea != null)
                    {
                        CurveLegendArea.Draw(simpleDrawer);
                    }
                }
                // Cleared even when nothing could be drawn. Any exception while drawing is caught
                // and ignored, and in that case the flag keeps its previous value.
                m_isNeedRedraw = false;
            }
            catch (System.Exception)
            {
                
            }            
        }
        #endregion
      
        #region IProfileWorkArea Members

        /// <summary>
        /// Explicit interface members expose the internal child areas through their interface
        /// types.
        /// </summary>
        IProfileLegendArea IProfileWorkArea.LegendArea
        {
            get { return LegendArea; }
        }

        IAxisAreaList IProfileWorkArea.AxisYList
        {
            get { return AxisYList; }
        }

        IAxisArea IProfileWorkArea.AxisX
        {
            get { return AxisX; }
        }

        IProfileTableBodyArea IProfileWorkArea.TableArea
        {
            get { return TableArea; }
        }

        IProfileTableLegendArea IProfileWorkArea.TableLegendArea
        {
            get { return TableLegendArea; }
        }

        IProfileBackgroundMarkLinesArea IProfileWorkArea.BackgroundMarkLinesArea
        {
            get { return BackgroundMarkLinesArea; }
        }

        IProfileDrawArea IProfileWorkArea.DrawArea
        {
            get { return DrawArea; }
        }

        IProfileDrawArea IProfileWorkArea.DrawBackgroundArea
        {
            get { return DrawBackgroundArea; }
        }

        IProfileCurveLegendArea IProfileWorkArea.CurveLegendArea
        {
            get { return CurveLegendArea; }
        }
        #endregion
    }
}
