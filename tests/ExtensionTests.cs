using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.SystemUI;
using Fog.Application;
using Fog.Application.EsriEnvironment;
using Fog.Extension;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Xunit;

namespace FOG.Tests
{
    [Collection("Host")]
    public class ExtensionTests
    {
        // The concrete extension, its environment and the concrete commands stand in 010, which is not built yet:
        // these smallest subclasses of 007's abstract classes take their place here.
        [ProgId("FOG.Tests.ExtensionTests.TestExtension")]
        public class TestExtension : FogExtension
        {
            public override string Name => "FOG test extension";

            protected override FogArcMapUiInitializer CreateArcMapUiInitializer() => null;
        }

        private class TestEnvironment : FogExtensionEnvironment
        {
            public TestEnvironment(IFogExtensionLocator locator) : base(locator) { }
            public override string ExtensionCategory => "FOG";
            public override string Name => "FOG test environment";
            public override string CoordinateToolGuid => string.Empty;
            public override string SelectionToolGuid => string.Empty;
            public override IFOGDirectionLineRenderer CreateDirectionLineRenderer() => throw new NotSupportedException();
            public override IDynamicResultLayer CreateDynamicLiveLinkResultLayer() => throw new NotSupportedException();
            public override IDynamicResultLayer CreateDynamicPresetDataResultLayer() => throw new NotSupportedException();
            public override IFOGDirectedLineSymbol CreateDirectedLineSymbol() => throw new NotSupportedException();
            public override IIndependentProfileGraphicElement CreateLongitudinalProfileDispayElement() => throw new NotSupportedException();
        }

        [ProgId("FOG.Tests.ExtensionTests.WorkCommand")]
        public class WorkCommand : FogMxCommand
        {
            public bool Worked;

            public override void ResetCaptionMessageTooltip()
            {
                SetCaptionMessageTooltip(ProjectTypes.Any, "Work");
            }

            protected override void OnClicked()
            {
                Worked = true;
            }
        }

        [Fact]
        public void CommandRefusesItsWorkWhenTheLicenceRefuses()
        {
            // the legacy extension (014) the program's start needs is registered and started by the host first
            var host = new Host(null) { Window = new Form() };
            host.Registrar.RegisterAssembly(typeof(Fog.LegacySupport.Extension.FogLegacyExtension).Assembly);
            host.CreateApplication();
            host.StartExtensions();
            var extension = new TestExtension();
            host.Extensions.Add(extension);
            var messages = new List<string>();
            try
            {
                // the host starts the extension: Startup installs the licence proxy on the application's checker
                // (012's, on the LicProtector stand-in, which refuses every module); a start that stops earlier
                // (no installed configuration here) keeps the proxy that refuses from the constructor on
                object initializationData = host.Application;
                WhileClosingMessages(messages, () => extension.Startup(ref initializationData));
                host.StartedExtensions.Add(extension);
                ((FogAbstractApplication)extension.FogApplication).RegisterExtensionEnvironment(
                    new TestEnvironment(new FogExtensionLocator(extension)));
                Assert.False(extension.License.IsProjectTypeLicensed(ProjectTypes.Any));
                messages.Clear();

                var command = new WorkCommand();
                ((ICommand)command).OnCreate(host.Application);
                WhileClosingMessages(messages, () => ((ICommand)command).OnClick());

                Assert.False(command.Worked);
                Assert.Equal(new[] { FOG.Common.Properties.Resources.LICENCE_IS_NOT_AVAILABLE }, messages);
                Assert.NotEqual(esriExtensionState.esriESEnabled, ((IExtensionConfig)extension).State);
            }
            finally
            {
                WhileClosingMessages(messages, host.Shutdown);
                host.Window.Dispose();
            }
        }

        /// <summary>
        /// Runs the action; each message box it opens is read and closed.
        /// </summary>
        private static void WhileClosingMessages(List<string> messages, Action action)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Modal)
                    {
                        messages.Add(MessageText(form));
                        form.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// The text of a message box: Mono's message box form keeps it in a field of its own.
        /// </summary>
        private static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }
    }
}
