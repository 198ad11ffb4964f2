/*
 * Relays create, change and delete notifications for an object class to one
 * IFogObjectClassEventsConsumer. Each OnEsriEvent* handler passes the affected IObject straight to
 * the matching consumer method. A handler does nothing while no consumer is subscribed, and it
 * writes any consumer exception to Trace instead of rethrowing. Dispose calls Release and clears
 * m_objectClass and m_consumer; the finalizer only clears them.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    /// <summary>
    /// This is the shape of the object-level handlers below, which get one IObject per
    /// notification.
    /// </summary>
    internal delegate void ObjectChangeEventHandler(IObject objectInvolved);

    internal sealed partial class FogObjectClassEventsEmitter : IFogObjectClassEventsEmitter, IDisposable
    {
        private IObjectClass m_objectClass;
        private IFogObjectClassEventsConsumer m_consumer;

        ~FogObjectClassEventsEmitter()
        {
            Dispose(false);
        }

        private void OnEsriEventDelete(IObject obj)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnDelete(obj);
                }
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
                if (m_consumer != null)
                {
                    m_consumer.OnCreate(obj);
                }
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
                if (m_consumer != null)
                {
                    m_consumer.OnChange(obj);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// This replaces any earlier consumer; a null consumer throws ArgumentNullException and
        /// leaves the current one in place.
        /// </summary>
        public void Subscribe(IFogObjectClassEventsConsumer consumer)
        {
            if (consumer == null)
            {
                throw new ArgumentNullException("consumer");
            }

            m_consumer = consumer;
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Release is reached only through the public Dispose; an instance cleaned up by the
        /// finalizer never calls it.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
                GC.SuppressFinalize(this);
            }

            m_objectClass = null;
            m_consumer = null;
        }
        #endregion
    }
}
