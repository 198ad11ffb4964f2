/*
 * Legend for a longitudinal profile that lists the visible curves. An entry is drawn for each
 * result element whose name has a visible curve in
 * ContentPresentationSettings.CurveLegend.CurveSet: a short sample line in that curve's style,
 * then the element's name. The required size is measured from a fixed 24-character sample string,
 * with one row per visible curve plus one. A failure while counting, or while drawing a single
 * entry, is caught and does not stop the rest.
 */
using System;
using System.Drawing;
using FOG.Common;
using FOG.GraphControls.Interfaces;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.WorkArea
{
    class CurveLegendArea : LongitudalProfileArea, IProfileCurveLegendArea
    {
        public IProfileCurveLegendAreaSetting Settings
        {
            get; set;
        }

        static string GetMaxTitle()
        {
            return "000000000000000000000000";
        }

        /// <summary>
        /// Height is the sample string height times (visible curves + 1), and width is the sample
        /// string width. For 3 visible curves and a string height of 14, the height is 4 * 14 = 56.
        /// Without Settings the size is empty.
        /// </summary>
        public Size GetRequiredSize(ISimpleDrawer simpleDrawer)
        {
            Size drawingSize = Size.Empty;
            if (Settings != null)
            {
                int visibleCurveCount = GetVisibleCurveCount();
                Size sizeString = simpleDrawer.GetStringSize(GetMaxTitle(), Settings.Text);
                drawingSize.Height = (visibleCurveCount + 1) * sizeString.Height;
                drawingSize.Width = sizeString.Width;
            }

            return drawingSize;
        }


        /// <summary>
        /// Counts elements that are non-null, have a curve entry of the same name and are marked
        /// visible. Any exception, for instance from missing presentation settings, makes the count
        /// 0 instead of propagating.
        /// </summary>
        private int GetVisibleCurveCount()
        {
            int visibleCurveCount = 0;
            try
            {
                if (ProfileDataset != null)
                {
                    int resultElementCount = ProfileDataset.ResultElementSet.Count;
                    int vCurveCount = 0;

                    ICurveSetSetting curveSetSetting = ContentPresentationSettings.CurveLegend.CurveSet;
                    foreach (IFOGBaseResultElement resultElement in ProfileDataset.ResultElementSet)
                    {
                        if (resultElement != null && curveSetSetting.IsExistCurve(resultElement.Name))
                        {
                            IFOGBoolSetting isVisible = curveSetSetting.GetCurve(resultElement.Name).IsVisible;
                            if (isVisible.Value)
                            {
                                vCurveCount++;
                            }
                        }
                    }
                    visibleCurveCount = vCurveCount;
                }
            }
            catch (Exception)
            {
                visibleCurveCount = 0;
            }

            return visibleCurveCount;
        }

        protected override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            if (Settings.IsDraw.Value)
            {
                int resultElementCount = ProfileDataset.ResultElementSet.Count;

                Size drawingSize;

                int visibleCurveCount = GetVisibleCurveCount();

                if (visibleCurveCount > 0)
                {
                    simpleDrawer.DrawRectangle(AreaBoundary, Settings.Area);
                    int y, x1, x2;

                    // Each row moves y down by the height of its own name before drawing, so the
                    // first row sits one text height below Top. Lines run from 3 points to 23
                    // points right of Left. The name starts 1 point after the line end, shifted by
                    // half its own width.
                    y = AreaBoundary.Top;

                    x1 = AreaBoundary.Left + simpleDrawer.ConvertFromPointsToUnits(3f);
                    x2 = x1 + simpleDrawer.ConvertFromPointsToUnits(20f);

                    ICurveSetSetting curveSetSetting = ContentPresentationSettings.CurveLegend.CurveSet;
                    // Rows follow the order of ResultElementSet; an element whose lookup or
                    // drawing throws is skipped.
                    foreach (IFOGBaseResultElement resultElement in ProfileDataset.ResultElementSet)
                    {
                        try
                        {
                            string curveName = resultElement.Name;
                            if (curveSetSetting.IsExistCurve(curveName))
                            {
                                IFOGCurveInfoSetting curveSetting = curveSetSetting.GetCurve(curveName);
                                if (curveSetting != null)
                                {
                                    if (curveSetting.IsVisible.Value)
                                    {
                                        IFOGLineSetting curveLine = curveSetting.Line;
                                        drawingSize = simpleDrawer.GetStringSize(resultElement.Name, Settings.Text);
                                        y += drawingSize.Height;
                                        simpleDrawer.DrawLine(new Point(x1, y), new Point(x2, y), curveLine);
                                        simpleDrawer.DrawString(new Point(x2 + simpleDrawer.ConvertFromPointsToUnits(1f) + drawingSize.Width / 2, y), resultElement.Name, Settings.Text);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            base.DrawDirect(simpleDrawer);
        }

        /// <summary>
        /// Requires a dataset, settings and the IsDraw flag on top of the base conditions.
        /// </summary>
        internal override bool CanDrawArea()
        {
            return base.CanDrawArea() && ProfileDataset != null && Settings != null && Settings.IsDraw.Value;
        }
    }
}
