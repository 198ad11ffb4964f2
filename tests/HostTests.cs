using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// The plain ArcMap stand-in host started in-process over the assemblies in the tests' folder, with the
    /// small plug-in below (an extension, a toolbar and its command) registered by hand.
    /// </summary>
    [Collection("Host")]
    public class HostTests
    {
        private static Host StartHost(bool withWindow = false)
        {
            var host = new Host(Path.GetDirectoryName(typeof(HostTests).Assembly.Location));
            host.Registrar.RegisterAssembly(typeof(HostTests).Assembly);
            MainForm window = withWindow ? new MainForm(host) : null;
            host.Start();
            window?.Build();
            return host;
        }

        [Fact]
        public void RegisteredExtension_IsStartedWithTheApplicationAndEnabled()
        {
            Host host = StartHost();
            HostTestExtension extension;
            try
            {
                Assert.Contains(typeof(HostTestExtension), host.Registrar.Category("MxExtension"));
                extension = (HostTestExtension)host.Application.FindExtensionByName(HostTestExtension.ExtensionName);
                Assert.Same(host.Application, extension.Application);
                Assert.Equal(esriExtensionState.esriESEnabled, extension.State);
                Assert.Same(extension, host.Application.FindExtensionByCLSID(new UIDClass { Value = typeof(HostTestExtension).GUID.ToString("B") }));
                Assert.Same(extension, host.Application.FindExtensionByCLSID(new UIDClass { Value = "FOG.Tests.HostTestExtension" }));

                // the map view turns pixels into map units and back
                IActiveView view = ((IMxDocument)extension.Application.Document).ActiveView;
                IPoint point = view.ScreenDisplay.DisplayTransformation.ToMapPoint(120, 80);
                int x, y;
                view.ScreenDisplay.DisplayTransformation.FromMapPoint(point, out x, out y);
                Assert.Equal(120, x);
                Assert.Equal(80, y);
            }
            finally
            {
                host.Shutdown();
            }
            Assert.True(extension.WasShutDown);
        }

        [Fact]
        public void ToolbarButtonClick_ReachesTheCommand()
        {
            Host host = StartHost(withWindow: true);
            try
            {
                CommandBar toolbar = host.CommandBars.Bars.Single(b => b.Name == HostTestToolbar.ToolbarName);
                Assert.True(toolbar.IsVisible());
                var item = (CommandItem)toolbar.Items.Single();
                var command = (HostTestCommand)item.Command;
                Assert.Same(host.Application, command.Hook);

                ToolStripItem button = ((MainForm)host.Window).ButtonOf(item);
                Assert.Equal("Test command", button.Text);
                button.PerformClick();

                Assert.Equal(1, command.Clicks);
                Assert.Same(item, host.CommandBars.Find(new UIDClass { Value = "FOG.Tests.HostTestCommand" }, false, true));
            }
            finally
            {
                host.Window.Dispose();
                host.Shutdown();
            }
        }
    }

    [ComVisible(true), Guid("6C1F0A52-2E0B-4C57-9A77-5D0C1B7A2E11"), ProgId("FOG.Tests.HostTestExtension")]
    public class HostTestExtension : IExtension, IExtensionConfig
    {
        public const string ExtensionName = "FOG host test extension";

        public IApplication Application { get; private set; }

        public bool WasShutDown { get; private set; }

        public string Name => ExtensionName;

        public void Startup(ref object initializationData)
        {
            Application = (IApplication)initializationData;
        }

        public void Shutdown()
        {
            WasShutDown = true;
        }

        public string ProductName => ExtensionName;

        public string Description => ExtensionName;

        public esriExtensionState State { get; set; } = esriExtensionState.esriESDisabled;

        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            MxExtension.Register(string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID));
        }
    }

    [ComVisible(true), Guid("0D3E6C8B-8F2A-4B61-B0E4-7A9C2F5D3B22"), ProgId("FOG.Tests.HostTestToolbar")]
    public class HostTestToolbar : BaseToolbar
    {
        public const string ToolbarName = "FOGHostTestToolbar";

        public HostTestToolbar()
        {
            AddItem(typeof(HostTestCommand));
        }

        public override string Name => ToolbarName;

        public override string Caption => "Host test";

        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            MxCommandBars.Register(string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID));
        }
    }

    [ComVisible(true), Guid("A47B9E13-5C6D-4F08-8E21-3B6F0C9D4A33"), ProgId("FOG.Tests.HostTestCommand")]
    public class HostTestCommand : ICommand
    {
        public object Hook { get; private set; }

        public int Clicks { get; private set; }

        public int Bitmap => 0;

        public string Caption => "Test command";

        public string Category => "FOG tests";

        public bool Checked => false;

        public bool Enabled => Hook != null;

        public int HelpContextID => 0;

        public string HelpFile => null;

        public string Message => Caption;

        public string Name => "FOG_Tests_HostTestCommand";

        public string Tooltip => Caption;

        public void OnCreate(object hook)
        {
            Hook = hook;
        }

        public void OnClick()
        {
            Clicks++;
        }

        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            MxCommands.Register(string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID));
        }
    }
}
