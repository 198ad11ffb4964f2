/*
 * Area with a rectangle boundary that is resized to a new rectangle with a simple drawer.
 */
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IResizableArea
    {
        Rectangle AreaBoundary { get; }

        void Resize(Rectangle newBoundary, ISimpleDrawer simpleDrawer);
    }
}
