/*
 * Base class whose protected On* methods forward document lifecycle notifications (open, new,
 * close, before-close, active-view change, save) to the consumer in m_consumer. Each call is
 * skipped when no consumer is set, and any exception the consumer throws is written to Trace
 * instead of propagating. OnSaveDocument is public and virtual, so unlike the others it can be
 * called from outside the hierarchy and overridden.
 */
using System;
using System.Diagnostics;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    /// <summary>
    /// The bool result is the shape OnBeforeCloseDocument uses to pass back the consumer's answer.
    /// </summary>
    internal delegate bool StoppingEventHandler();

    internal delegate void NotifyOnlyEventHandler();

    internal delegate void SaveRequestEventHandler(bool save);

    abstract internal class FogDocumentEventsEmitter
    {
        /// <summary>
        /// Derived classes assign this field; while it is null, every forward does nothing.
        /// </summary>
        protected IFogDocumentEventsConsumer m_consumer;

        protected void OnOpenDocument()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OpenDocument();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected void OnNewDocument()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.NewDocument();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected void OnCloseDocument()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.CloseDocument();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The consumer's answer is returned as is. With no consumer, or when the consumer throws,
        /// the method returns false.
        /// </summary>
        protected bool OnBeforeCloseDocument()
        {
            try
            {
                if (m_consumer != null)
                {
                    return m_consumer.BeforeCloseDocument();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            return false;
        }

        protected void OnActiveViewChanged()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.ActiveViewChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        public virtual void OnSaveDocument()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.SaveDocument();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
