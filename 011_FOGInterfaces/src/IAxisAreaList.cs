using System.Collections;

namespace FOG.Interfaces
{
    /// <summary>
    /// The vertical axes of the profile work area.
    /// </summary>
    public interface IAxisAreaList : IEnumerable, IGraphArea
    {
        /// <summary>
        /// Widths the axes need at the left (from) and right (to) sides.
        /// </summary>
        int GetRequiredFromWidth(ISimpleDrawer simpleDrawer);
        int GetRequiredToWidth(ISimpleDrawer simpleDrawer);

        /// <summary>
        /// Places the axes of each side in the given extent.
        /// </summary>
        void SetFromExtent(System.Drawing.Rectangle extent, ISimpleDrawer simpleDrawer);
        void SetToExtent(System.Drawing.Rectangle extent, ISimpleDrawer simpleDrawer);
    }
}
