/*
 * Takes the document and active-view event emitters from the default context event factory and
 * republishes them through retranslators, which pass an event on to outside subscribers only while
 * the extension's state is enabled. Initialize must be called after construction: it reads the
 * application's current document and wires both emitters. Internal handlers on the document
 * emitter keep the active-view emitter pointed at the application's current document, and detach
 * it with null before a close. Dispose releases both external retranslators, which unhook from and
 * release the inner emitters, then clears all four references.
 */
namespace FOG.Project.ProjectCore
{
    using System;
    using FOG.Interfaces;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Display;
    using ESRI.ArcGIS.Framework;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Geometry;
    using FOG.Common.ArcGisSystem.Events;
    using System.Diagnostics;
    using FOG.Common;


    /// <summary>
    /// Фоговские события, которые транслирует экстеншн.
    /// </summary>	
    public class FogExtensionEvents : IDisposable
    {
        /// <summary>
        /// Only stores the extension; no emitter exists and the public properties stay null until
        /// Initialize runs. The extension must also implement IExtensionConfig, because
        /// CanNotPropagateEvents casts it.
        /// </summary>
        public FogExtensionEvents(IFogExtension extension)
        {
            this.Extension = extension;
        }
        /// <summary>
        /// Dispose(false) skips GC.SuppressFinalize and the Release calls, and only clears the four
        /// references.
        /// </summary>
        ~FogExtensionEvents()
        {
            this.Dispose(false);
        }
        /// <summary>
        /// Сам экстеншн. Его состояние предопределяет транслированы события или являются дохлыми.
        /// </summary>
        private IFogExtension Extension { get; set; }
        /// <summary>
        /// Эмиттер событий, связанных с документом.
        /// </summary>
        private IFogDocumentEvents DocumentEvents { get; set; }
        /// <summary>
        /// Эмиттер событий, связанных с активной вьюхой.
        /// </summary>
        public IFogActiveViewEvents ActiveViewEvents { get; private set; }
        /// <summary>
        /// Эмиттер событий. который фовщается наружу посредством экстеншина.
        /// </summary>
        public IFogDocumentEvents ExternalDocumentEvents { get; private set; }
        /// <summary>
        /// Эмиттер событий вьюхи, который фовщается наружу посредством экстеншина.
        /// </summary>
        public IFogActiveViewEvents ExternalActiveViewEvents { get; private set; }
        /// <summary>
        /// Read each time an event arrives, so a change in the extension's state takes effect
        /// without rewiring. Any state other than esriESEnabled blocks propagation.
        /// </summary>
        private bool CanNotPropagateEvents
        {
            get
            {
                return ((IExtensionConfig)this.Extension).State != esriExtensionState.esriESEnabled;
            }
        }
        /// <summary>
        /// A second call builds new emitters and overwrites the references, and the earlier
        /// emitters are not released.
        /// </summary>
        public void Initialize()
        {
            this.WireUpEvents(this.Extension.Application.Document);
        }
        private void WireUpEvents(IDocument document)
        {
            // The emitter comes from FogContextEventFactoryProvider.Default. Its concrete kind
            // therefore depends on the factory held there.
            DocumentEvents = FogContextEventFactoryProvider.Default.EventsFactory.CreateDocumentEventsEmitter(document);
            DocumentEvents.NewDocument += this.OnNewDocument;
            DocumentEvents.OpenDocument += this.OnOpenDocument;
            DocumentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
            DocumentEvents.ActiveViewChanged += this.OnActiveViewChanged;
            // The retranslator subscribes to the same DocumentEvents instance as the handlers
            // above. It gets this object so it can check CanNotPropagateEvents.
            ExternalDocumentEvents = new ExternalDocumentEventsRetranslator(this.DocumentEvents, this);
            ActiveViewEvents = FogContextEventFactoryProvider.Default.EventsFactory.CreateActiveViewEventsEmitter(document);
            // Internal handlers call ChangeDocument on the inner ActiveViewEvents, not on this
            // wrapper. The wrapper stays subscribed to that same inner object, so outside
            // subscribers keep receiving events after a document change.
            ExternalActiveViewEvents = new ExternalActiveViewEventsRetranslator(this.ActiveViewEvents, this);
        }
        private void OnNewDocument()
        {
            if (this.CanNotPropagateEvents)
            {
                return;
            }
            // Points the active-view emitter at whichever document the application now holds.
            this.ActiveViewEvents.ChangeDocument(this.Extension.Application.Document);
        }
        public void InvokeOnSaveDocument()
        {
            // Throws InvalidCastException unless the factory produced a FogDocumentEvents. The
            // internal emitter raises save whatever the extension state. The retranslator has no
            // subscription for save, so it is called directly, and it raises save for outside
            // subscribers only while the extension is enabled.
            var documentEvents = (FogDocumentEvents) DocumentEvents;
            documentEvents.OnSaveDocument();
            ((ExternalDocumentEventsRetranslator) ExternalDocumentEvents).OnSaveDocument();
        }
        private void OnOpenDocument()
        {
            if (this.CanNotPropagateEvents)
            {
                return;
            }
            this.ActiveViewEvents.ChangeDocument(this.Extension.Application.Document);
        }
        /// <summary>
        /// Has no state check, so the active-view emitter is detached with null even while the
        /// extension is not enabled.
        /// </summary>
        private bool OnBeforeCloseDocument()
        {
            this.ActiveViewEvents.ChangeDocument(null);
            return false;
        }
        private void OnActiveViewChanged()
        {
            if (this.CanNotPropagateEvents)
            {
                return;
            }
            this.ActiveViewEvents.ChangeDocument(this.Extension.Application.Document);
        }
        public void Dispose()
        {
            this.Dispose(true);
        }
        /// <summary>
        /// With disposing true, finalization is suppressed and both retranslators release the inner
        /// emitters they wrap. With either argument the references are cleared, so a second call
        /// skips the Release calls.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
                if (this.ExternalActiveViewEvents != null)
                {
                    this.ExternalActiveViewEvents.Release();
                }
                if (this.ExternalDocumentEvents != null)
                {
                    this.ExternalDocumentEvents.Release();
                }
            }
            ExternalActiveViewEvents = null;
            ExternalDocumentEvents = null;
            DocumentEvents = null;
            ActiveViewEvents = null;
        }
        /// <summary>
        /// Raises document events to its own subscribers by overriding the protected raise methods
        /// of FogDocumentEvents. Those methods are subscribed to the inner emitter's events, and
        /// each override returns early while the extension is not enabled.
        /// </summary>
        private class ExternalDocumentEventsRetranslator : FogDocumentEvents, IFogDocumentEvents
        {
            private IFogDocumentEvents m_documentEvents;
            private readonly FogExtensionEvents m_eventsStartegy;
            /// <exception cref="ArgumentNullException"></exception>
            public ExternalDocumentEventsRetranslator(IFogDocumentEvents documentEvents, FogExtensionEvents eventsStartegy)
            {
                if (documentEvents == null)
                {
                    throw new ArgumentNullException("documentEvents");
                }
                if (eventsStartegy == null)
                {
                    throw new ArgumentNullException("eventsStartegy");
                }
                m_documentEvents = documentEvents;
                m_eventsStartegy = eventsStartegy;
                documentEvents.ActiveViewChanged += OnActiveViewChanged;
                documentEvents.BeforeCloseDocument += OnBeforeCloseDocument;
                documentEvents.CloseDocument += OnCloseDocument;
                documentEvents.NewDocument += OnNewDocument;
                documentEvents.OpenDocument += OnOpenDocument;
            }
            protected override void OnOpenDocument()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnOpenDocument();
            }
            protected override void OnNewDocument()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnNewDocument();
            }
            protected override void OnCloseDocument()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnCloseDocument();
            }
            /// <summary>
            /// When blocked, returns false without raising the event.
            /// </summary>
            protected override bool OnBeforeCloseDocument()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return false;
                }
                return base.OnBeforeCloseDocument();
            }
            protected override void OnActiveViewChanged()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnActiveViewChanged();
            }
            /// <summary>
            /// Not subscribed to the inner emitter. It is reached only through
            /// InvokeOnSaveDocument.
            /// </summary>
            public override void OnSaveDocument()
            {
                if (m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnSaveDocument();
            }
            /// <summary>
            /// Unsubscribes the same five handlers the constructor added, then releases the inner
            /// emitter. Any exception is written to Trace and swallowed, so m_documentEvents is
            /// still cleared and Dispose continues.
            /// </summary>
            public void Release()
            {
                try
                {
                    // Null after a previous Release, so a repeated call does nothing.
                    if (m_documentEvents != null)
                    {
                        m_documentEvents.ActiveViewChanged -= OnActiveViewChanged;
                        m_documentEvents.BeforeCloseDocument -= OnBeforeCloseDocument;
                        m_documentEvents.CloseDocument -= OnCloseDocument;
                        m_documentEvents.NewDocument -= OnNewDocument;
                        m_documentEvents.OpenDocument -= OnOpenDocument;
                        m_documentEvents.Release();
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e);
                }
                m_documentEvents = null;
            }
        }
        /// <summary>
        /// Gates active-view events the same way the document retranslator gates document events.
        /// The four events hooked in AddEvents and unhooked in Release must stay the same set.
        /// </summary>
        private class ExternalActiveViewEventsRetranslator : FogActiveViewEvents, IFogActiveViewEvents
        {
            private IFogActiveViewEvents m_activeViewEvents;
            private readonly FogExtensionEvents m_eventsStartegy;
            /// <exception cref="ArgumentNullException"></exception>
            public ExternalActiveViewEventsRetranslator(IFogActiveViewEvents activeViewEvents, FogExtensionEvents eventsStrategy)
            {
                if (activeViewEvents == null)
                {
                    throw new ArgumentNullException("activeViewEvents");
                }
                if (eventsStrategy == null)
                {
                    throw new ArgumentNullException("eventsStrategy");
                }
                m_activeViewEvents = activeViewEvents;
                m_eventsStartegy = eventsStrategy;
                AddEvents(m_activeViewEvents);
            }
            protected override void OnActiveViewSelectionChanged()
            {
                if (this.m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnActiveViewSelectionChanged();
            }
            protected override void OnAfterDraw(IDisplay display, esriViewDrawPhase phase)
            {
                if (this.m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnAfterDraw(display, phase);
            }
            protected override void OnFocusMapChanged()
            {
                if (this.m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnFocusMapChanged();
            }
            protected override void OnViewRefreshed(IActiveView view, esriViewDrawPhase phase, object data, IEnvelope envelope)
            {
                if (this.m_eventsStartegy.CanNotPropagateEvents)
                {
                    return;
                }
                base.OnViewRefreshed(view, phase, data, envelope);
            }
            /// <summary>
            /// Unlike the document retranslator, it does not catch exceptions. m_activeViewEvents
            /// is cleared only when unhooking and releasing succeed.
            /// </summary>
            public void Release()
            {
                if (m_activeViewEvents != null)
                {
                    m_activeViewEvents.AfterDraw -= OnAfterDraw;
                    m_activeViewEvents.ViewRefreshed -= OnViewRefreshed;
                    m_activeViewEvents.FocusMapChanged -= OnFocusMapChanged;
                    m_activeViewEvents.SelectionChanged -= OnActiveViewSelectionChanged;
                    m_activeViewEvents.Release();
                }
                m_activeViewEvents = null;
            }
            /// <inheritdoc />
            public void ChangeDocument(IDocument document)
            {
                this.m_activeViewEvents.ChangeDocument(document);
            }
            private void AddEvents(IFogActiveViewEvents activeViewEvents)
            {
                if (activeViewEvents != null)
                {
                    activeViewEvents.AfterDraw += OnAfterDraw;
                    activeViewEvents.ViewRefreshed += OnViewRefreshed;
                    activeViewEvents.FocusMapChanged += OnFocusMapChanged;
                    activeViewEvents.SelectionChanged += OnActiveViewSelectionChanged;
                }
            }
        }
    }
}
