/*
 * Net diagram elements expose a default tooltip, build one per GoView, and accept replacement
 * text.
 */
using Northwoods.Go;
using System.Windows.Forms;

namespace Evdania.Viewer.Core
{
    internal interface IEvdaniaNetzElement
    {
        string StandardTooltipText { get; }
        string GetNetzElementToolTip(GoView view);
        void SetNetzElementToolTip(string tooltipText);
    }
}
