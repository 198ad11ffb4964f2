// Plain stand-in for the ArcMap host: the application object (IApplication, IMxApplication, IDockableWindowManager, IExtensionManager)
// the plug-ins reach through their hook, Startup's initialization data and AppRefClass.
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>The running application: its document, status bar, current tool, extensions and dockable windows.</summary>
    public class MxApplication : IApplication, IMxApplication, IDockableWindowManager, IExtensionManager
    {
        private readonly Host m_host;
        private ICommandItem m_currentTool;

        public MxApplication(Host host)
        {
            m_host = host;
            Caption = "Untitled - ArcMap";
            Name = "ArcMap";
            Visible = true;
            StatusBar = new StatusBar();
            MxDocument = new MxDocument(this);
            Templates = new Templates(this);
            SelectionEnvironment = new SelectionEnvironment();
        }

        /// <summary>The host that created the application.</summary>
        public Host Host => m_host;

        /// <summary>The document the application shows.</summary>
        public MxDocument MxDocument { get; private set; }

        /// <summary>The window handle the host window gives; 0 while no window exists.</summary>
        public int hWnd => m_host.Window == null ? 0 : m_host.Window.Handle.ToInt32();

        public string Caption { get; set; }

        public string Name { get; }

        public bool Visible { get; set; }

        public IDocument Document => MxDocument;

        public IStatusBar StatusBar { get; }

        public ITemplates Templates { get; }

        public ISelectionEnvironment SelectionEnvironment { get; }

        /// <summary>The tool that gets the map pane's mouse and key events; setting a new one deactivates the old.</summary>
        public ICommandItem CurrentTool
        {
            get { return m_currentTool; }
            set
            {
                if (ReferenceEquals(value, m_currentTool) || value != null && ReferenceEquals(value.Command, m_currentTool?.Command))
                {
                    m_currentTool = value;
                    return;
                }
                var oldTool = m_currentTool?.Command as ESRI.ArcGIS.SystemUI.ITool;
                if (oldTool != null && !oldTool.Deactivate())
                {
                    return;
                }
                m_currentTool = value;
                CurrentToolChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised when CurrentTool changes, so the window can mark the pressed tool.</summary>
        public event EventHandler CurrentToolChanged;

        public IAppDisplay Display => MxDocument.ScreenDisplay;

        public IExtension FindExtensionByName(string extensionName)
        {
            return m_host.AllExtensions.FirstOrDefault(e => e.Name == extensionName);
        }

        /// <summary>The host's extensions and the plug-ins', as IExtensionManager counts them.</summary>
        public int ExtensionCount => m_host.AllExtensions.Count();

        public IExtension get_Extension(int Index)
        {
            return m_host.AllExtensions.ElementAt(Index);
        }

        /// <summary>Finds an extension by its name or by the UID of its class.</summary>
        public IExtension FindExtension(object nameOrID)
        {
            var uid = nameOrID as UID;
            return uid != null ? FindExtensionByCLSID(uid) : FindExtensionByName(Convert.ToString(nameOrID));
        }

        /// <summary>Finds an extension by the "{guid}" or ProgID its UID holds.</summary>
        public IExtension FindExtensionByCLSID(UID extensionCLSID)
        {
            string id = Convert.ToString(extensionCLSID?.Value)?.Trim();
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            Guid guid;
            bool isGuid = Guid.TryParse(id.Trim('{', '}'), out guid);
            foreach (IExtension extension in m_host.AllExtensions)
            {
                Type type = extension.GetType();
                if (isGuid ? type.GUID == guid : string.Equals(Registrar.ProgIdOf(type), id, StringComparison.OrdinalIgnoreCase))
                {
                    return extension;
                }
            }
            return null;
        }

        /// <summary>Starts a new document: the open one closes first (unless a handler of BeforeCloseDocument refuses).</summary>
        public void NewDocument(bool selectTemplate, object templatePath = null)
        {
            if (!MxDocument.Close())
            {
                return;
            }
            MxDocument.Reset(null);
            MxDocument.RaiseNewDocument();
        }

        /// <summary>Opens a map document: its layers (MapDocumentFile) come into the map before OpenDocument is raised.</summary>
        public void OpenDocument(object Path = null)
        {
            string path = Path as string;
            if (!MxDocument.Close())
            {
                return;
            }
            MxDocument.Reset(path);
            List<ILayer> layers = MapDocumentFile.ReadLayers(path);
            for (int i = layers.Count - 1; i >= 0; i--)
            {
                MxDocument.Map.AddLayer(layers[i]);
            }
            MxDocument.RaiseOpenDocument();
        }

        /// <summary>Saves the map's layers to the document's path (a new path is kept); a new, unsaved document has none.</summary>
        public void SaveDocument(object saveAsPath = null)
        {
            if (!string.IsNullOrEmpty(saveAsPath as string))
            {
                MxDocument.Path = (string)saveAsPath;
            }
            if (!string.IsNullOrEmpty(MxDocument.Path))
            {
                MapDocumentFile.Write(MxDocument.Path, MxDocument.Map);
            }
        }

        public void RefreshWindow()
        {
            MxDocument.ActiveView.Refresh();
        }

        public void Shutdown()
        {
            m_host.Window?.Close();
        }

        #region IDockableWindowManager

        public IDockableWindow GetDockableWindow(UID dockWindowID)
        {
            string id = Convert.ToString(dockWindowID?.Value)?.Trim();
            Guid guid;
            bool isGuid = Guid.TryParse((id ?? "").Trim('{', '}'), out guid);
            return m_host.DockableWindows.FirstOrDefault(w => isGuid
                ? w.Definition.GetType().GUID == guid
                : string.Equals(Registrar.ProgIdOf(w.Definition.GetType()), id, StringComparison.OrdinalIgnoreCase) || w.Name == id);
        }

        #endregion
    }
}
