/*
 * Drives the HystemExtran 7 network design tools through simulated mouse events on a new project,
 * then reads the feature classes back to check what the tools wrote. Each test opens its own
 * project with Open, seeds manholes or pipes with Edit and then runs the tool inside Session. Edit
 * saves and closes its plain workspace edit before Session starts the host editor on the same
 * workspace, so the two edit sessions never overlap. Inside Session, WhileAnswering (imported from
 * NetworkEditingTests) is given the list the tests read as the reported messages, a test choosing
 * which forms to answer and what to do with each one. Map coordinates become pixels through
 * Screen, and Press sends a move, a press and a release at one pixel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using Fog.HystemExtran.Extension.Network.Design;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using static FOG.Tests.NetworkEditingTests;

namespace FOG.Tests
{
    /// <summary>
    /// Digitising manholes and pipes on a HystemExtran 7 project with 010's tools (network design
    /// toolbar), through their mouse events in an edit session, behind the licence check; the
    /// host's editor snaps within the tools' tolerance of 20 pixels.
    /// </summary>
    [Collection("Host")]
    public class DigitisingToolsTests
    {
        /// <summary>The HystemExtran dialog asking type, diameter and levels of the new pipes.</summary>
        private const string PipeDialog = "FOGHystemExtranCreateNetworkPipeDialog";

        [Fact]
        public void EachClickPlacesAManholeExceptOneNextToAnExistingManhole()
        {
            // The using block disposes the environment when the test ends, after the asserts as
            // well.
            using (var environment = new He7Environment())
            {
                // The project is named after the test, and its map document is loaded so the tool
                // finds the project's layers in the map.
                IFogStructure structure = Open(environment, "Manholes");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                // M1 at (1000, 2000) is written and saved before the editor session below starts.
                Edit(structure, () => AddManhole(manholes, "M1", 1000, 2000));
                var tool = new NewManholesTool();
                var messages = new List<string>();
                // Taken from the same editor extension that Session uses, so the count of snap
                // agents can be read after the tool is deactivated.
                var snapping = (ESRI.ArcGIS.Editor.ISnapEnvironment)Application(environment).FindExtensionByName("ESRI Object Editor");

                // No form is picked for answering here, and the messages list must stay empty.
                Session(environment, structure, () => WhileAnswering(messages, form => false, form => { }, () =>
                {
                    // Activates the tool as the host does, before any mouse event reaches it.
                    Click(environment, tool);
                    // Free ground 100 m east of M1, where the second manhole is expected.
                    Press(environment, tool, 1100, 2000);
                    // a few metres off M1: within the tolerance, so no second manhole there
                    Press(environment, tool, 1003, 2002);
                    ((ITool)tool).Deactivate();
                }));

                // The joined messages become the failure text, so a failing run shows what was
                // reported.
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // the tool's snapping to the manholes is gone with the tool
                Assert.Equal(0, snapping.SnapAgentCount);
                // The test takes index 1 as the new manhole and index 0 as the seeded M1, in the
                // order the cursor returns them.
                List<IFeature> features = Features(manholes);
                Assert.Equal(2, features.Count);
                // The placed point must lie within one pixel's map width of the press, because the
                // round trip from map to pixel and back can shift it by less than a pixel.
                Assert.True(((IProximityOperator)features[1].Shape).ReturnDistance(He7Environment.Point(1100, 2000)) < PixelSize(environment));
                // The tool gives the new manhole an id of its own.
                Assert.False(string.IsNullOrEmpty(manholes.GetRowValue<string>(features[1], StructureConstants.Manholes.MANHOLE_ID)));
            }
        }

        [Fact]
        public void APipeRouteDrawnFromBesideOneManholeToBesideAnotherJoinsThem()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Route");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // M1 and M2 lie 40 m apart in x and 60 m apart in y.
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1040, 2060);
                });
                var tool = new NewPipeNetworkTool();
                var messages = new List<string>();

                // a click beside M1, a click on free ground 30 m on, and the double click beside M2 ending the route; the pipe dialog answered
                Session(environment, structure, () => WhileAnswering(messages, form => form.Name == PipeDialog, form => form.AcceptButton.PerformClick(), () =>
                {
                    Click(environment, tool);
                    // About 3.6 m from M1, which is within the snapping tolerance, so the route
                    // starts exactly on M1.
                    Press(environment, tool, 1003, 2002);
                    // A vertex on free ground, which becomes the new manhole between the two
                    // pipes.
                    Press(environment, tool, 1000, 2030);
                    // The single press at this point adds the vertex, and the down, double click
                    // and up that follow end the route, in the order the host sends a double
                    // click.
                    Press(environment, tool, 1042, 2057);
                    System.Drawing.Point end = Screen(environment, 1042, 2057);
                    tool.OnMouseDown(1, 0, end.X, end.Y);
                    tool.OnDblClick();
                    tool.OnMouseUp(1, 0, end.X, end.Y);
                    ((ITool)tool).Deactivate();
                }));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // one new manhole between the two
                Assert.Equal(3, manholes.RowCount);
                // The route splits at its middle manhole into two pipes: M1 to the new manhole,
                // and the new manhole to M2.
                List<IFeature> routes = Features(pipes);
                Assert.Equal(2, routes.Count);
                // Single throws unless exactly one pipe starts at M1 and exactly one ends at M2.
                IFeature first = routes.Single(pipe => pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID) == "M1");
                IFeature second = routes.Single(pipe => pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID) == "M2");
                // The two parts meet at the new manhole: the first one's end id equals the second
                // one's start id.
                Assert.Equal(pipes.GetRowValue<string>(first, StructureConstants.Pipes.TO_MANHOLE_ID), pipes.GetRowValue<string>(second, StructureConstants.Pipes.FROM_MANHOLE_ID));
                IPoint start = ((IPolyline)first.Shape).FromPoint, end = ((IPolyline)second.Shape).ToPoint;
                // The ends are snapped, so they lie on M1 and M2 and not at the pressed points
                // (1003, 2002) and (1042, 2057).
                Assert.Equal(new[] { 1000.0, 2000.0, 1040.0, 2060.0 }, new[] { start.X, start.Y, end.X, end.Y });
                // From (1000, 2030) to (1040, 2060) the length is sqrt(40² + 30²) = 50 m, checked
                // to whole metres.
                Assert.Equal(50.0, ((IPolyline)second.Shape).Length, 0);
            }
        }

        [Fact]
        public void AManholeIsPlacedAtTheGivenDistanceFromThePickedOneTowardsTheClick()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Distance");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () => AddManhole(manholes, "M1", 1000, 2000));
                var tool = new NewManholesAtDistanceTool();
                var messages = new List<string>();

                // M1 picked by a rectangle, the dialog answered with 40 m and a pipe, then a click 100 m east; the pipe dialog answered
                Session(environment, structure, () => WhileAnswering(messages, form => form.Name == "NewManholeAtDistanceDialog" || form.Name == PipeDialog, form =>
                {
                    // The pipe dialog is only accepted; every other picked form is the distance
                    // dialog, which is filled in below.
                    if (form.Name == PipeDialog)
                    {
                        form.AcceptButton.PerformClick();
                        return;
                    }
                    ((FogNumericControl)form.Controls.Find("txtDistance", true).Single()).Value = 40.0;
                    ((CheckBox)form.Controls.Find("chkDrawPipe", true).Single()).Checked = true;
                    ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
                }, () =>
                {
                    Click(environment, tool);
                    // The corners lie 5 m on either side of M1, so dragging from one to the other
                    // draws a rectangle that picks M1.
                    System.Drawing.Point corner = Screen(environment, 995, 1995), opposite = Screen(environment, 1005, 2005);
                    tool.OnMouseDown(1, 0, corner.X, corner.Y);
                    tool.OnMouseMove(1, 0, opposite.X, opposite.Y);
                    tool.OnMouseUp(1, 0, opposite.X, opposite.Y);
                    // 100 m east of M1: the direction is east, so the new manhole lands 40 m along
                    // it, at (1040, 2000).
                    Press(environment, tool, 1100, 2000);
                    ((ITool)tool).Deactivate();
                }));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                List<IFeature> features = Features(manholes);
                Assert.Equal(2, features.Count);
                var placed = (IPoint)features[1].Shape;
                // X is checked to one decimal and Y to whole metres.
                Assert.Equal(1040.0, placed.X, 1);
                Assert.Equal(2000.0, placed.Y, 0);
                IFeature pipe = Features(pipes).Single();
                // The pipe runs from the picked manhole to the new one.
                Assert.Equal("M1", pipes.GetRowValue(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID));
                Assert.Equal(manholes.GetRowValue(features[1], StructureConstants.Manholes.MANHOLE_ID), pipes.GetRowValue(pipe, StructureConstants.Pipes.TO_MANHOLE_ID));
                // The pipe is as long as the distance entered in the dialog.
                Assert.Equal(40.0, ((IPolyline)pipe.Shape).Length, 1);
            }
        }

        [Fact]
        public void OkOnAnEmptyDistanceIsRefusedWithAMessage()
        {
            using (var environment = new He7Environment())
            {
                // M1 is picked the same way as in the test above, but the dialog is answered with
                // the distance cleared.
                IFogStructure structure = Open(environment, "NoDistance");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                Edit(structure, () => AddManhole(manholes, "M1", 1000, 2000));
                var tool = new NewManholesAtDistanceTool();
                var messages = new List<string>();

                // M1 picked by a rectangle, OK pressed with the distance emptied, then Cancel
                Session(environment, structure, () => WhileAnswering(messages, form => form.Name == "NewManholeAtDistanceDialog", form =>
                {
                    ((FogNumericControl)form.Controls.Find("txtDistance", true).Single()).Value = null;
                    ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
                    ((Button)form.Controls.Find("btnCancel", true).Single()).PerformClick();
                }, () =>
                {
                    // Setting Value to null empties the distance field; OK must then be refused
                    // with a message, and Cancel closes the dialog.
                    Click(environment, tool);
                    System.Drawing.Point corner = Screen(environment, 995, 1995), opposite = Screen(environment, 1005, 2005);
                    tool.OnMouseDown(1, 0, corner.X, corner.Y);
                    tool.OnMouseMove(1, 0, opposite.X, opposite.Y);
                    tool.OnMouseUp(1, 0, opposite.X, opposite.Y);
                    ((ITool)tool).Deactivate();
                }));

                // Compared by containment, since the shown message may carry more text than the
                // resource string.
                Assert.Contains(messages, message => message.Contains(FOG.Common.Properties.Resources.DISTANCE_MUST_BE_SPECIFIED));
            }
        }

        [Fact]
        public void AClickBesideAPipeSplitsItByANewManholeOnIt()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Split");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1100, 2000);
                    // P1 runs 100 m along y = 2000 from M1 to M2 and carries a measured level of
                    // 9.0 at its M2 end.
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1100, 2000),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P1",
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), "M1",
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), "M2",
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_LEVEL), 9.0,
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_STATUS), (short)fogMeasurementTypes.Measured);
                });
                var tool = new SplitPipeByNewManholeTool();
                var messages = new List<string>();

                Session(environment, structure, () => WhileAnswering(messages, form => false, form => { }, () =>
                {
                    Click(environment, tool);
                    // 3 m beside the pipe at x = 1040.
                    Press(environment, tool, 1040, 2003);
                    ((ITool)tool).Deactivate();
                }));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                List<IFeature> features = Features(manholes);
                Assert.Equal(3, features.Count);
                // The third feature in cursor order is the manhole the tool added.
                var placed = (IPoint)features[2].Shape;
                // snapped onto the pipe
                Assert.Equal(2000.0, placed.Y, 6);
                string id = manholes.GetRowValue<string>(features[2], StructureConstants.Manholes.MANHOLE_ID);
                // Each pipe becomes "from to length", with the length rounded, and the list is
                // sorted so the comparison ignores the order of the parts.
                var parts = Features(pipes).Select(pipe => string.Join(" ", pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID),
                    pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID), Math.Round(((IPolyline)pipe.Shape).Length))).OrderBy(part => part);
                // For a manhole placed at x = 1040 this expects "M1 <id> 40" and "<id> M2 60": the
                // two parts add up to the original 100 m.
                Assert.Equal(new[] { "M1 " + id + " " + Math.Round(placed.X - 1000), id + " M2 " + Math.Round(1100 - placed.X) }.OrderBy(part => part), parts);
                // the part ending at M2 keeps the measured level of the pipe's end there
                IFeature second = Features(pipes).Single(pipe => pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID) == "M2");
                // Convert is used because GetRowValue returns an object here, whatever numeric
                // type the field stores.
                Assert.Equal(9.0, Convert.ToDouble(pipes.GetRowValue(second, StructureConstants.Pipes.TO_LEVEL)), 6);
                Assert.Equal(fogMeasurementTypes.Measured, (fogMeasurementTypes)Convert.ToInt16(pipes.GetRowValue(second, StructureConstants.Pipes.TO_STATUS)));
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        private static IFogStructure Open(He7Environment environment, string name)
        {
            // The project is created, then its map document is opened in the host application.
            ICalveNia project = environment.CreateAndOpenProject(name);
            Application(environment).OpenDocument(project.MxdFilePath);
            return project.Structure;
        }

        private static IApplication Application(He7Environment environment)
        {
            // Every helper reaches the host's editor, map and document through this application
            // object.
            return environment.Repository.ConfigurationManager.Application;
        }

        /// <summary>
        /// The tool's click as the host makes it.
        /// </summary>
        private static void Click(He7Environment environment, ICommand command)
        {
            // enabled for the project in its edit session
            environment.Click(command);
        }

        private static System.Drawing.Point Screen(He7Environment environment, double x, double y)
        {
            // Converts a map point to a screen pixel through the default map context of the host
            // application.
            return new FOG.Common.ApplicationContext(Application(environment)).DefaultMapContext.GetMouseCoordFromMapPoint(He7Environment.Point(x, y));
        }

        /// <summary>
        /// The mouse moved to the map point and its left button pressed and let go there.
        /// </summary>
        private static void Press(He7Environment environment, ITool tool, double x, double y)
        {
            Press(tool, Screen(environment, x, y));
        }

        /// <summary>
        /// The mouse moved to the pixel and its left button pressed and let go there.
        /// </summary>
        internal static void Press(ITool tool, System.Drawing.Point point)
        {
            // The move comes first, then button 1 is pressed and released with no shift state, all
            // at the same pixel.
            tool.OnMouseMove(0, 0, point.X, point.Y);
            tool.OnMouseDown(1, 0, point.X, point.Y);
            tool.OnMouseUp(1, 0, point.X, point.Y);
        }

        private static double PixelSize(He7Environment environment)
        {
            // The map width of one pixel is the difference in x between the map points of pixels 0
            // and 1 of the active view.
            var transformation = ((ESRI.ArcGIS.ArcMapUI.IMxDocument)Application(environment).Document).ActiveView.ScreenDisplay.DisplayTransformation;
            // The absolute value keeps the width positive whichever way the view's x axis runs.
            return Math.Abs(transformation.ToMapPoint(1, 0).X - transformation.ToMapPoint(0, 0).X);
        }

        /// <summary>
        /// The action in an edit session of the project started and saved in the host's editor, as a user does.
        /// </summary>
        internal static void Session(He7Environment environment, IFogStructure structure, Action action)
        {
            var editor = (ESRI.ArcGIS.Editor.IEditor)Application(environment).FindExtensionByName("ESRI Object Editor");
            // Edits go through the host editor on the structure's workspace, as a user's would, so
            // the tools see an active edit session.
            editor.StartEditing(structure.Workspace);
            action();
            // StopEditing(true) saves the session's edits.
            editor.StopEditing(true);
        }

        private static void Edit(IFogStructure structure, Action action)
        {
            var edit = (IWorkspaceEdit)structure.Workspace;
            // A workspace edit without undo and redo, saved when StopEditing(true) closes it.
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        private static void AddManhole(IFogElement manholes, string id, double x, double y)
        {
            // Only the manhole id is set; the feature's other fields are left as AddFeature leaves
            // them.
            He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(x, y), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), id);
        }

        private static List<IFeature> Features(IFogElement element)
        {
            // A null filter returns every feature, and the list is built inside the using block so
            // the cursor is read in full before it is disposed.
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, false))
            {
                return cursor.Features.ToList();
            }
        }
    }
}
