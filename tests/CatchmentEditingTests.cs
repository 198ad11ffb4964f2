/*
 * Each test builds a new HystemExtran 7 project, opens its map document in the host application at
 * a fixed extent, and stores its starting catchments and connection points in an edit session.
 * Tools and commands are then driven the way a user drives them: a click on the command, mouse
 * events at pixels computed from map coordinates, and dialogs answered through
 * NetworkEditingTests.WhileAnswering, all inside DigitisingToolsTests.Session. Afterwards Areas
 * and Connections read the stored catchments and connection rows into plain values for the
 * assertions. Open has to run first in every test: it resets the shared application context and
 * sets the extent through which Pixel turns map coordinates into screen positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using Fog.HystemExtran.Extension.Catchment;
using Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The catchment construction toolbar's tools and commands and the assignment commands on a
    /// HystemExtran 7 project, driven through their clicks and the map pane's mouse events just
    /// behind the licence check (see HystemExtranTests), in an edit session of the host's editor.
    /// </summary>
    [Collection("Host")]
    public class CatchmentEditingTests
    {
        [Fact]
        public void TheDisjointToolCreatesTheFreePartOfThePolygonDrawnOnTheMap()
        {
            using (var environment = new He7Environment())
            {
                // Open resets the static application context, so each test starts without an
                // editor kept from an earlier host.
                IFogStructure structure = Open(environment, "Disjoint");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // Store opens no edit session of its own, so it is wrapped in Edit; C1 is a 100 m
                // square from 1000, 2000.
                Edit(structure, () => Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100)));

                // the polygon drawn over the north-east quarter of C1
                DigitisingToolsTests.Session(environment, structure, () => Draw(environment, new CreateDisjointCatchmentTool(), 1050, 2050, 1150, 2050, 1150, 2150, 1050, 2150));

                // The drawn square from 1050, 2050 overlaps C1's north-east quarter of 50 × 50 =
                // 2500, so the new area is 10000 − 2500 = 7500 while C1 keeps its 10000.
                Dictionary<string, double> areas = Areas(catchments);
                Assert.Equal(10000.0, areas["C1"], 3);
                // The new area's ID is generated, so it is found as the one entry that is not C1.
                // C1's closed ring had 5 points, and the corners at 1100, 2050 and 1050, 2100 add
                // two, making 7.
                Assert.Equal(7500.0, areas.Single(a => a.Key != "C1").Value, 3);
                // C1 gets vertices where the new area's corners touch its sides
                Assert.Equal(7, ((IPointCollection)catchments.ESRIFeatureClass.GetFeature(1).Shape).PointCount);
            }
        }

        [Fact]
        public void TheCutOutToolRemovesThePolygonDrawnOnTheMapFromTheCatchment()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Cut");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // C1 is 200 m by 100 m, 20000 square metres.
                Edit(structure, () => Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1200, 2100)));

                // a hole 20 m by 20 m inside C1
                DigitisingToolsTests.Session(environment, structure, () => Draw(environment, new CutAreaOutFromCatchmentTool(), 1090, 2040, 1110, 2040, 1110, 2060, 1090, 2060));

                // The hole from 1090 to 1110 east and 2040 to 2060 north takes 20 × 20 = 400,
                // leaving 19600 in a single feature.
                Assert.Equal(new[] { 19600.0 }, Areas(catchments).Values.Select(a => Math.Round(a, 3)));
            }
        }

        [Fact]
        public void ThePolygonSplitToolDividesTheCatchmentAlongThePolygonDrawnOnTheMap()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "SplitByPolygon");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // C1 spans 1000 to 1200 east; the drawn polygon covers 1050 to 1150 east and
                // overshoots C1 to the north and south.
                Edit(structure, () => Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1200, 2100)));

                // a polygon across the middle of C1
                DigitisingToolsTests.Session(environment, structure, () => Draw(environment, new SplitCatchmentsByPolygonTool(), 1050, 1990, 1150, 1990, 1150, 2110, 1050, 2110));

                // The result is three areas: 1000 to 1050 (5000), 1050 to 1150 (10000) and 1150 to
                // 1200 (5000).
                Assert.Equal(new[] { 5000.0, 5000.0, 10000.0 }, Areas(catchments).Values.OrderBy(a => a).Select(a => Math.Round(a, 3)));
            }
        }

        [Fact]
        public void TheJoinAndDeleteCommandsActOnTheSelectedCatchments()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "JoinDelete");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                Edit(structure, () =>
                {
                    Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    Store(catchments, "C2", He7Environment.Rectangle(1100, 2000, 1200, 2100));
                });
                // A null ID selects every catchment, so both C1 and C2 go into the join.
                Select(catchments, null);

                // the join command, its dialog answered with C2 as the area to keep
                DigitisingToolsTests.Session(environment, structure, () => Join(environment, "C2"));

                // Two adjacent 100 m squares make 20000, kept under C2 alone.
                Dictionary<string, double> areas = Areas(catchments);
                Assert.Equal(new[] { "C2" }, areas.Keys);
                Assert.Equal(20000.0, areas["C2"], 3);

                // the delete command on the joined area, selected again
                Select(catchments, "C2");
                // The delete command acts on the selection made just before; an empty class
                // afterwards shows it removed the joined area.
                DigitisingToolsTests.Session(environment, structure, () => Click(environment, new DeleteSelectedCatchmentsCommand()));

                Assert.Empty(Areas(catchments));
            }
        }

        [Fact]
        public void TheJoinedPartsOfASplitCatchmentKeepOneConnection()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "JoinParts");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // P1 runs along y = 2110 from 1000 to 1200 east, 10 m north of the catchment drawn
                // next.
                Edit(structure, () => StoreConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 2110, 1200, 2110)));

                // a catchment drawn next to P1, connected to it, then split by a line 50 m from its west side
                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    // Drawing with the create tool connects the new catchment to P1; after the
                    // split the two parts hold two connections between them.
                    Draw(environment, new CreateCatchmentTool(), 1000, 2000, 1200, 2000, 1200, 2100, 1000, 2100);
                    Draw(environment, new SplitCatchmentsByPolylineTool(), 1050, 1990, 1050, 2110);
                });
                Dictionary<string, double> parts = Areas(catchments);
                Assert.Equal(2, Connections(structure).Count());
                // The split line at x = 1050 leaves parts of 5000 and 15000 square metres; the
                // larger part is found by its rounded area because its ID is generated.
                string kept = parts.Single(part => Math.Round(part.Value, 3) == 15000.0).Key;

                // the join command, its dialog answered with the larger part as the area to keep
                Select(catchments, null);
                DigitisingToolsTests.Session(environment, structure, () => Join(environment, kept));

                // One area of 20000 remains, and two connections have become one, from the kept ID
                // to P1.
                Assert.Equal(20000.0, Assert.Single(Areas(catchments)).Value, 3);
                Assert.Equal(new[] { kept + " -> P1" }, Connections(structure));
            }
        }

        [Fact]
        public void TheAutomaticAssignmentCommandConnectsTheCatchmentToThePipeInIt()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Automatic");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                Edit(structure, () =>
                {
                    Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    // P1 lies inside C1, and nothing is connected before the command runs.
                    StoreConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1020, 2050, 1080, 2050));
                });
                Assert.Empty(Connections(structure));

                var messages = new List<string>();
                // The predicate matches no form, so no dialog is answered; whatever WhileAnswering
                // gathers in the messages list is printed if the assertion below fails.
                DigitisingToolsTests.Session(environment, structure, () => NetworkEditingTests.WhileAnswering(messages, form => false, form => { }, () => Click(environment, new AutomaticCatchmentAssignmentCommand())));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                Assert.Equal(new[] { "C1 -> P1" }, Connections(structure));
            }
        }

        [Fact]
        public void TheManualAssignmentToolStoresTheCatchmentPickedForTheConnectionPointAsAConnection()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Manual");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                Edit(structure, () =>
                {
                    Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    // P1 lies 50 m south of C1, with its midpoint at 1050, 1950.
                    StoreConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 1950, 1100, 1950));
                });
                var tool = new ManualCatchmentAssignmentCommand();

                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    // the click opens the assignment window, offering the combined connection points first
                    Click(environment, tool);
                    // The assignment window is found among the open forms by its type name; Single
                    // fails if it is not open or is open more than once.
                    Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "FogManualAssignmentDialog");
                    Assert.True(dialog.Visible);

                    // a rectangle around the connection point picks it, one inside the catchment picks the catchment
                    Drag(environment, tool, 1040, 1940, 1060, 1960);
                    // The previous rectangle, 20 m around P1's midpoint, picked the point; this
                    // one, around C1's centre at 1050, 2050, picks the catchment.
                    Drag(environment, tool, 1040, 2040, 1060, 2060);
                    // Controls walks the whole control tree, so the tree view is found however
                    // deeply the window nests it.
                    TreeView tree = Controls(dialog).OfType<TreeView>().Single();
                    Assert.Single(tree.Nodes.Cast<TreeNode>());

                    // the window's assign button
                    Controls(dialog).OfType<Button>().Single(button => button.Name == "btnAssign").PerformClick();
                });

                Assert.Equal(new[] { "C1 -> P1" }, Connections(structure));
            }
        }

        [Fact]
        public void CheckingOneCatchmentInTheManualAssignmentWindowLeavesItsSiblingUnchecked()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Siblings");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                Edit(structure, () =>
                {
                    Store(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                    // C2 lies 100 m east of C1, with its centre at 1250, 2050.
                    Store(catchments, "C2", He7Environment.Rectangle(1200, 2000, 1300, 2100));
                    StoreConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 1950, 1100, 1950));
                });
                var tool = new ManualCatchmentAssignmentCommand();

                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    // P1 picked, then both catchments
                    Click(environment, tool);
                    Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "FogManualAssignmentDialog");
                    Drag(environment, tool, 1040, 1940, 1060, 1960);
                    Drag(environment, tool, 1040, 2040, 1060, 2060);
                    Drag(environment, tool, 1240, 2040, 1260, 2060);
                    // The tree holds one node for the picked P1, with a child node for each picked
                    // catchment.
                    TreeNode source = Controls(dialog).OfType<TreeView>().Single().Nodes.Cast<TreeNode>().Single();
                    TreeNode[] targets = source.Nodes.Cast<TreeNode>().ToArray();
                    Assert.Equal(2, targets.Length);

                    // both unchecked, then the first checked again: only it is to be assigned
                    targets[0].Checked = false;
                    targets[1].Checked = false;
                    // Unchecking both children and then checking the first checks the parent node
                    // again but leaves the second child unchecked.
                    targets[0].Checked = true;
                    Assert.True(source.Checked);
                    Assert.False(targets[1].Checked);

                    Controls(dialog).OfType<Button>().Single(button => button.Name == "btnAssign").PerformClick();
                });

                // Only the checked C1 was connected; C2 got no connection.
                Assert.Equal(new[] { "C1 -> P1" }, Connections(structure));
            }
        }

        [Fact]
        public void TheManualAssignmentMovesTheConnectedCatchmentToThePickedConnectionPoint()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Reassign");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                Edit(structure, () =>
                {
                    StoreConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 2110, 1100, 2110));
                    // P1 lies 10 m north of the catchment drawn next, and P2 lies 50 m south of
                    // it.
                    StoreConnectionPoint(structure, "P2", HeSewerType.Combined, He7Environment.Line(1000, 1950, 1100, 1950));
                });
                var tool = new ManualCatchmentAssignmentCommand();

                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    // a catchment drawn between the two, connected to the nearer P1
                    Draw(environment, new CreateCatchmentTool(), 1000, 2000, 1100, 2000, 1100, 2100, 1000, 2100);
                    // The creation connected the catchment to the nearer P1.
                    Assert.Equal(new[] { Areas(catchments).Keys.Single() + " -> P1" }, Connections(structure));

                    // P2 picked in the assignment window, then the catchment, then the assign button
                    Click(environment, tool);
                    Form dialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "FogManualAssignmentDialog");
                    // The rectangle around P2's midpoint at 1050, 1950 picks it, and the one
                    // inside the catchment then picks the catchment.
                    Drag(environment, tool, 1040, 1940, 1060, 1960);
                    Drag(environment, tool, 1040, 2040, 1060, 2060);
                    Controls(dialog).OfType<Button>().Single(button => button.Name == "btnAssign").PerformClick();
                });

                // The single connection now points at P2, and the one to P1 is gone.
                Assert.Equal(new[] { Areas(catchments).Keys.Single() + " -> P2" }, Connections(structure));
            }
        }

        [Fact]
        public void TheDeleteCommandDeletesOnlyTheSelectedConnectionPoint()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "DeletePoint");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // two pipes, each with its connection point, each with a catchment north of it
                Edit(structure, () =>
                {
                    foreach (string id in new[] { "P1", "P2" })
                    {
                        // Each pipe runs along y = 1990, 10 m south of the catchment drawn over
                        // it; its connection point takes the same line and ID.
                        IPolyline line = id == "P1" ? He7Environment.Line(1000, 1990, 1100, 1990) : He7Environment.Line(1200, 1990, 1300, 1990);
                        // The pipes get only an ID here and no sewer type.
                        He7Environment.AddFeature(pipes.ESRIFeatureClass, line, pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), id);
                        StoreConnectionPoint(structure, id, HeSewerType.Combined, line);
                    }
                });
                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    Draw(environment, new CreateCatchmentTool(), 1000, 2000, 1100, 2000, 1100, 2100, 1000, 2100);
                    Draw(environment, new CreateCatchmentTool(), 1200, 2000, 1300, 2000, 1300, 2100, 1200, 2100);
                });
                // Each drawn catchment was connected to the point south of it.
                Assert.Equal(2, Connections(structure).Count());

                // P1 selected, the command's click
                Select(points, "P1");
                DigitisingToolsTests.Session(environment, structure, () => Click(environment, new DeleteSelectedConnectionPointsCommand()));

                // P2, stored second, has object ID 2; P1's row is gone.
                Assert.Equal(1, points.RowCount);
                Assert.Equal("P2", points.GetRowValue<string>(points.ESRIFeatureClass.GetFeature(2), StructureConstants.ConnectionPoints.CONNECTION_POINT_ID));
                // Only the point side of each connection is compared, since the catchment IDs are
                // generated.
                Assert.Equal(new[] { "P2" }, Connections(structure).Select(connection => connection.Split(' ').Last()));
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map,
        /// shown at one metre per pixel.
        /// </summary>
        private static IFogStructure Open(He7Environment environment, string name)
        {
            // the application context of this program start (the singleton keeps the editor of the host it first met)
            typeof(FOG.Common.ApplicationContext).GetNestedType("SingletonAppContext", BindingFlags.NonPublic)
                .GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The project is created, and then its map document is opened in the host application,
            // which brings the document's layers into the map.
            ICalveNia project = environment.CreateAndOpenProject(name);
            Application(environment).OpenDocument(project.MxdFilePath);
            IEnvelope extent = new EnvelopeClass();
            // The extent from 900 to 1700 east and 1900 to 2500 north holds every shape the tests
            // draw or pick, so each map point lands on a pixel inside the view.
            extent.PutCoords(900, 1900, 1700, 2500);
            ((IMxDocument)Application(environment).Document).ActiveView.Extent = extent;
            return project.Structure;
        }

        private static IApplication Application(He7Environment environment)
        {
            // The host application is reached through the repository's configuration manager.
            return environment.Repository.ConfigurationManager.Application;
        }

        /// <summary>
        /// The command's click as the host makes it.
        /// </summary>
        private static void Click(He7Environment environment, ESRI.ArcGIS.SystemUI.ICommand command)
        {
            // enabled for the project in its edit session
            environment.Click(command);
        }

        /// <summary>
        /// The join command's click, its dialog answered with the area of the given ID as the one to keep.
        /// </summary>
        private static void Join(He7Environment environment, string kept)
        {
            var messages = new List<string>();
            // WhileAnswering runs the join command's click and answers the MergeFeaturesDialog:
            // the first list item whose text starts with the kept ID is selected, and then the OK
            // button is clicked.
            NetworkEditingTests.WhileAnswering(messages, form => form is FOG.Project.Catchment.Construction.Merge.MergeFeaturesDialog, form =>
            {
                var list = form.Controls.OfType<ListBox>().Single();
                // Matching is by prefix, so C1 would also match an item for C10; FindIndex gives
                // −1 when no item starts with the ID.
                list.SelectedIndex = list.Items.Cast<object>().Select(item => item.ToString()).ToList().FindIndex(text => text.StartsWith(kept));
                form.Controls.OfType<Button>().Single(button => button.DialogResult == DialogResult.OK).PerformClick();
            }, () => Click(environment, new JoinSelectedCatchmentsCommand()));
            // Any messages gathered while answering fail the test and are shown in its output.
            Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
        }

        /// <summary>
        /// The tool clicked, then the polygon drawn in the map pane: a click at each vertex, a double click to finish.
        /// </summary>
        private static void Draw(He7Environment environment, ESRI.ArcGIS.SystemUI.ITool tool, params double[] coordinates)
        {
            // The tool is first clicked as a command, the way the host clicks it when the user
            // picks it.
            Click(environment, (ESRI.ArcGIS.SystemUI.ICommand)tool);
            // Coordinates come in x, y pairs: four numbers give a line of two vertices, eight a
            // polygon of four.
            for (int i = 0; i < coordinates.Length; i += 2)
            {
                System.Drawing.Point pixel = Pixel(environment, coordinates[i], coordinates[i + 1]);
                // Each vertex gets a move with no button pressed, then a left-button down and up
                // at the same pixel.
                tool.OnMouseMove(0, 0, pixel.X, pixel.Y);
                tool.OnMouseDown(1, 0, pixel.X, pixel.Y);
                tool.OnMouseUp(1, 0, pixel.X, pixel.Y);
            }
            // The double click after the last vertex finishes the sketch.
            tool.OnDblClick();
        }

        /// <summary>
        /// A rectangle dragged in the map pane with the left button.
        /// </summary>
        private static void Drag(He7Environment environment, ESRI.ArcGIS.SystemUI.ITool tool, double x1, double y1, double x2, double y2)
        {
            // The button goes down at the first corner, moves with the left button held to the
            // second corner, and comes up there, making a drag rectangle between the two map
            // points.
            System.Drawing.Point from = Pixel(environment, x1, y1), to = Pixel(environment, x2, y2);
            tool.OnMouseDown(1, 0, from.X, from.Y);
            tool.OnMouseMove(1, 0, to.X, to.Y);
            tool.OnMouseUp(1, 0, to.X, to.Y);
        }

        private static System.Drawing.Point Pixel(He7Environment environment, double x, double y)
        {
            // Each call builds a new ApplicationContext over the host application, and its default
            // map context turns the map point into mouse coordinates of the current view.
            return new FOG.Common.ApplicationContext(Application(environment)).DefaultMapContext.GetMouseCoordFromMapPoint(He7Environment.Point(x, y));
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // A depth-first walk: each control is yielded before its children, down to any depth.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                {
                    yield return child;
                }
            }
        }

        private static void SelectAreaType(IFogStructure structure, HeSewerType type)
        {
            // The first group holding a catchment type of the given sewer type is chosen; First
            // throws InvalidOperationException if no group holds one.
            IFogConnectableAreaTypesCollection types = structure.RunoffAreaTypes;
            // the catchment type combobox: each type is a group of its own
            int index = types.Select((group, i) => new { group, i }).First(g => g.group.Any(t => t.IsCatchment && t.CatchmentType == (int)type)).i;
            // The group index is set before the item, since SelectedGroupContent depends on the
            // group just chosen.
            types.SelectedGroupIndex = index;
            types.SelectedItem = types.SelectedGroupContent.First();
        }

        private static void Select(IFogElement element, string id)
        {
            // With an ID, the filter matches the element's ID field; with null, no filter is
            // passed and SelectFeatures selects every feature of the layer.
            IQueryFilter filter = id == null ? null : GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.FieldEquals(element, element.Fields.IDFieldName, id));
            ((IFeatureSelection)element.ESRIFeatureLayer).SelectFeatures(filter, esriSelectionResultEnum.esriSelectionResultNew, false);
        }

        private static void Store(IFogElement catchments, string id, IPolygon shape)
        {
            // No edit session is opened here, so callers wrap Store in Edit; the type field always
            // gets Combined.
            He7Environment.AddFeature(catchments.ESRIFeatureClass, shape,
                catchments.Fields.FindESRIName(StructureConstants.Catchments.CATCHMENT_ID), id,
                catchments.Fields.FindESRIName(FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME), (short)HeSewerType.Combined);
        }

        private static void StoreConnectionPoint(IFogStructure structure, string id, HeSewerType type, IPolyline line)
        {
            IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            // Like Store, this writes without opening an edit session of its own.
            He7Environment.AddFeature(points.ESRIFeatureClass, line,
                points.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID), id,
                points.Fields.FindESRIName(HeStructureConstants.ConnectionPoints.TYPE), (short)type);
        }

        private static IEnumerable<string> Connections(IFogStructure structure)
        {
            IFogElement connections = structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // The rows are read into a list inside the using block, so they are all read before
            // the cursor is disposed.
            using (var cursor = FOGCursor.MakeSearchCursor(connections.ESRITable, null, false))
            {
                // Each row becomes "catchment ID -> connection point ID", sorted so the comparison
                // does not depend on row order.
                return cursor.Rows.Select(row => connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CATCHMENT_ID) + " -> " +
                                            connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID))
                             .OrderBy(c => c).ToList();
            }
        }

        private static Dictionary<string, double> Areas(IFogElement catchments)
        {
            using (var cursor = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureClass, null, false))
            {
                // Every feature is read while the cursor is open and keyed by catchment ID; a
                // duplicate ID makes ToDictionary throw ArgumentException.
                return cursor.Features.ToDictionary(feature => catchments.GetRowValue<string>(feature, StructureConstants.Catchments.CATCHMENT_ID),
                                                    feature => ((IArea)feature.Shape).Area);
            }
        }

        /// <summary>
        /// The action in an edit session of the project started and saved in the host's editor, as a user does.
        /// </summary>
        private static void Edit(IFogStructure structure, Action action)
        {
            var edit = (IWorkspaceEdit)structure.Workspace;
            // StartEditing(false) opens the session without undo and redo; StopEditing(true) saves
            // what the action wrote.
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }
    }
}
