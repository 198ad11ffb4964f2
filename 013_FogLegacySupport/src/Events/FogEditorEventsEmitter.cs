/*
 * Relays editor notifications from m_editor to one IFogEditorEventsConsumer. Each private
 * FOGEditorEvents_* method wraps a single consumer call and passes the save flag or the affected
 * IObject through unchanged. Nothing happens while no consumer is subscribed. Exceptions thrown by
 * the consumer are written to Trace and swallowed, so they never reach the editor that raised the
 * event. Subscribe sets or replaces the consumer. Dispose calls Release and clears both
 * references, while the finalizer only clears them.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport.Intefaces;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogEditorEventsEmitter : IFogEditorEventsEmitter, IDisposable
    {
        /// <summary>
        /// This is the editor whose events are relayed. Dispose(bool) sets it to null on both the
        /// explicit and the finalizer path.
        /// </summary>
        private IEditor m_editor;
        /// <summary>
        /// Holds one consumer only; it is null until Subscribe is called and null again after
        /// disposal.
        /// </summary>
        private IFogEditorEventsConsumer m_consumer;

        ~FogEditorEventsEmitter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Undo and redo are relayed with no arguments, so the consumer gets no detail about the
        /// operation from this call.
        /// </summary>
        private void FOGEditorEvents_OnUndo()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnUndo();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The save flag is passed through unchanged, so the consumer sees whether the session
        /// ended with edits saved or discarded.
        /// </summary>
        private void FOGEditorEvents_OnStopEditing(bool save)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnStopEditing(save);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnStartEditing()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnStartEditing();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The before-stop handler carries the same save flag as the stop handler. A consumer
        /// exception here is logged like any other, so nothing is signalled back to the editor.
        /// </summary>
        private void FOGEditorEvents_BeforeStopEditing(bool save)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.BeforeStopEditing(save);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnSaveEdits()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnSaveEdits();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnSelectionChanged()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnSelectionChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnRedo()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnRedo();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The delete, create and change handlers each forward the affected IObject unchanged to
        /// the matching consumer method.
        /// </summary>
        private void FOGEditorEvents_OnDeleteFeature(IObject obj)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnDeleteFeature(obj);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnCreateFeature(IObject obj)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnCreateFeature(obj);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnChangeFeature(IObject obj)
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnChangeFeature(obj);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The start, before-stop and stop handlers for an edit operation forward in whatever order
        /// the editor raises them; this class imposes no ordering of its own.
        /// </summary>
        private void FOGEditorEvents_OnStartOperation()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnStartOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_BeforeStopOperation()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.BeforeStopOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        private void FOGEditorEvents_OnStopOperation()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnStopOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Abort is forwarded to OnAbortOperation; this is the only handler whose consumer method
        /// name differs from its own suffix.
        /// </summary>
        private void FOGEditorEvents_OnAbort()
        {
            try
            {
                if (m_consumer != null)
                {
                    m_consumer.OnAbortOperation();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Only one consumer is kept: a later call replaces the earlier one, and a null argument
        /// throws before anything changes.
        /// </summary>
        public void Subscribe(IFogEditorEventsConsumer consumer)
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
        /// Release runs only on explicit disposal; the finalizer path (disposing false) skips it
        /// and only clears the fields. SuppressFinalize is in the same branch, so after an explicit
        /// Dispose the finalizer no longer runs later.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Release();
                GC.SuppressFinalize(this);
            }

            m_editor = null;
            m_consumer = null;
        }
        #endregion
    }
}
