namespace Evdania.HEManagerInterface
{
    /// <summary>
    /// Hands out the window manager that a newly created viewer window is given.
    /// </summary>
    public delegate IUcManager GetUcManager();
}
