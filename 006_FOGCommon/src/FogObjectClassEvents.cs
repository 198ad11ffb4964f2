/*
 * Relays create, change and delete notifications for ArcGIS geodatabase objects to this class's
 * own OnCreate, OnChange and OnDelete events. Each private handler raises its event only when it
 * has subscribers. It catches any exception a subscriber throws and writes it to the trace output,
 * so a failing subscriber does not escape to whatever invoked the handler. Once one subscriber
 * throws, later subscribers in the same invocation list are skipped.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed partial class FogObjectClassEvents : IFogObjectClassEvents
    {
        private IObjectClass m_objectClass;

        #region Events
        public event IFOGObjectClassEvents_OnChangeEventHandler OnChange;
        public event IFOGObjectClassEvents_OnCreateEventHandler OnCreate;
        public event IFOGObjectClassEvents_OnDeleteEventHandler OnDelete;
        #endregion

        #region Event Handlers
        private void OnEsriEventDelete(IObject obj)
        {
            try
            {
                if (OnDelete != null) OnDelete(obj);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        private void OnEsriEventCreate(IObject obj)
        {
            try
            {
                if (OnCreate != null) OnCreate(obj);
            }
            catch (Exception ex)
            {
                
                Trace.WriteLine(ex.ToString());
            }
        }
        private void OnEsriEventChange(IObject obj)
        {
            try
            {
                if (OnChange != null) OnChange(obj);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
        #endregion
    }
}
