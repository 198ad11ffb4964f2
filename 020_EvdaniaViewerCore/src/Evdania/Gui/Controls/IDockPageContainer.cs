using C1.Win.C1Command;

namespace Evdania.Gui.Controls
{
    /// <summary>
    /// A window that holds the viewer's windows as pages: the docking tab new pages are modelled on
    /// and the dock area at its bottom.
    /// </summary>
    public interface IDockPageContainer
    {
        C1DockingTab DockTabVorlage { get; }

        C1CommandDock DockBottom { get; }
    }
}
