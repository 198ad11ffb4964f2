// Plain stand-in for ComponentOne C1Command docking: a dock area along a side of a form and a tab
// control docked in it.
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    /// <summary>An area docked at a side of its form that holds docking tabs.</summary>
    public class C1CommandDock : Panel
    {
    }

    public class C1DockingTab : TabControl
    {
    }

    public class C1DockingTabPage : TabPage
    {
    }
}
