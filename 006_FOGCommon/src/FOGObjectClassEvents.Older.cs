/*
 * Republishes create, change and delete notifications for geodatabase objects as three events,
 * each with a private raise method that passes the affected object on and does nothing when no
 * handler is attached.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed class FOGObjectClassEvents : IFogObjectClassEvents
    {

        private IObjectClass m_objectClass;

        #region IFogObjectClassEvents Members

        public event IFOGObjectClassEvents_OnChangeEventHandler OnChange;
        /// <summary>
        /// Unlike the document events, these raise methods catch nothing, so an exception from a
        /// handler reaches whoever raised the event.
        /// </summary>
        private void FOGObjectClassEvents_OnDelete(IObject obj)
        {
            if (OnDelete != null)
            {
                OnDelete(obj);
            }
        }
        private void FOGObjectClassEvents_OnCreate(IObject obj)
        {
            if (OnCreate != null)
            {
                OnCreate(obj);
            }
        }
        private void FOGObjectClassEvents_OnChange(IObject obj)
        {
            if (OnChange != null)
            {
                OnChange(obj);
            }
        }

        public event IFOGObjectClassEvents_OnCreateEventHandler OnCreate;

        public event IFOGObjectClassEvents_OnDeleteEventHandler OnDelete;

        #endregion
    }
}
