/*
 * Declares handlers for object creation, change and deletion, each receiving the affected
 * geodatabase object.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public delegate void IFOGObjectClassEvents_OnChangeEventHandler(IObject obj);
    public delegate void IFOGObjectClassEvents_OnCreateEventHandler(IObject obj);
    public delegate void IFOGObjectClassEvents_OnDeleteEventHandler(IObject obj);
}
