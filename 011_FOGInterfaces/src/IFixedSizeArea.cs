/*
 * Reports the size an area needs, measured with the given drawer.
 */
using System.Drawing;

namespace FOG.Interfaces
{
    public interface IFixedSizeArea
    {
        Size GetRequiredSize(ISimpleDrawer simpleDrawer);
    }
}
