/*
 * Lists the network element kinds, numbered 0 to 10 in declaration order, and gives each kind a
 * second name bound to the same value.
 */
namespace Evdania.Viewer.ManagerInterface
{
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
        Outlet,

        // the names the viewer core switches on
        isPipeType = Pipe,
        isWeirType = Weir,
        isPumpType = Pump,
        /// <summary>
        /// Alias names need not match their kind: isOutletType equals Orifice, not Outlet.
        /// </summary>
        isOutletType = Orifice,
        isShiberType = Valve,
        isConstQRegulatorType = QController,
        isConstHRegulatorType = HController,
        isThrottleType = Throttle,
        isManholeType = Manhole,
        isStormWaterTankType = Basin,
        isAnyOutletType = Outlet
    }
}
