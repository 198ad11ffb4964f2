using System;
using System.Collections.Generic;
using System.Linq;
using ArcMap;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using Fog.HystemExtran.Extension;
using Fog.HystemExtran.Extension.Catchment;
using Fog.HystemExtran.Extension.Network;
using Fog.HystemExtran.Extension.Network.Identify;
using Fog.HystemExtran.Extension.Results;
using Fog.HystemExtran.Extension.Selection;
using FogHeInterfaces;
using Xunit;

namespace FOG.Tests
{
    [Collection("Host")]
    public class HeExtensionTests
    {
        [Fact]
        public void TheHostStartsTheHystemExtranExtensionAndShowsItsToolbars()
        {
            var messages = new List<string>();
            Host host = ExtensionTests.StartHost(messages);
            try
            {
                // Startup ran to its end (a start that fails leaves the state disabled and shows its warning), the
                // environment it registered is the HystemExtran one, and the licence refused the enabling
                var extension = host.StartedExtensions.OfType<HeExtension>().Single();
                Assert.Empty(messages);
                Assert.IsType<HeExtensionEnvironment>(extension.FogApplication.ExtensionEnvironment);
                Assert.Equal(esriExtensionState.esriESUnavailable, ((IExtensionConfig)extension).State);

                // the HystemExtran toolbars are registered, each item (and each item of their menus) with its command
                foreach (Type toolbar in new[] { typeof(NetworkToolbar), typeof(CatchmentToolbar), typeof(SelectionToolbar), typeof(IdentifyToolbar), typeof(ResultsToolbar), typeof(Fog.HystemExtran.Flooding2D.Extension.Flooding2DToolbar) })
                {
                    CommandBar bar = host.CommandBars.Bars.Single(b => b.ProgId == Registrar.ProgIdOf(toolbar));
                    AssertEachItemHasItsCommand(bar);
                }
            }
            finally
            {
                ExtensionTests.StopHost(host, messages);
            }
        }

        [Fact]
        public void BehindAGrantedLicenceTheExtensionIsEnabledAndStaysSoWhenADocumentOpens()
        {
            // the host's start with the extension's licence proxy over a granting checker: the host's enabling takes,
            // and the profile window, made after the extensions, finds the extension's profile manager
            using (var environment = new HystemExtranTests.He7Environment())
            {
                IExtensionConfig extension = environment.Extension;
                Assert.Equal(esriExtensionState.esriESEnabled, extension.State);
                Assert.Contains(environment.Host.DockableWindows, window => window.Definition is Fog.HystemExtran.Extension.Dockables.FogLongitudinalProfile && window.Control != null);

                // a project's map document opens (OnOpenDocument): the extension stays enabled and the project is current
                ICalveNia project = environment.CreateAndOpenProject("Enabled");

                Assert.Equal(esriExtensionState.esriESEnabled, extension.State);
                Assert.Same(project, ((IFogExtension)environment.Extension).ProjectRepository.CurrentProject);
            }
        }

        [Fact]
        public void TheLicenceCommandStartsTheLicenceAssistantAndTheLicenceStaysRefused()
        {
            // the licence command is enabled whatever the licence; its click starts the licence assistant (the
            // stand-in, which activates nothing) and re-reads the licence: no message, the extension stays unavailable
            var messages = new List<string>();
            Host host = ExtensionTests.StartHost(messages);
            try
            {
                var extension = host.StartedExtensions.OfType<HeExtension>().Single();
                CommandItem licence = host.CommandBars.Items.First(i => i.Command is Fog.HystemExtran.Extension.ProjectManagement.LicenseCommand);
                Assert.True(licence.Enabled);

                ExtensionTests.WhileClosingMessages(messages, licence.Execute);

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                Assert.Equal(esriExtensionState.esriESUnavailable, ((IExtensionConfig)extension).State);
            }
            finally
            {
                ExtensionTests.StopHost(host, messages);
            }
        }

        [Fact]
        public void RainGaugesAreAssignedToThePipesOfAHystemExtran7Project()
        {
            // the worker of AssignRaingaugeCommand, which its click reaches once the licence check lets it through
            // (the command is for ProjectTypes.Project, the HystemExtran 7 type): each pipe names its nearest gauge
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Gauges");
                Assert.Equal(ProjectTypes.Project, project.ProjectType);
                IFogElement gauges = project.Structure[He7StructureConstants.Raingauge.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                ISpatialReference reference = HystemExtranTests.He7Environment.SpatialReference;
                Store(gauges, "West", GeometryUtils.CreatePoint(2500000, 5400000, reference));
                Store(gauges, "East", GeometryUtils.CreatePoint(2501000, 5400000, reference));
                Store(pipes, "P1", Line(reference, 2500010, 2500090));
                Store(pipes, "P2", Line(reference, 2500980, 2500900));
                Store(pipes, "P3", Line(reference, 2500400, 2500450));

                ((IHe7CatchmentEngine)(object)project.Structure.Catchment).AssignRaingauges();

                var assigned = new Dictionary<string, string>();
                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, false))
                {
                    foreach (IFeature pipe in cursor.Features)
                    {
                        assigned[Convert.ToString(pipes.GetRowValue(pipe, pipes.Fields.IDFieldName))] =
                            Convert.ToString(pipes.GetRowValue(pipe, He7StructureConstants.Pipes.RAINGAUGE));
                    }
                }
                Assert.Equal(new Dictionary<string, string> { { "P1", "West" }, { "P2", "East" }, { "P3", "West" } }, assigned);
            }
        }

        private static void Store(IFogElement element, string id, IGeometry shape)
        {
            IFeature feature = element.ESRIFeatureClass.CreateFeature();
            feature.Shape = shape;
            element.SetRowValue(feature, element.Fields.IDFieldName, id);
            feature.Store();
        }

        private static IGeometry Line(ISpatialReference reference, double fromX, double toX)
        {
            IPolyline line = GeometryUtils.CreatePolyline(new[] { GeometryUtils.CreatePoint(fromX, 5400010, reference), GeometryUtils.CreatePoint(toX, 5400010, reference) });
            line.SpatialReference = reference;
            return line;
        }

        private static void AssertEachItemHasItsCommand(CommandBar bar)
        {
            foreach (IHostCommandItem item in bar.Items)
            {
                var menu = item as CommandBar;
                if (menu != null)
                {
                    AssertEachItemHasItsCommand(menu);
                }
                else
                {
                    Assert.True(((CommandItem)item).Command != null, bar.Name + ": no command " + item.Name);
                }
            }
        }
    }
}
