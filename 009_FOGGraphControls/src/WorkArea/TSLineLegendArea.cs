/*
 * Draws a legend for the series of a single viewport: a framed box with one row per series, each
 * row a short sample of the series' line style followed by its caption. GetRequiredSize sizes the
 * box from the longest caption and the series count so a parent can lay it out. DrawDirect then
 * fills it row by row. Line styles come from each series or else from the construct setting's
 * section line, so nothing is drawn until ConstructSettings is set. With fewer than two series the
 * legend takes no width and draws nothing.
 */
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.GraphControls.Settings;

namespace FOG.GraphControls.WorkArea
{
    internal class TSLineLegendArea : TimeSeriesArea
    {
        /// <summary>
        /// Length in pixels of the line sample in each row; m_widthIconPad is the gap kept on each
        /// side of it.
        /// </summary>
        protected int m_widthIcon = 20;
        protected int m_widthIconPad = 3;
        private ITSLineLegendAreaSetting m_settings;

        public override void TransferConstructSettingsToChildren()
        {
            //in this area, there is no children, so this method is needless;
        }

        public ITSLineLegendAreaSetting Settings
        {
            get { return m_settings; }
            set
            {
                m_settings = value;
            }
        }

        public void TransferSettingsToChildren() { }

        /// <summary>
        /// Returns the longest caption, or an empty string when there is no data. Because the test
        /// is strict, the first caption wins a tie.
        /// </summary>
        private string GetMaxTitle()
        {
            string maxtitle = "";
            int maxLength = 0;
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D curveData = TabularDataSet.Get(i);
                    if (maxLength < curveData.Caption.Length)
                    {
                        maxtitle = curveData.Caption;
                        maxLength = maxtitle.Length;
                    }
                }
            }
            return maxtitle;
        }

        public Size GetRequiredSize(ISimpleDrawer simpleDrawer)
        {
            Size size = new Size();
            if (Settings != null)
            {
                int indexCount = GetCountVisibleCurve();
                Size titleSize = simpleDrawer.GetStringSize(GetMaxTitle(), Settings.Text);

                // One text line per series plus one spare line, since each row's top is advanced
                // before it is drawn. Example: 3 series with a caption size of 80 by 15 give
                // height 60 and width 20 + 6 + 80 = 106.
                int height = indexCount * titleSize.Height + titleSize.Height;
                int width = titleSize.Width;

                size.Height = height;
                size.Width = m_widthIcon + m_widthIconPad * 2 + width;

                // A single series needs no legend, which matches the count > 1 test in DrawDirect.
                if (indexCount < 2)
                    size.Width = 0;
            }
            else size = new Size(0, 0);
            return size;
        }

        private int GetCountVisibleCurve()
        {
            if (TabularDataSet == null)
            {
                return 0;
            }
            return TabularDataSet.Count;
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (TabularDataSet == null || Settings == null) return;

            if (Settings != null && ConstructSettings != null)
            {
                // Any exception raised while drawing the rows is swallowed, so base.DrawDirect
                // still runs.
                try
                {
                    int count = GetCountVisibleCurve();
                    if (count > 1)
                    {
                        Size size;

                        simpleDrawer.DrawRectangle(AreaBoundary, Settings.Area);
                        int top = AreaBoundary.Top;
                        int left = AreaBoundary.Left + m_widthIconPad;
                        int right = left + m_widthIcon;

                        for (int i = 0; i < TabularDataSet.Count; i ++)
                        {
                            IFOGTabData2D damagesCurve = TabularDataSet.Get(i);
                            IFOGLineSetting lineSetting = damagesCurve.LineSetting ??
                                                          ConstructSettings.SectionLine;

                            size = simpleDrawer.GetStringSize(damagesCurve.Caption, Settings.Text);

                            //draw the line sample with name;
                            top += size.Height;
                            simpleDrawer.DrawLine(new Point(left, top), new Point(right, top),
                                  lineSetting);
                            simpleDrawer.DrawString(new Point(right + size.Width / 2, top),
                                  damagesCurve.Caption, Settings.Text);
                        }
                    }
                }
                catch
                {
                }
            }

            base.DrawDirect(simpleDrawer);
        }

        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && TabularDataSet != null  && Settings != null;
        }
    }
}
