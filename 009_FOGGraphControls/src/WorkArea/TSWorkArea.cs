/*
 * Builds a time-series work area from five child areas: background mark lines, a horizontal axis,
 * a vertical axis, a drawing area and a line legend. The constructor creates and registers all
 * five. On each resize it measures the axes and the legend, splits its own boundary into a 2 by 3
 * grid and places each child in a cell. It then points the viewport's device rectangle at the draw
 * area and regenerates the axis marks from the viewport. Assigning Settings disposes the previous
 * settings object and hands each child its own section.
 */
using System.Drawing;

using FOG.GraphControls.AxisArea;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    internal class TSWorkArea : TimeSeriesArea
        {
            private readonly BackgroundMarkLinesArea m_backgroundMarkLines;
            private readonly TSDrawArea m_drawArea;
            private readonly Axis m_axisX;
            private readonly Axis m_axisY;
            private readonly TSLineLegendArea m_lineLegendArea;
            private ITSWorkAreaSetting m_settings;

        public TSWorkArea()
            {
                m_backgroundMarkLines = new BackgroundMarkLinesArea();
                m_axisX = new Axis(TypeAxis.Horizontal, (short) 2);
                m_axisY = new Axis(TypeAxis.Vertical);
                m_drawArea = new TSDrawArea();
                m_lineLegendArea = new TSLineLegendArea();
                AddGraphArea(m_backgroundMarkLines);
                AddGraphArea(m_axisX);
                AddGraphArea(m_axisY);
                AddGraphArea(m_drawArea);
                AddGraphArea(m_lineLegendArea);

                m_resizeSubAreaBeforeDraw = true;

                // This runs after all five children are registered, so every one of them is
                // present when the viewport is handed down.
                TransferViewPortToChildren();
            }

            /// <summary>
            /// Has the viewport generate mark positions for both axes from the drawer, the fonts
            /// and each axis unit, then copies the plain and the signed mark arrays into the axes.
            /// It does nothing when there is no viewport. ResizeSubArea calls it only after
            /// DevicePort has been updated.
            /// </summary>
            protected void SetAxises(ISimpleDrawer simpleDrawer, Font fontX, Font fontY)
            {
                if (m_viewPort != null)
                {
                   

                    m_viewPort.GenerateMarks(simpleDrawer, fontX, fontY, m_axisX.Unit, m_axisY.Unit);


                    if (m_axisX != null) m_axisX.ArrayMarks = m_viewPort.AxisMarkX;
                    if (m_axisY != null) m_axisY.ArrayMarks = m_viewPort.AxisMarkY;

                    if (m_axisX != null) m_axisX.ArraySignedMarks = m_viewPort.SignedAxisMarkX;
                    if (m_axisY != null) m_axisY.ArraySignedMarks = m_viewPort.SignedAxisMarkY;

                }

            }

            /// <summary>
            /// Computes the logical extent of the data and zooms the viewport onto it. If the
            /// device rectangle is empty, it is first set from a 100 by 100 rectangle at the
            /// origin, so the zoom has a non-empty screen area to work with.
            /// </summary>
            public void NormalizeViewPort()
            {
                IDomain2D logicalExtent = CalculateDataExtent();


                if (m_viewPort.DevicePort.IsEmpty) NormalizeDeviceViewPort ( m_viewPort, new Rectangle ( 0, 0, 100, 100 ) );
                
                ZoomToPhysicalExtent(ViewPort, logicalExtent);
            }

            /// <summary>
            /// Only the draw area and the line legend receive the construct settings here; the axes
            /// and the background do not.
            /// </summary>
            public override void TransferConstructSettingsToChildren()
            {
                if (m_drawArea != null) m_drawArea.ConstructSettings = ConstructSettings;
                if (m_lineLegendArea != null) m_lineLegendArea.ConstructSettings = ConstructSettings;
            }

            /// <summary>
            /// The Y axis width sets the left column and the legend width sets the right one, the X
            /// axis requirement sets the bottom row, and the middle cell gets what remains. For
            /// example, an 800x600 boundary with Y axis 50, legend 120 and X axis 30 gives a middle
            /// width of 630 and a top row height of 570.
            /// </summary>
            protected override void ResizeSubArea(ISimpleDrawer simpleDrawer)
            {
                int yAreaWidth = m_axisY.GetRequiredWidth(simpleDrawer);
                int lineLegendAreaWidth = m_lineLegendArea.GetRequiredSize(simpleDrawer).Width;
                // With fewer than two entries in the tabular set, the legend column collapses to
                // zero; when the set is null, the measured width is kept.
                if (TabularDataSet != null && TabularDataSet.Count < 2) lineLegendAreaWidth = 0;
                // For the horizontal axis, the value from GetRequiredWidth is used as the height
                // of the bottom row.
                int xAreaHeight = m_axisX.GetRequiredWidth(simpleDrawer);

                Rectangle[,] rects = SubAreaUtils.GetSubArea2X3(AreaBoundary,
                                                                yAreaWidth,
                                                                AreaBoundary.Width - yAreaWidth - lineLegendAreaWidth,
                                                                AreaBoundary.Height - xAreaHeight);
                // The background mark lines and the draw area both take the middle cell rects[0,
                // 1], so they cover the same rectangle.
                m_backgroundMarkLines.Resize(rects[0, 1], simpleDrawer);
                m_axisX.Resize(rects[1, 1], simpleDrawer);
                m_axisY.Resize(rects[0, 0], simpleDrawer);

                m_drawArea.Resize(rects[0, 1], simpleDrawer);

                m_lineLegendArea.Resize(rects[0, 2], simpleDrawer);

                if (m_viewPort != null)
                {
                    // DevicePort follows the draw area's new bounds, so the mark generation below
                    // uses the current pixel size.
                    m_viewPort.DevicePort = m_drawArea.AreaBoundary;
                }

	            if (m_settings != null)
	            {
	                // Marks are regenerated only when settings exist, because the axis fonts are
	                // taken from them.
	                SetAxises(simpleDrawer, m_settings.AxisX.Text.Font.Font, m_settings.AxisY.Text.Font.Font);
	            }

                // The base handling runs last, after the children and the viewport have been
                // updated.
                base.ResizeSubArea(simpleDrawer);
            }

            #region get / set properties

            public BackgroundMarkLinesArea BackgroundMarkLines
            {
                get { return m_backgroundMarkLines; }
            }

            public TSDrawArea DrawArea
            {
                get { return m_drawArea; }
            }

            public Axis AxisX
            {
                get { return m_axisX; }
            }

            public Axis AxisY
            {
                get { return m_axisY; }
            }

            public TSLineLegendArea LineLegendArea
            {
                get { return m_lineLegendArea; }
            }

            public ITSWorkAreaSetting Settings
            {
                get { return m_settings; }
                set
                {
                    // The old settings are disposed unless the same instance is assigned again.
                    // Assigning null disposes the old settings and clears the field without
                    // passing anything to the children.
                    if (m_settings != null && m_settings != value)
                    {
                        m_settings.Dispose();
                    }

                    m_settings = value;

                    if (m_settings != null) TransferSettingsToChildren();
                }
            }

            #endregion

            #region private voids

            /// <summary>
            /// Copies each section of the settings into its matching child, then the construct
            /// settings. It reads m_settings without a check first, so it needs a non-null value,
            /// which the Settings setter ensures.
            /// </summary>
            protected void TransferSettingsToChildren()
            {
                m_backgroundMarkLines.Settings = m_settings.BackgroundArea;
                m_drawArea.Settings = m_settings.DrawArea;
                m_lineLegendArea.Settings = m_settings.LineLegendArea;
                m_axisX.Settings = m_settings.AxisX;
                m_axisY.Settings = m_settings.AxisY;
                if (m_settings != null) ConstructSettings = m_settings.Construct;
            }

            #endregion

        }
}
