/*
 * Declares the parameterless delegate used for smart-timer notifications.
 */
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public delegate void IFOGButtonManager_SmartTimerEventHandler();

}
