/*
 * Two-sided drawing area that reports the width each side needs and takes a rectangle for each
 * side, both through an ISimpleDrawer.
 */
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IBiVerticalArea
    {
        int GetRequiredFromWidth(ISimpleDrawer simpleDrawer);
        int GetRequiredToWidth(ISimpleDrawer simpleDrawer);
        void SetFromExtent(Rectangle newFromBoundary, ISimpleDrawer simpleDrawer);
        void SetToExtent(Rectangle newToBoundary, ISimpleDrawer simpleDrawer);
    }
}
