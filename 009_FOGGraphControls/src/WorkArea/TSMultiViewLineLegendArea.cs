/*
 * Draws the legend for the multi-viewport chart: a framed box with one row per series, showing a
 * line sample and its caption. GetRequiredSize gives the box size for layout from the longest
 * caption and the series count. DrawDirect fills rows top-down, using each series' line setting or
 * else the construct setting's section line. Unlike the single-viewport legend, it draws and takes
 * width even for one series.
 */
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System.Drawing;

namespace FOG.GraphControls.WorkArea
{
    internal class TSMultiViewLineLegendArea : MultiViewPortTimeSeriesArea
    {
        /// <summary>
        /// Line sample length in pixels; m_widthIconPad is the margin on each side of it.
        /// </summary>
        protected int m_widthIcon = 20;
        protected int m_widthIconPad = 3;

        public TSMultiViewLineLegendArea()
        {
            m_useStoredBuffer = false;
            m_drawWithoutBuffering = true;
        }

        public void TransferSettingsToChildren() { }

        public ITSLineLegendAreaSetting Settings
        {
            get;
            set;
        }

        public Size GetRequiredSize(ISimpleDrawer simpleDrawer)
        {
            Size size = new Size();
            if (Settings != null)
            {
                int count = TabularDataSet != null ? TabularDataSet.Count : 0;
                Size titleSize = simpleDrawer.GetStringSize(GetMaxTitle(), Settings.Text);
                
                // One line per row plus one spare line, since each row's top is advanced before
                // drawing. Example: 2 series with a caption size of 60 by 12 give 36 high by 86
                // wide. Without settings, the default empty size is returned.
                size.Height = count * titleSize.Height + titleSize.Height;
                size.Width = m_widthIcon + m_widthIconPad * 2 + titleSize.Width;
            }
            return size;
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (TabularDataSet == null || Settings == null || ConstructSettings == null) return;

            int count = GetCountVisibleCurve();

            if (count >= 1)
            {
                Size size;

                simpleDrawer.DrawRectangle(AreaBoundary, Settings.Area);
                int top = AreaBoundary.Top;
                int left = AreaBoundary.Left + m_widthIconPad;
                int right = left + m_widthIcon;

                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D damagesCurve = TabularDataSet.Get(i);
                    IFOGLineSetting lineSetting = damagesCurve.LineSetting ?? ConstructSettings.SectionLine;

                    size = simpleDrawer.GetStringSize(damagesCurve.Caption, Settings.Text);

                    //draw the line sample with name;
                    top += size.Height;
                    // The sample line and the caption share the row's y; the caption is placed
                    // half its own width past the sample's right end.
                    simpleDrawer.DrawLine(new Point(left, top), new Point(right, top),
                             lineSetting);
                    simpleDrawer.DrawString(new Point(right + size.Width / 2, top),
                             damagesCurve.Caption, Settings.Text);
                }
            }

            base.DrawDirect(simpleDrawer);
        }

        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && TabularDataSet != null && Settings != null;
        }

        private int GetCountVisibleCurve()
        {
            if (TabularDataSet == null)
            {
                return 0;
            }
            return TabularDataSet.Count;
        }

        private string GetMaxTitle()
        {
            string maxtitle = "";
            int maxLength = 0;
            if (TabularDataSet != null)
            {
                for (int i = 0; i < TabularDataSet.Count; i++)
                {
                    IFOGTabData2D curveData = TabularDataSet.Get(i);
                    // Strict comparison keeps the first of equally long captions.
                    if (maxLength < curveData.Caption.Length)
                    {
                        maxtitle = curveData.Caption;
                        maxLength = maxtitle.Length;
                    }
                }
            }
            return maxtitle;
        }
    }
}
