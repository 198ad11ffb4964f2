using System;
using System.Linq;
using System.Reflection;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.HystemExtran7.Catchment;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The flash connected objects tool of the catchment toolbar on a HystemExtran 7 project, as
    /// its mouse click reaches it once the licence check lets it through.
    /// </summary>
    [Collection("Host")]
    public class FlashConnectedObjectsTests
    {
        [Fact]
        public void AClickOnACatchmentFlashesThePipeItIsConnectedTo()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Flash");
                project.Structure.Application.OpenDocument(project.MxdFilePath);
                IFogStructure structure = project.Structure;
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                // two storm pipes with their connection points, 10 m and 100 m north of where the catchment is drawn
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                foreach (var pipe in new[] { new { Id = "P1", Y = 2110.0 }, new { Id = "P2", Y = 2200.0 } })
                {
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, pipe.Y, 1100, pipe.Y),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), pipe.Id, pipes.Fields.FindESRIName(StructureConstants.Pipes.TYPE), (short)HeSewerType.Storm);
                    He7Environment.AddFeature(points.ESRIFeatureClass, He7Environment.Line(1000, pipe.Y, 1100, pipe.Y),
                        points.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID), pipe.Id, points.Fields.FindESRIName(HeStructureConstants.ConnectionPoints.TYPE), (short)HeSewerType.Storm);
                }
                // a storm catchment made with the create tool, connected to the nearest storm pipe
                IFogConnectableAreaTypesCollection types = structure.RunoffAreaTypes;
                types.SelectedGroupIndex = types.Select((group, i) => new { group, i }).First(g => g.group.Any(t => t.IsCatchment && t.CatchmentType == (int)HeSewerType.Storm)).i;
                types.SelectedItem = types.SelectedGroupContent.First();
                structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2100));
                edit.StopEditing(true);

                // the tool as the host creates it, made current; a click in the middle of the catchment
                var tool = new Fog.HystemExtran.Extension.Catchment.FlashConnectedObjectsTool();
                environment.Click(tool);
                MapContext map = new ApplicationContext(structure.Application).DefaultMapContext;
                map.ActiveView.Extent = He7Environment.Rectangle(900, 1900, 1300, 2300).Envelope;
                System.Drawing.Point click = map.GetMouseCoordFromMapPoint(He7Environment.Point(1050, 2050));
                tool.OnMouseDown(1, 0, click.X, click.Y);
                tool.OnMouseUp(1, 0, click.X, click.Y);

                // the pipe P1 is found and flashed, nothing else
                var detector = (He7ConnectionPointAssignedItemDetector)structure.Catchment.ConnectionPointAssignedItemDetector;
                IFeature flashed = Assert.Single(detector.ConnectedFeatures);
                Assert.Same(pipes.ESRIFeatureClass, flashed.Class);
                Assert.Equal("P1", pipes.GetRowValue<string>(flashed, StructureConstants.Pipes.PIPE_ID));
            }
        }
    }
}
