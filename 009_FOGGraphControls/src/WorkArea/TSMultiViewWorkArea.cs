/*
 * Assembles the complete multi-unit time series chart from background mark lines, an x axis, a
 * y-axis list, the curve area, the legend and a time line, all created once in the constructor.
 * Assigning TabularDataSet builds one viewport per distinct unit, gives unstyled series a colour
 * from a ramp, rebuilds the y axes, pushes the data to the children and zooms each viewport to its
 * unit's extent. Assigning Settings hands each child its part. Before drawing, ResizeSubArea lays
 * the children out in a grid and regenerates axis marks from the viewports.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using FOG.GraphControls.AxisArea;
using FOG.GraphControls.CoordinatePrimitive;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.WorkArea.Common;

namespace FOG.GraphControls.WorkArea
{
    internal class TSMultiViewWorkArea : MultiViewPortTimeSeriesArea
    {
        public TSMultiViewWorkArea()
        {
            BackgroundMarkLines = new BackgroundMarkLinesArea();
            AxisX = new Axis(TypeAxis.Horizontal, 2);
            AxisYList = new AxisList();
            DrawArea = new TSMultiViewDrawArea();
            LineLegendArea = new TSMultiViewLineLegendArea();
            TimeLineArea = new TSTimeLineArea();

            AddGraphArea(BackgroundMarkLines);
            AddGraphArea(AxisX);
            AddGraphArea(AxisYList);
            AddGraphArea(DrawArea);
            AddGraphArea(LineLegendArea);
            AddGraphArea(TimeLineArea);

            // Starts the draw area in step with the DrawPoints field.
            DrawArea.DrawPoints = m_drawPoints;

            m_resizeSubAreaBeforeDraw = true;
            m_useStoredBuffer = false;
            m_drawWithoutBuffering = true;
            // Start colours of the ramp that GetNextLineSettings draws from.
            m_startColorSet.AddStartColors(new Color[]{
                        Color.Red,
                            Color.Lime,
                            Color.RoyalBlue,
                            Color.DarkViolet,
                            Color.Gold,
                            Color.Black,
                            Color.Silver,
                            Color.Crimson,
                            Color.Olive});
            ShowLegend = true;
        }

        public void NormalizeViewPort()
        {
            // Needs the viewports built by UpdateViewPortList, whose names are units used to look
            // up each unit's extent. A viewport without a device rectangle gets the default one
            // first, so the zoom has a target. The general viewport is recalculated last, after
            // every unit viewport has its final extent.
            IDictionary<string, IDomain2D> dic = CalculateDataExtent();
            for (int i = 0; i < ViewPorts.Count; i ++)
            {
                IViewPort2D viewPort = ViewPorts[i];
                string name = ViewPorts.GetName(i);
                if (viewPort.DevicePort.IsEmpty)
                    viewPort.DevicePort = ViewPort2D.DefaultDevicePort;
                ZoomToPhysicalExtent(viewPort, dic[name]);
            }
            ViewPorts.RecalculateGeneralViewPort();
        }

        public BackgroundMarkLinesArea BackgroundMarkLines { get; private set; }

        public TSMultiViewDrawArea DrawArea { get; private set; }

        public Axis AxisX { get; private set; }

        public AxisList AxisYList { get; private set; }

        public TSMultiViewLineLegendArea LineLegendArea { get; private set; }

        public TSTimeLineArea TimeLineArea { get; private set; }

        private ITSWorkAreaSetting m_settings;

        public ITSWorkAreaSetting Settings
        {
            get { return m_settings; }
            set
            {
                // The old settings object is disposed only when a different one replaces it. A
                // null value is stored without touching the children.
                if (m_settings != null && m_settings != value)
                    m_settings.Dispose();
                m_settings = value;
                if (m_settings != null)
                {
                    TransferSettingsToChildren();
                }
            }
        }

        public IFogTimeInfoConverter TimeInfoConverter { get; set; }

        private readonly FogColorRamp m_startColorSet = new FogColorRamp();
        private bool m_drawPoints;

        public bool DrawPoints
        {
            get { return m_drawPoints; }
            set
            {
                m_drawPoints = value;
                DrawArea.DrawPoints = value;
            }
        }

        public bool ShowLegend { get; set; }

        public override void TransferConstructSettingsToChildren()
        {
            // Only the curve area and the legend receive construct settings; the axes and the time
            // line do not.
            if (DrawArea != null)
            {
                DrawArea.ConstructSettings = ConstructSettings;
            }
            if (LineLegendArea != null)
            {
                LineLegendArea.ConstructSettings = ConstructSettings;
            }
        }

        protected void TransferSettingsToChildren()
        {
            BackgroundMarkLines.Settings = Settings.BackgroundArea;
            DrawArea.Settings = Settings.DrawArea;
            LineLegendArea.Settings = Settings.LineLegendArea;
            AxisX.Settings = Settings.AxisX;
            AxisYList.Settings = Settings.AxisY;

            // The time line style is fixed here as a red dashed line one unit wide, created anew
            // on each settings assignment.
            IFOGLineSetting ls = new FOGLineSetting("TimeProgressLine")
            {
                Color = Color.Red,
                DashStyle = DashStyle.Dash,
                Width = 1
            };
            TimeLineArea.TimeLineSettings = ls;

            if (Settings != null)
            {
                ConstructSettings = Settings.Construct;
            }
        }

        public override IFOGSetOfTabData2D TabularDataSet
        {
            get { return base.TabularDataSet; }
            set
            {
                // Order matters here. The viewports must exist before the base setter pushes data
                // to the children and before NormalizeViewPort looks up each unit's extent.
                // Viewports are handed to the children only after they are zoomed.
                UpdateViewPortList(value);
                base.TabularDataSet = value; 
                NormalizeViewPort();
                TransferViewPortsToChildren();
            }
        }

        internal override void UpdateViewPortList(object dataset)
        {
            IFOGSetOfTabData2D setOfTabData2D = dataset as IFOGSetOfTabData2D;
            // Passing System.Reflection.Missing rebuilds the list from the current data set.
            if (dataset is System.Reflection.Missing) 
                setOfTabData2D = TabularDataSet;
            // Viewports are rebuilt from scratch, one per distinct unit, so units no longer in the
            // data lose theirs.
            ViewPorts.Clear();
            if (setOfTabData2D != null)
            {
                for (int i = 0; i < setOfTabData2D.Count; i++)
                {
                    IFOGTabData2D tabData2D = setOfTabData2D.Get(i);
                    string unit = tabData2D.Unit;
                    if (!ViewPorts.ContainsName(unit))
                    {
                        ViewPorts.AddViewPort(new ViewPort2D(), unit, false);
                    }

                    // Writes the chosen style back into the series, so later rebuilds leave that
                    // series' style as it is.
                    if (tabData2D.LineSetting == null)
                        tabData2D.LineSetting = GetNextLineSettings(i);
                }
            }
            ViewPorts.IsTimeAxisX = true;
            ViewPorts.TimeInfoConverter = TimeInfoConverter;
            base.UpdateViewPortList(dataset);
        }

        public override void TransferTimeSeriesToChildren()
        {
            // One y axis is added per series, not per distinct unit, named by that series' unit.
            // The flag alternates by position: true for the 1st, 3rd and 5th axis, false for the
            // 2nd and 4th.
            AxisYList.Clear();
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    if (2 * (AxisYList.Count / 2) == AxisYList.Count)
                    {
                        AxisYList.AddAxis(TypeAxis.Vertical, TabularDataSet.Get(i).Unit, true);
                    }
                    else
                    {
                        AxisYList.AddAxis(TypeAxis.Vertical, TabularDataSet.Get(i).Unit, false);
                    }
                }
            }

            base.TransferTimeSeriesToChildren();
        }

        protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
        {
            int fromW = AxisYList.GetRequiredFromWidth(simpleDrawer);
            int toW = AxisYList.GetRequiredToWidth(simpleDrawer);
            int legendW = LineLegendArea.GetRequiredSize(simpleDrawer).Width;
            // The legend gets no column when the data set is empty or ShowLegend is false. A null
            // data set still keeps the legend's requested width.
            if ((TabularDataSet != null && TabularDataSet.Count == 0) || !ShowLegend)
                legendW = 0;
            int axisXHeight = AxisX.GetRequiredWidth(simpleDrawer);
            // In row 0 the cells hold the from-side axis, the plot, the to-side axis and the
            // legend; row 1 holds the x axis under the plot. Example: width 800 with fromW 60, toW
            // 50 and legendW 120 leaves 570 for the plot.
            Rectangle[,] subRects = SubAreaUtils.GetSubArea2X4(AreaBoundary, fromW,
                AreaBoundary.Width - fromW - legendW - toW, toW,  AreaBoundary.Height - axisXHeight);
            // Background, curves and time line share the plot cell, so they line up with the
            // viewports.
            BackgroundMarkLines.Resize(subRects[0, 1], simpleDrawer);
            AxisX.Resize(subRects[1, 1], simpleDrawer);
            AxisYList.SetFromExtent(subRects[0, 0], simpleDrawer);
            AxisYList.SetToExtent(subRects[0, 2], simpleDrawer);
            DrawArea.Resize(subRects[0, 1], simpleDrawer);
            TimeLineArea.Resize(subRects[0, 1], simpleDrawer);
            LineLegendArea.Resize(subRects[0, 3], simpleDrawer);
            if (ViewPorts != null)
            {
                // Viewports map data into the curve area's final rectangle, so this must follow
                // DrawArea.Resize.
                ViewPorts.DevicePort = DrawArea.AreaBoundary;
            }

            if (Settings != null)
            {
                // Axis marks depend on the device rectangle just set, so they are regenerated on
                // every resize.
                SetAxises(simpleDrawer, 
                    Settings.AxisX.Text.Font.Font, Settings.AxisY.Text.Font.Font);
            }

            base.ResizeSubArea(simpleDrawer);
        }

        private void SetAxises(ISimpleDrawer simpleDrawer, Font fontX, Font fontY)
        {
            try
            {
                // X marks come from the general viewport and are labelled with the x axis unit.
                // Each unit viewport then supplies the marks of the y axis that has its name. Any
                // exception is swallowed so the resize completes.
                if(ViewPorts.GeneralViewPort != null)
                ViewPorts.GeneralViewPort.GenerateMarks(simpleDrawer, fontX, fontY, AxisX.Unit, string.Empty);
                if (AxisX != null)
                    AxisX.ArrayMarks = ViewPorts.GeneralViewPort != null ? 
                        ViewPorts.GeneralViewPort.AxisMarkX : new AxisMarkArray();
                if (AxisX != null)
                    AxisX.ArraySignedMarks = ViewPorts.GeneralViewPort != null ?
                        ViewPorts.GeneralViewPort.SignedAxisMarkX : new SignedAxisMarkArray();

                for (int i = 0; i < ViewPorts.Count; i++)
                {
                    IViewPort2D viewPort = ViewPorts[i];
                    string name = ViewPorts.GetName(i);
                    if (viewPort != null&&AxisYList!=null)
                    {
                        viewPort.GenerateMarks(simpleDrawer, fontX, fontY, string.Empty, AxisYList[name].Unit);
                        if (AxisYList != null)
                            AxisYList[name].ArrayMarks = viewPort.AxisMarkY;
                        if (AxisYList != null)
                            AxisYList[name].ArraySignedMarks = viewPort.SignedAxisMarkY;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public IFOGLineSetting GetNextLineSettings(int lineIndex)
        {
            // Starts from a random style; the ramp may then set its colour from the start colours
            // for this series index.
            IFOGLineSetting lineSetting = FOGLineSetting.GetRandomLineSetting();
            m_startColorSet.TryAssignNextColorToSetting(lineIndex, lineSetting);
            return lineSetting;
        }
    }
}
