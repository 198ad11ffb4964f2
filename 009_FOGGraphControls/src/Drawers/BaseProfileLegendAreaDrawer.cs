/*
 * Draws the legend strip of a longitudinal profile. Pipes appear as horizontal line segments,
 * crossing pipes as symbols, and manholes as symbols with their IDs. Each is placed at the
 * viewport x of the object's FixUpX, along a baseline near the bottom of the area. DrawDirect
 * draws pipes, then crossing pipes, then manholes, so later items are painted over earlier ones.
 * Each group is drawn only if its presentation settings enable a legend, and selected pipes and
 * manholes use their selected style. GetRequiredHeight adds the indicator width to the optional
 * text height, and Initialize must run before drawing.
 */
using System;
using FOG.Interfaces;
using System.Drawing;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Drawers
{
    public class BaseProfileLegendAreaDrawer : BaseProfileAreaDrawer, IProfileLegendAreaDrawer
    {
        #region Implementation

        /// <summary>
        /// Holds the same object as the base's private area, typed as a legend area so that
        /// Settings can be read.
        /// </summary>
        protected IProfileLegendArea m_parentArea;
        protected IGraphicSettingsFactory m_graphicsSettingFactory;

        public void Initialize(IProfileLegendArea parentArea, IGraphicSettingsFactory graphicsSettingFactory)
        {
            // Sets the base's area first, so ProfileDataset and the other base properties work.
            Initialize(parentArea);
            m_parentArea = parentArea;
            m_graphicsSettingFactory = graphicsSettingFactory;
        }

        protected static string GetMaxTitle()
        {
            // A fixed sample string is measured instead of real labels, so the text height does
            // not depend on which IDs are shown.
            return "00000000";
        }

        #region IProfileLegendAreaDrawer Members

        /// <summary>
        /// Example: an indicator width converting to 6 units plus text 14 units high gives 20.
        /// Without text drawing the result is 6, and without Settings it is 0.
        /// </summary>
        public virtual int GetRequiredHeight(ISimpleDrawer simpleDrawer)
        {
            if (Settings != null)
            {
                int graphicHeight = simpleDrawer.ConvertFromPointsToUnits(Settings.WidthIndicator.Value);
                int textHeight = GetTextHeight(simpleDrawer);
                return graphicHeight + textHeight;            
            }
            return 0;
        }

        private int GetTextHeight(ISimpleDrawer simpleDrawer)
        {
            int textHeight = 0;
            if (Settings != null && Settings.IsDrawText.Value)
            {
                textHeight = simpleDrawer.GetStringSize(GetMaxTitle(), Settings.Text).Height;
            }
            return textHeight;
        }

        #endregion

        #region Superclass overrides

        public override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            DrawPipeLegend(simpleDrawer);
            DrawCrossingPipesLegend(simpleDrawer);
            DrawManholesLegend(simpleDrawer);
        }

        protected virtual void DrawManholesLegend(ISimpleDrawer simpleDrawer)
        {
            // Half of RadiusPoint, converted to units. The symbol center is placed that far above
            // the baseline, and the text anchor twice as far.
            int radiusUnit = simpleDrawer.ConvertFromPointsToUnits(Settings.RadiusPoint.Value / 2f);
            int legendLineY = GetLegendLineY(simpleDrawer);
            int symbolY = legendLineY - radiusUnit;
            int textY = legendLineY - 2 * radiusUnit;

            // Draw managholes legend
            if (ContentPresentationSettings.Manhole.IsDrawLegend.Value)
            {
                IFOGSymbolSetting setting;
                foreach (IManholeObject manholeObject in ProfileDataset.Manholes)
                {
                    setting = (manholeObject.IsSelected) ? 
                        ContentPresentationSettings.Manhole.SelectedLegendSymbol : 
                        ContentPresentationSettings.Manhole.LegendSymbol;
                    DrawGp.GraphicsObjects.DrawSymbol(simpleDrawer, new Point(MainViewPort.ConvertToDeviceX(manholeObject.FixUpX), symbolY), setting);
                    if (Settings.IsDrawText.Value)
                    {
                        // The ID is anchored at the symbol's x with vertical Center and horizontal
                        // Near alignment, and uses the legend text settings, not the manhole
                        // settings.
                        simpleDrawer.DrawString(new TextBinding(new Point(MainViewPort.ConvertToDeviceX(manholeObject.FixUpX), textY), StringAlignment.Center, StringAlignment.Near), manholeObject.ID, Settings.Text);
                    }
                }
            }
        }

        protected virtual void DrawCrossingPipesLegend(ISimpleDrawer simpleDrawer)
        {
            int legendLineY = GetLegendLineY(simpleDrawer);

            // Draw crossing pipes legend
            if (ContentPresentationSettings.CrossingPipe.IsDrawLegend.Value)
            {
                for (int i = 0; i < ProfileDataset.CrossingPipes.Count; i++)
                {
                    ICrossingPipeObject crossingPipe = ProfileDataset.CrossingPipes[i];
                    // Crossing pipes have no selected style and always use LegendSymbol.
                    DrawGp.GraphicsObjects.DrawSymbol(simpleDrawer, new Point(MainViewPort.ConvertToDeviceX(crossingPipe.FixUpX), legendLineY), ContentPresentationSettings.CrossingPipe.LegendSymbol);
                }
            }
        }

        protected virtual void DrawPipeLegend(ISimpleDrawer simpleDrawer)
        {
            int legendLineY = GetLegendLineY(simpleDrawer);

            // Draw Pipes legend     
            if (ContentPresentationSettings.Pipe.IsDrawLegend.Value)
            {
                IFOGLineSetting setting;
                foreach (IPipeObject pipeObj in ProfileDataset.Pipes)
                {
                    setting = (pipeObj.IsSelected) ?
                        ContentPresentationSettings.Pipe.SelectedLegendLine :
                        ContentPresentationSettings.Pipe.LegendLine;
                    // The line runs from FixUpX to FixUpX + Length in model units, and both ends
                    // are converted through the viewport, so its length follows the zoom.
                    simpleDrawer.DrawLine(
                        new Point(MainViewPort.ConvertToDeviceX(pipeObj.FixUpX), legendLineY),
                        new Point(MainViewPort.ConvertToDeviceX(pipeObj.FixUpX + pipeObj.Length), legendLineY),
                        setting
                    );
                }
            }
        }

        private int GetLegendLineY(ISimpleDrawer simpleDrawer)
        {
            // Example: WidthIndicator 6 and RadiusPoint 2 give max(3, 2) + 2 = 5 points above the
            // area bottom, converted to units.
            return AreaBoundary.Bottom - simpleDrawer.ConvertFromPointsToUnits(Math.Max(Settings.WidthIndicator.Value / 2, Settings.RadiusPoint.Value) + 2);
        }

        public override bool CanDrawArea()
        {
            // Settings must be present because the drawing methods use it without a null check.
            return base.CanDrawArea() && (Settings != null);
        }

        protected IProfileLegendAreaSetting Settings
        {
            // Read from the parent area on each access.
            get { return m_parentArea.Settings; }
        }

        #endregion

        #endregion //Implementation
    }
}
