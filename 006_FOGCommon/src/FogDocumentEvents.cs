/*
 * Exposes ArcMap document lifecycle notifications (new, open, close, before-close, active view
 * change and save) as events that subscribers attach to. Most raise methods write any handler
 * exception to the trace output instead of rethrowing it. The before-close raise combines the
 * Boolean answers of its handlers into one result. The save raise is public and has no exception
 * guard.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using FOG.Interfaces;

namespace FOG.Common
{
    public sealed class FogDocumentEvents : IFogDocumentEvents
    {

        private IMxDocument m_document;
        private void OnOpenDocument()
        {
            try
            {
                if (OpenDocument != null)
                {
                    OpenDocument();
                }
            }
            catch (Exception ex)
            {
                // The whole multicast call sits in one try, so a handler that throws also stops
                // the handlers after it in the list.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void OnNewDocument()
        {
            try
            {
                if (NewDocument != null)
                {
                    NewDocument();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        private void OnCloseDocument()
        {
            try
            {
                if (CloseDocument != null)
                {
                    CloseDocument();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Returns false when nothing is subscribed; otherwise calls the handlers one by one, so a
        /// handler that throws, or returns null and fails the Boolean cast, is skipped without
        /// stopping the rest.
        /// </summary>
        private Boolean OnBeforeCloseDocument()
        {
            if (BeforeCloseDocument == null)
            {
                return false;
            }

            Boolean retVal;
            try
            {
                retVal = false;
                foreach (Delegate temp in BeforeCloseDocument.GetInvocationList())
                {
                    try
                    {
                        // The || short-circuits: if the handlers return false, true, then
                        // anything, the third is never invoked and the result is true.
                        retVal = retVal || (Boolean)temp.DynamicInvoke();
                    }
                    catch
                    {
                    }
                }
                return retVal;
            }
            catch
            {
                //try to fire the event normally.
                try
                {
                    // Invoking the multicast delegate directly yields only the last handler's
                    // return value; if that also throws, the method returns false below.
                    return BeforeCloseDocument();
                }
                catch
                {
                }
            }
            return false;
        }

        private void OnActiveViewChanged()
        {

            try
            {
                if (ActiveViewChanged != null)
                {
                    ActiveViewChanged();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Passes this instance as sender; any exception from a handler propagates to the caller.
        /// </summary>
        public void OnSaveDocument()
        {
            if (SaveDocument != null)
            {
                SaveDocument(this, EventArgs.Empty);
            }
        }

        #region IFogDocumentEvents Members

        public event IFOGDocumentEvents_NewDocumentEventHandler NewDocument;
        public event IFOGDocumentEvents_OpenDocumentEventHandler OpenDocument;
        public event IFOGDocumentEvents_CloseDocumentEventHandler CloseDocument;
        public event IFOGDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
        public event IFOGDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        public event EventHandler SaveDocument;

        #endregion
    }
}
