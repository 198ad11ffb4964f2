// Plain stand-in for the ArcMap host: the map document (IDocument, IMxDocument) with its map, page layout,
// command bars and the document events (new, open, before close, close).
using System;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>The document: one map (the focus map), a page layout, the command bars, and its events.</summary>
    public class MxDocument : IDocument, IMxDocument, IDocumentEvents_Event
    {
        private readonly MxApplication m_application;
        private IActiveView m_activeView;

        public MxDocument(MxApplication application)
        {
            m_application = application;
            ScreenDisplay = new ScreenDisplay();
            CommandBars = new CommandBars(application);
            Reset(null);
        }

        /// <summary>The screen the map pane shows; its display transformation turns pixels into map units.</summary>
        public ScreenDisplay ScreenDisplay { get; }

        /// <summary>The path of the opened document; null for a new one.</summary>
        public string Path { get; set; }

        public string Title => string.IsNullOrEmpty(Path) ? "Untitled" : System.IO.Path.GetFileName(Path);

        public IApplication Parent => m_application;

        public UID ID { get; } = new UIDClass { Value = "esriArcMapUI.MxDocument" };

        public ICommandBars CommandBars { get; }

        public IMap FocusMap => Map;

        /// <summary>The focus map as the host's class.</summary>
        public HostMap Map { get; private set; }

        public IPageLayout PageLayout { get; set; }

        public IActiveView ActiveView
        {
            get { return m_activeView; }
            set
            {
                m_activeView = value;
                ActiveViewChanged?.Invoke();
            }
        }

        public IActiveView ActivatedView => m_activeView;

        public IMaps Maps => new Maps(Map);

        /// <summary>The table of contents' view: the stand-in has no table of contents.</summary>
        public IContentsView CurrentContentsView => null;

        public void UpdateContents()
        {
        }

        /// <summary>Starts the document afresh with an empty map called "Layers", shown in data view.</summary>
        internal void Reset(string path)
        {
            Path = path;
            Map = new HostMap(ScreenDisplay) { Name = "Layers" };
            // the layout view has its own display, in page units
            var layoutDisplay = new ScreenDisplay();
            layoutDisplay.Transformation.Units = esriUnits.esriInches;
            PageLayout = new PageLayout(layoutDisplay, Map);
            m_activeView = Map;
            m_application.Caption = Title + " - ArcMap";
        }

        /// <summary>False once the document is closed, until the next one starts.</summary>
        public bool IsOpen { get; private set; }

        /// <summary>Closes the document: BeforeCloseDocument may refuse (a handler returning true); then CloseDocument.</summary>
        internal bool Close()
        {
            if (!IsOpen)
            {
                return true;
            }
            var beforeClose = BeforeCloseDocument;
            if (beforeClose != null)
            {
                foreach (IDocumentEvents_BeforeCloseDocumentEventHandler handler in beforeClose.GetInvocationList())
                {
                    if (handler())
                    {
                        return false;
                    }
                }
            }
            IsOpen = false;
            CloseDocument?.Invoke();
            return true;
        }

        internal void RaiseNewDocument()
        {
            IsOpen = true;
            NewDocument?.Invoke();
        }

        internal void RaiseOpenDocument()
        {
            IsOpen = true;
            OpenDocument?.Invoke();
        }

        #region IDocumentEvents_Event

        public event IDocumentEvents_NewDocumentEventHandler NewDocument;

        public event IDocumentEvents_OpenDocumentEventHandler OpenDocument;

        public IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument { get; set; }

        public event IDocumentEvents_CloseDocumentEventHandler CloseDocument;

        public event IDocumentEvents_ActiveViewChangedEventHandler ActiveViewChanged;

        #endregion
    }
}
