/*
 * Resizing strategy that, after the base layout, gives the background image area the same bounds
 * as the mark-lines area.
 */
using System.Drawing;
using FOG.GraphControls.WorkArea.Common;
using FOG.Interfaces;

namespace FOG.GraphControls.WorkArea.CrossSections
{
    class SimpleXyResizingStrategy : SingleViewPortResizingStrategy
    {
        public CrossSectionBackgroundArea Backgroung { get; set; }

        protected override void ResizeAreasByMatrix(ISimpleDrawer simpleDrawer, Rectangle[,] placementPattern)
        {
            base.ResizeAreasByMatrix(simpleDrawer, placementPattern);
            // Runs after the base, so BackgroundMarkLines already has its new bounds; Backgroung
            // must be assigned before any resize.
            Backgroung.Resize(BackgroundMarkLines.AreaBoundary, simpleDrawer);
        }
    }
}
