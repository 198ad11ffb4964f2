/*
 * Draws a pump as a single line from the pipe start to the pipe end at their bottom levels, with
 * an arrow at the end point. Water fill and changed-pipe drawing are suppressed.
 */
using FOG.GraphControls;
using System.Drawing;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
    using FOG.Interfaces;
    using FOG.Interfaces.Settings;

    class DrawingPump : DrawingPipe
    {
        public DrawingPump(ISimpleDrawer simpleDrawer, IPipeObject pipe, IViewPortDeviceConverter viewPortConverter) 
            : base(simpleDrawer, pipe, viewPortConverter)
        {
        }

        #region Overriding DrawingObject members

        public override void FillPipe(ISimpleDrawer simpleDrawer, IFOGAreaSetting areaSetting, ResultCurveSegment curveSegment)
        {
            // pump doesn't draw water
        }

        protected override void DrawChangedPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
        }

        protected override void DrawOriginalPipe(ISimpleDrawer simpleDrawer, IChangableLinearElementSetting settings)
        {
            if (!settings.IsDraw.Value)
                return;

            // draw pump line with arrow
            Point fromDrawPoint = ConvertToDrawingPipe(Pipe.FixUpX, Pipe.FromLevelBottom);
            Point toDrawPoint = ConvertToDrawingPipe(Pipe.FixUpNextX, Pipe.ToLevelBottom);
            var drawingLineSettings = Pipe.IsSelected ? settings.SelectedLine : settings.Line;
            // The arrow flag is set on the settings object taken from the pipe's line settings and
            // is cleared after drawing. Other lines drawn later with the same setting therefore
            // get no arrow.
            drawingLineSettings.AddArrowToEnd = true;

            simpleDrawer.DrawLine(fromDrawPoint, toDrawPoint, drawingLineSettings);

            drawingLineSettings.AddArrowToEnd = false;
        }

        #endregion
    }
}
