using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArcMap;
using ESRI.ArcGIS.esriSystem;
using Fog.HystemExtran.Extension;
using Xunit;

namespace FOG.Tests
{
    [Collection("Host")]
    public class ExtensionTests
    {
        [Fact]
        public void CommandRefusesItsWorkWhenTheLicenceRefuses()
        {
            // the program's start: the host registers and starts the extensions of the folder the parts sit in;
            // the HystemExtran extension installs the licence proxy on the application's checker (012's, on the
            // LicProtector stand-in, which refuses every module), so the host's enabling leaves it unavailable
            var messages = new List<string>();
            Host host = StartHost(messages);
            try
            {
                var extension = host.StartedExtensions.OfType<HeExtension>().Single();
                Assert.Equal(esriExtensionState.esriESUnavailable, ((IExtensionConfig)extension).State);

                // the logon command (whose work opens the logon dialog) is disabled; its click meets the licence check
                CommandItem logon = host.CommandBars.Items.Single(i => i.Command is Fog.HystemExtran.Extension.Logon.LogonCommand);
                Assert.False(logon.Enabled);
                WhileClosingMessages(messages, () => logon.Command.OnClick());

                Assert.Equal(new[] { FOG.Common.Properties.Resources.LICENCE_IS_NOT_AVAILABLE }, messages);
                Assert.Equal(esriExtensionState.esriESUnavailable, ((IExtensionConfig)extension).State);
            }
            finally
            {
                StopHost(host, messages);
            }
        }

        /// <summary>
        /// Starts the host stand-in over the folder the parts sit in, as ArcMap.exe does; the message boxes shown
        /// meanwhile are read into the list and closed.
        /// </summary>
        internal static Host StartHost(List<string> messages)
        {
            var host = new Host(Path.GetDirectoryName(typeof(HeExtension).Assembly.Location)) { Window = new Form() };
            WhileClosingMessages(messages, host.Start);
            return host;
        }

        internal static void StopHost(Host host, List<string> messages)
        {
            WhileClosingMessages(messages, host.Shutdown);
            host.Window.Dispose();
        }

        /// <summary>
        /// Runs the action; each message box it opens is read and closed.
        /// </summary>
        internal static void WhileClosingMessages(List<string> messages, Action action)
        {
            NetworkEditingTests.WhileAnswering(messages, form => false, form => { }, action);
        }

        /// <summary>
        /// The text of a message box: Mono's message box form keeps it in a field of its own.
        /// </summary>
        internal static string MessageText(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text != null ? (string)text.GetValue(form) : form.Text;
        }
    }
}
