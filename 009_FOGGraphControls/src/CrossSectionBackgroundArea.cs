/*
 * Background-image area with no members of its own, used by the cross-section work areas.
 */
using FOG.GraphControls.WorkArea.Common;

namespace FOG.GraphControls
{
    internal sealed class CrossSectionBackgroundArea : BackgroundImageArea
    {
    }
}
