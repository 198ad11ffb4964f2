/*
 * Abstract base class that raises document lifecycle events to subscribers: new, open,
 * before-close, close, active view changed and save. Most raisers trace and swallow handler
 * exceptions. OnBeforeCloseDocument instead calls each subscriber on its own and combines their
 * boolean answers. OnSaveDocument is public, passes this as the sender, and lets handler
 * exceptions reach its caller.
 */
using System;
using System.Diagnostics;
using FOG.Interfaces;

namespace FOG.Common.ArcGisSystem.Events
{
    /// <summary>
    /// Represents ArcFog application's specific definition of document events emmitter. It should be comparable to IDocumentEvents available in ArcObjects.
    /// We would like to expand it to the extent of our current needs.
    /// </summary>
    public abstract class FogDocumentEvents
    {
        public event IFOGDocumentEvents_NewDocumentEventHandler NewDocument;
        public event IFOGDocumentEvents_OpenDocumentEventHandler OpenDocument;
        public event IFOGDocumentEvents_CloseDocumentEventHandler CloseDocument;
        public event IFOGDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
        public event IFOGDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;
        public event EventHandler SaveDocument;

        protected virtual void OnOpenDocument()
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
                Trace.WriteLine(ex.ToString());
            }
        }

        protected virtual void OnNewDocument()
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
                Trace.WriteLine(ex.ToString());
            }
        }

        protected virtual void OnCloseDocument()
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
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// The method returns false when nobody subscribes. Otherwise it returns true if a
        /// subscriber returned true.
        /// </summary>
        protected virtual bool OnBeforeCloseDocument()
        {
            if (BeforeCloseDocument == null)
            {
                return false;
            }

            // Following ESRI guidelines:
            //http://www.esri.com/software/arcgis/geodatabase/prog-methods/pdfs/concepts_events.pdf
            try
            {
                try
                {
                    var shouldBeClosed = false;
                    // The subscribers are invoked one by one, so a throwing subscriber does not
                    // stop the ones after it, as it would when invoking the multicast delegate
                    // directly.
                    var subscribers = BeforeCloseDocument.GetInvocationList();

                    foreach (var subscriber in subscribers)
                    {
                        try
                        {
                            // The || short-circuits, so after the first subscriber returns true
                            // the rest are never called. Example: with handlers returning false,
                            // true and false, the first two run, the third is skipped, and the
                            // result is true. A handler that throws counts as false.
                            shouldBeClosed = shouldBeClosed || (bool)subscriber.DynamicInvoke();
                        }
                        catch
                        { }
                    }

                    return shouldBeClosed;
                }
                catch
                {
                    // This fallback invokes the multicast delegate directly, which yields only the
                    // last subscriber's return value.
                    return BeforeCloseDocument();
                }
            }
            catch
            {
                // If the fallback throws as well, the result is false.
                return false;
            }
        }

        protected virtual void OnActiveViewChanged()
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
                Trace.WriteLine(ex.ToString());
            }
        }

        public virtual void OnSaveDocument()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a subscriber unsubscribes in between.
            var eventHandler = SaveDocument;
            if (eventHandler != null)
            {
                // Unlike the other raisers, this call has no try/catch, so a handler exception
                // propagates to the caller.
                eventHandler(this, EventArgs.Empty);
            }
        }
    }
}
