// Plain stand-in for the ArcMap host: the start of the host without its window. It registers the plug-ins of its
// folder, creates the application objects, starts and enables the extensions, builds the command bars and the
// dockable windows and opens a new document; Shutdown ends it. Tests start the program in-process through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>The host: registration, application objects, extensions, command bars and dockable windows.</summary>
    public class Host
    {
        /// <summary>A host over the plug-ins of the given folder (null: only the assemblies registered by hand).</summary>
        public Host(string folder)
        {
            Folder = folder;
            Registrar = new Registrar();
        }

        /// <summary>A host over the folder ArcMap.exe sits in (bin/).</summary>
        public Host() : this(Path.GetDirectoryName(typeof(Host).Assembly.Location))
        {
        }

        public string Folder { get; }

        public Registrar Registrar { get; }

        /// <summary>The host window, when there is one (its handle is IApplication.hWnd).</summary>
        public Form Window { get; set; }

        public MxApplication Application { get; private set; }

        public Editor Editor { get; private set; }

        public SnappingEnvironment Snapping { get; private set; }

        /// <summary>The plug-ins' extensions (MxExtension category), in start order.</summary>
        public List<IExtension> Extensions { get; } = new List<IExtension>();

        /// <summary>The extensions whose Startup ran without an exception.</summary>
        public List<IExtension> StartedExtensions { get; } = new List<IExtension>();

        /// <summary>The host's own extensions (editor, snapping) and the plug-ins'.</summary>
        public IEnumerable<IExtension> AllExtensions
        {
            get
            {
                var own = new List<IExtension>();
                if (Editor != null)
                {
                    own.Add(Editor);
                }
                if (Snapping != null)
                {
                    own.Add(Snapping);
                }
                return own.Concat(Extensions);
            }
        }

        public CommandBars CommandBars => Application?.MxDocument.CommandBars as CommandBars;

        public List<DockableWindow> DockableWindows { get; } = new List<DockableWindow>();

        /// <summary>Registers, creates the application, starts the extensions, builds bars and windows, opens a new document.</summary>
        public void Start()
        {
            if (Folder != null)
            {
                Registrar.RegisterFolder(Folder);
            }
            CreateApplication();
            StartExtensions();
            LoadCommandBars();
            LoadDockableWindows();
            Application.MxDocument.RaiseNewDocument();
        }

        /// <summary>Creates the application objects and makes AppRefClass answer them.</summary>
        public void CreateApplication()
        {
            Application = new MxApplication(this);
            Editor = new Editor(Application);
            Snapping = new SnappingEnvironment();
            AppRef.Set(Application);
        }

        /// <summary>Creates every extension class, calls Startup with the application, then enables each (as the user does in the Extensions dialog).</summary>
        public void StartExtensions()
        {
            foreach (Type type in Registrar.Category("MxExtension"))
            {
                try
                {
                    Extensions.Add((IExtension)Activator.CreateInstance(type));
                }
                catch (Exception e)
                {
                    Registrar.Log($"extension {type.FullName} not created: {(e.InnerException ?? e).Message}");
                }
            }
            foreach (IExtension extension in Extensions)
            {
                try
                {
                    object initializationData = Application;
                    extension.Startup(ref initializationData);
                    StartedExtensions.Add(extension);
                }
                catch (Exception e)
                {
                    Registrar.Log($"extension {extension.GetType().FullName} failed to start: {e.Message}");
                }
            }
            foreach (IExtension extension in StartedExtensions)
            {
                var config = extension as IExtensionConfig;
                if (config == null)
                {
                    continue;
                }
                try
                {
                    config.State = esriExtensionState.esriESEnabled;
                }
                catch (Exception e)
                {
                    Registrar.Log($"extension {extension.GetType().FullName} not enabled: {e.Message}");
                }
            }
        }

        /// <summary>Builds the toolbars and menus of the MxCommandBars category.</summary>
        public void LoadCommandBars()
        {
            foreach (Type type in Registrar.Category("MxCommandBars"))
            {
                try
                {
                    CommandBars.Load(type);
                }
                catch (Exception e)
                {
                    Registrar.Log($"command bar {type.FullName} not built: {(e.InnerException ?? e).Message}");
                }
            }
        }

        /// <summary>Creates the dockable windows of the MxDockableWindows category (OnCreate with the application) and reads their control.</summary>
        public void LoadDockableWindows()
        {
            foreach (Type type in Registrar.Category("MxDockableWindows"))
            {
                try
                {
                    var definition = (IDockableWindowDef)Activator.CreateInstance(type);
                    definition.OnCreate(Application);
                    var window = new DockableWindow(definition);
                    DockableWindows.Add(window);
                    window.CreateControl();
                }
                catch (Exception e)
                {
                    Registrar.Log($"dockable window {type.FullName} not created: {(e.InnerException ?? e).Message}");
                }
            }
        }

        /// <summary>Ends the host: the document closes, the dockable windows are destroyed, the extensions shut down.</summary>
        public void Shutdown()
        {
            if (Application == null)
            {
                return;
            }
            Application.MxDocument.Close();
            foreach (DockableWindow window in DockableWindows)
            {
                Try(() => window.Definition.OnDestroy(), "dockable window " + window.Name);
                Try(() => window.Control?.Dispose(), "dockable window control");
            }
            foreach (IExtension extension in StartedExtensions.AsEnumerable().Reverse())
            {
                Try(extension.Shutdown, "extension " + extension.GetType().FullName);
            }
            Editor.Shutdown();
            StartedExtensions.Clear();
            AppRef.Set(null);
            Application = null;
        }

        private static void Try(Action action, string what)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Registrar.Log($"{what}: {e.Message}");
            }
        }

        /// <summary>What the host loaded: registered classes by category, extensions, command bars, dockable windows.</summary>
        public string Describe()
        {
            var text = new StringBuilder();
            text.AppendLine($"registered classes: {Registrar.Registered.Count} (from {Registrar.Assemblies.Count} assemblies)");
            foreach (string category in new[] { "MxExtension", "MxCommands", "MxCommandBars", "MxDockableWindows" })
            {
                List<Type> types = Registrar.Category(category);
                text.AppendLine($"  {category}: {types.Count}");
                foreach (Type type in types)
                {
                    text.AppendLine("    " + type.FullName);
                }
            }
            text.AppendLine($"extensions started: {StartedExtensions.Count} of {Extensions.Count}");
            foreach (IExtension extension in Extensions)
            {
                var config = extension as IExtensionConfig;
                string state = config != null ? Safe(() => config.State.ToString()) : "no IExtensionConfig";
                text.AppendLine($"  {Safe(() => extension.Name)} [{(StartedExtensions.Contains(extension) ? "started" : "not started")}, {state}]");
            }
            List<CommandBar> bars = CommandBars?.Bars ?? new List<CommandBar>();
            text.AppendLine($"command bars: {bars.Count}");
            foreach (CommandBar bar in bars)
            {
                int commands = bar.Items.OfType<CommandItem>().Count(i => i.Command != null);
                text.AppendLine($"  {bar.BarType} {bar.Name} \"{bar.Caption}\": {bar.Items.Count} items, {commands} commands created");
            }
            text.AppendLine($"dockable windows: {DockableWindows.Count}");
            foreach (DockableWindow window in DockableWindows)
            {
                text.AppendLine($"  {Safe(() => window.Name)} \"{Safe(() => window.Caption)}\"{(window.Control == null ? " (no control)" : "")}");
            }
            return text.ToString();
        }

        private static string Safe(Func<string> read)
        {
            try
            {
                return read();
            }
            catch (Exception e)
            {
                return "(" + e.GetType().Name + ")";
            }
        }
    }
}
