/*
 * A change listener whose enabled state can be switched on or off.
 */
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFogControlled : ICalveNiaChangeListener
    {
        void ChangeEnableState(bool enabled);
    }
}
