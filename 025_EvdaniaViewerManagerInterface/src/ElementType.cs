namespace Evdania.Viewer.ManagerInterface
{
    /// <summary>
    /// Kinds of network element whose result curves can be queried and shown.
    /// </summary>
    public enum ElementType
    {
        Pipe,
        Weir,
        Pump,
        Orifice,
        Valve,
        QController,
        HController,
        Throttle,
        Manhole,
        Basin,
        Outlet
    }
}
