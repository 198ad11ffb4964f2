/*
 * Runs network-editing commands and tools against a fresh project in the shared host and checks
 * what they change in the feature classes. Each test adds manholes and pipes inside its own
 * workspace edit, runs one command or tool, then reads the features back. The assertions fetch
 * features by object IDs 1, 2, … in the order they were added. WhileAnswering answers the expected
 * modal dialogs from a Windows Forms timer and closes any other dialog, recording its text. A
 * non-empty message list therefore fails a test and shows those texts. Open, Click, Application
 * and WhileAnswering are internal so the profile tests reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// Editing the network of a HystemExtran 7 project (the commands of 010 Network/Design), behind
    /// the licence check: what a command's click reaches, with its dialogs answered as a user does.
    /// </summary>
    [Collection("Host")]
    public class NetworkEditingTests
    {
        /// <summary>
        /// Two pipes are added with no manhole IDs, P2 starting where P1 ends. Three manholes are
        /// expected: one at P1's start, one shared at the joint and one at P2's end. Their IDs must
        /// be written into the pipes' from and to fields.
        /// </summary>
        [Fact]
        public void MissingManholesAreCreatedAtTheFreeEndsOfThePipes()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Missing").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // two pipes meeting at one point, no manholes at all
                Edit(structure, () =>
                {
                    // P1 runs from (1000, 2000) to (1050, 2000) and P2 from (1050, 2000) to (1100,
                    // 2000); the from and to manhole fields stay null.
                    AddPipe(pipes, "P1", He7Environment.Line(1000, 2000, 1050, 2000));
                    AddPipe(pipes, "P2", He7Environment.Line(1050, 2000, 1100, 2000));
                });
                // Collects the text of every modal form that is not answered; it has to stay
                // empty.
                var messages = new List<string>();

                // the parameter dialog and the report answered with OK
                WhileAnswering(messages, form => form is FOG.Project.Network.MissingManholes.CreateMissingManholeParametersDialog || form is CreateMissingManholesReportDialog,
                    form => form.AcceptButton.PerformClick(), () => structure.Network.CreateMissingManholes());

                // The joined message texts become the failure message, so a surprise dialog shows
                // up in the test output.
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                Assert.Equal(3, manholes.RowCount);
                // Object IDs 1 and 2 are P1 and P2, in the order they were stored.
                IFeature first = pipes.ESRIFeatureClass.GetFeature(1);
                IFeature second = pipes.ESRIFeatureClass.GetFeature(2);
                // the joint of the two pipes is one manhole
                string joint = pipes.GetRowValue<string>(first, StructureConstants.Pipes.TO_MANHOLE_ID);
                Assert.False(string.IsNullOrEmpty(joint));
                Assert.Equal(joint, pipes.GetRowValue<string>(second, StructureConstants.Pipes.FROM_MANHOLE_ID));
                // Three distinct IDs show that each free end got its own manhole, separate from
                // the joint's.
                Assert.Equal(3, new[] { pipes.GetRowValue<string>(first, StructureConstants.Pipes.FROM_MANHOLE_ID), joint,
                    pipes.GetRowValue<string>(second, StructureConstants.Pipes.TO_MANHOLE_ID) }.Distinct().Count());
            }
        }

        /// <summary>
        /// P1 names M1 as its start and M2 as its end, but it is drawn the other way, and each end
        /// lies about a metre off its manhole. The ends-only option must turn the line to run from
        /// M1 to M2 and move only the end points, keeping the bend vertex.
        /// </summary>
        [Fact]
        public void PipesAreSnappedToTheManholesTheyName()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Snap").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1100, 2000);
                    // drawn from M2's side, its ends a metre off the manholes, with a bend
                    IPolyline line = GeometryUtils.CreatePolyline(new[] { He7Environment.Point(1099, 2001), He7Environment.Point(1050, 2010), He7Environment.Point(1001, 1999) });
                    line.SpatialReference = He7Environment.SpatialReference;
                    AddPipe(pipes, "P1", line, "M1", "M2");
                });
                var messages = new List<string>();

                // logical snapping, moving the ends of the last segments
                WhileAnswering(messages, form => form.Name == "SnappingPipeToManholeForm", form =>
                {
                    ((RadioButton)form.Controls.Find("rbSnappingEnds", true).Single()).Checked = true;
                    ((Button)form.Controls.Find("btnOk", true).Single()).PerformClick();
                }, () => structure.Network.SnapPipesToManholes());

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                var shape = (IPolyline)pipes.ESRIFeatureClass.GetFeature(1).Shape;
                // turned to run from M1 to M2, the bend kept
                Assert.Equal(new[] { 1000.0, 2000.0, 1100.0, 2000.0 }, new[] { shape.FromPoint.X, shape.FromPoint.Y, shape.ToPoint.X, shape.ToPoint.Y });
                // There are still three vertices: the ends moved and the bend stayed.
                Assert.Equal(3, ((IPointCollection)shape).PointCount);
            }
        }

        /// <summary>
        /// Only P1 gets levels and a length, so the command has one pipe to compute and one to
        /// leave without a slope.
        /// </summary>
        [Fact]
        public void TheSlopeIsRecalculatedFromTheLevelsOfThePipes()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "Slope");
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(project.Structure, () =>
                {
                    AddPipe(pipes, "P1", He7Environment.Line(1000, 2000, 1050, 2000));
                    AddPipe(pipes, "P2", He7Environment.Line(1050, 2000, 1100, 2000));
                });
                // The levels are written in a second edit, once both pipes exist. P2 keeps no
                // levels at all.
                Edit(project.Structure, () =>
                {
                    IFeature pipe = pipes.ESRIFeatureClass.GetFeature(1);
                    pipes.SetRowValue(pipe, StructureConstants.Pipes.FROM_LEVEL, 10.0);
                    pipes.SetRowValue(pipe, StructureConstants.Pipes.TO_LEVEL, 9.6);
                    pipes.SetRowValue(pipe, StructureConstants.Pipes.LENGTH, 50.0);
                    // Store writes the changed values to the row; without it the recalculation
                    // would not see them.
                    pipe.Store();
                });

                // in an edit session of the host's editor, as the command asks
                DigitisingToolsTests.Session(environment, project.Structure, () => Click(environment, new Fog.HystemExtran.Extension.Network.Design.RecalculateSlopeCommand()));

                // a HystemExtran slope is in percent: 0.4 m over 50 m; a pipe without levels has none
                Assert.Equal(0.8, (double)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(1), StructureConstants.Pipes.SLOPE), 6);
                // P2 had no levels, so its slope must stay null rather than become 0. P1's 0.8
                // comes from (10.0 − 9.6) m / 50 m × 100.
                Assert.Null(pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(2), StructureConstants.Pipes.SLOPE));
            }
        }

        /// <summary>
        /// Three manholes in a row are linked by P1 and P2, and only P1 is selected. The removing
        /// workflow must delete that pipe alone, leaving P2 and every manhole.
        /// </summary>
        [Fact]
        public void OnlyTheSelectedPipeIsDeleted()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = Open(environment, "Delete");
                IFogStructure structure = project.Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1050, 2000);
                    AddManhole(manholes, "M3", 1100, 2000);
                    AddPipe(pipes, "P1", He7Environment.Line(1000, 2000, 1050, 2000), "M1", "M2");
                    AddPipe(pipes, "P2", He7Environment.Line(1050, 2000, 1100, 2000), "M2", "M3");
                });
                // Selects object ID 1, which is P1, in the pipes layer.
                CartoUtils.SelectFeature(pipes.ESRIFeatureLayer, 1, false);
                // The workflow is given the extension and an application context over the host
                // application, as a command would give it.
                var workflow = new FogNetworkEntitiesRemovingWorkflow { Extension = environment.Repository.ConfigurationManager.Extension, Context = new FOG.Common.ApplicationContext(Application(environment)) };
                var messages = new List<string>();

                // the confirmation answered with Yes; P2 is not selected and stays, as do the manholes
                WhileAnswering(messages, form => form.Controls.OfType<Button>().Any(button => button.Text.Replace("&", "") == "Yes"),
                    form => form.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Yes").PerformClick(), workflow.DeleteSelected);

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                // Ids returns the ID values sorted, so the comparison does not depend on storage
                // order.
                Assert.Equal(new object[] { "P2" }, Ids(pipes));
                Assert.Equal(new object[] { "M1", "M2", "M3" }, Ids(manholes));
            }
        }

        /// <summary>
        /// M2 at (1050, 2000) is object ID 2 and is selected, then dragged 30 m north. P1's end,
        /// which names M2, has to follow it while P1's start stays at M1.
        /// </summary>
        [Fact]
        public void ASelectedManholeIsMovedAndThePipesEndsFollowIt()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Move").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1050, 2000);
                    AddPipe(pipes, "P1", He7Environment.Line(1000, 2000, 1050, 2000), "M1", "M2");
                });
                CartoUtils.SelectFeature(manholes.ESRIFeatureLayer, 2, false);

                // the move tool: its click, then the drag from the manhole 30 m to the north
                using (var strategy = new FogMoveFeatureStrategy { Structure = structure, Context = new FOG.Common.ApplicationContext(Application(environment)), OperationName = "Move" })
                {
                    // Initialize comes before StartMoving. The update at (1050, 2015) stands for a
                    // mouse move in the middle of the drag, and CompleteMoving at (1050, 2030)
                    // gives the final position.
                    strategy.Initialize();
                    strategy.StartMoving(He7Environment.Point(1050, 2000));
                    strategy.UpdateMovingNetworkAtPoint(He7Environment.Point(1050, 2015));
                    strategy.CompleteMoving(He7Environment.Point(1050, 2030));
                }

                var manhole = (IPoint)manholes.ESRIFeatureClass.GetFeature(2).Shape;
                // M2 now stands at (1050, 2030).
                Assert.Equal(new[] { 1050.0, 2030.0 }, new[] { manhole.X, manhole.Y });
                var pipe = (IPolyline)pipes.ESRIFeatureClass.GetFeature(1).Shape;
                // P1 still starts at M1 (1000, 2000), and its end has moved with M2 to (1050,
                // 2030).
                Assert.Equal(new[] { 1000.0, 2000.0, 1050.0, 2030.0 }, new[] { pipe.FromPoint.X, pipe.FromPoint.Y, pipe.ToPoint.X, pipe.ToPoint.Y });
            }
        }

        /// <summary>
        /// P1 runs from M1 (1000, 2000) to M2 (1100, 2000), and P2 runs from M4 (1050, 2100) to the
        /// dead end M3 (1050, 2050). M3 is dragged towards (1050, 1950). The line from M4 to that
        /// point crosses P1 at (1050, 2000), where M3 must land and split P1.
        /// </summary>
        [Fact]
        public void ADeadEndManholeIsPastedIntoThePipeItIsDraggedAcross()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Split").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, 2000);
                    AddManhole(manholes, "M2", 1100, 2000);
                    AddManhole(manholes, "M3", 1050, 2050);
                    AddManhole(manholes, "M4", 1050, 2100);
                    AddPipe(pipes, "P1", He7Environment.Line(1000, 2000, 1100, 2000), "M1", "M2");
                    AddPipe(pipes, "P2", He7Environment.Line(1050, 2100, 1050, 2050), "M4", "M3");
                });
                var tool = new Fog.HystemExtran.Extension.Network.Design.SplitAndPasteTool();
                // The context is used only to turn a map point into screen pixels for the
                // mouse-down.
                var context = new FOG.Common.ApplicationContext(Application(environment));

                // in an edit session of the host's editor: the dead end M3 picked, then the click beyond P1: the line
                // from P2's other end to the click crosses P1
                var messages = new List<string>();
                // No dialog is expected, so isAnswered always returns false. Any modal form that
                // appears is recorded as a message and closed.
                DigitisingToolsTests.Session(environment, structure, () => WhileAnswering(messages, form => false, form => { }, () =>
                {
                    Click(environment, tool);
                    // The 10 m box from (1045, 2045) to (1055, 2055) around M3 is the selection
                    // that picks the manhole to move.
                    tool.OnStopSelect(He7Environment.Rectangle(1045, 2045, 1055, 2055));
                    // OnMouseDown takes device coordinates, so the map point is converted first.
                    // Button 1 is passed with shift 0.
                    System.Drawing.Point click = context.DefaultMapContext.GetMouseCoordFromMapPoint(He7Environment.Point(1050, 1950));
                    tool.OnMouseDown(1, 0, click.X, click.Y);
                }));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));

                // M3 stands at the crossing, P2 reaches it, and P1 is split there into two pipes
                var manhole = (IPoint)manholes.ESRIFeatureClass.GetFeature(3).Shape;
                // M3 now stands at the crossing (1050, 2000).
                Assert.Equal(new[] { 1050.0, 2000.0 }, new[] { manhole.X, manhole.Y });
                // P2 now runs from M4 at y 2100 down to y 2000, so its stored LENGTH must be 100.
                Assert.Equal(100.0, (double)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(2), StructureConstants.Pipes.LENGTH), 3);
                var parts = new List<string[]>();
                // Collects one "from to length" triple per pipe, with the length taken from the
                // shape itself.
                using (var cursor = FOGCursor.MakeSearchCursor(pipes.ESRIFeatureClass, null, false))
                {
                    foreach (IFeature pipe in cursor.Features)
                    {
                        parts.Add(new[] { pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID), pipes.GetRowValue<string>(pipe, StructureConstants.Pipes.TO_MANHOLE_ID),
                            ((IPolyline)pipe.Shape).Length.ToString("0.###") });
                    }
                }
                // Splitting leaves M1→M3 and M3→M2 at 50 m each, plus P2 as M4→M3 at 100 m. The
                // "0.###" format prints 50.0 as "50", and the sorting makes the check independent
                // of object IDs.
                Assert.Equal(new[] { "M1 M3 50", "M3 M2 50", "M4 M3 100" }, parts.Select(part => string.Join(" ", part)).OrderBy(part => part));
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        internal static ICalveNia Open(He7Environment environment, string name)
        {
            ICalveNia project = environment.CreateAndOpenProject(name);
            Application(environment).OpenDocument(project.MxdFilePath);
            return project;
        }

        /// <summary>
        /// Clicks the command through the environment; other test classes share this wrapper.
        /// </summary>
        internal static void Click(He7Environment environment, ICommand command)
        {
            environment.Click(command);
        }

        /// <summary>
        /// The host application that documents are opened in and that application contexts are
        /// built on.
        /// </summary>
        internal static IApplication Application(He7Environment environment)
        {
            return environment.Repository.ConfigurationManager.Application;
        }

        /// <summary>
        /// Runs the action in one workspace edit session without undo/redo (StartEditing(false)).
        /// StopEditing(true) saves the edits before the command under test reads them.
        /// </summary>
        private static void Edit(IFogStructure structure, Action action)
        {
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        /// <summary>
        /// AddFeature takes alternating field names and values. FindESRIName turns the logical
        /// manhole ID name into the column's ESRI name.
        /// </summary>
        private static void AddManhole(IFogElement manholes, string id, double x, double y)
        {
            He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(x, y), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), id);
        }

        /// <summary>
        /// from and to default to null, which stores a pipe that is not linked to any manhole.
        /// </summary>
        private static void AddPipe(IFogElement pipes, string id, IPolyline line, string from = null, string to = null)
        {
            He7Environment.AddFeature(pipes.ESRIFeatureClass, line, pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), id,
                pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), from, pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), to);
        }

        /// <summary>
        /// Reads every row's ID field value, then sorts the values so the assertions do not depend
        /// on cursor order.
        /// </summary>
        private static IEnumerable<object> Ids(IFogElement element)
        {
            var ids = new List<object>();
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, false))
            {
                foreach (IRow row in cursor.Rows)
                {
                    ids.Add(element.GetRowValue(row, element.Fields.IDFieldName));
                }
            }
            return ids.OrderBy(id => id);
        }

        /// <summary>
        /// Runs the action; the modal windows the question picks are answered, every other one (a
        /// message box) is read into the list and closed.
        /// </summary>
        internal static void WhileAnswering(List<string> messages, Func<Form, bool> isAnswered, Action<Form> answer, Action action)
        {
            // A Windows Forms timer ticks from the UI thread's message loop. It therefore keeps
            // firing while a modal dialog's own loop runs inside the action, checking every 50 ms.
            var timer = new Timer { Interval = 50 };
            // A form stays open across several ticks until its answer closes it. Keeping the
            // answered forms here makes sure each gets its answer queued only once.
            var answered = new HashSet<Form>();
            timer.Tick += (sender, e) =>
            {
                // The snapshot taken with ToArray is needed because closing a form changes
                // OpenForms during the loop.
                foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(form => form.Modal && form.Visible).ToArray())
                {
                    if (isAnswered(form))
                    {
                        // answered after the tick, so that the ticks go on closing the messages the answer raises
                        if (answered.Add(form))
                        {
                            form.BeginInvoke(answer, form);
                        }
                    }
                    else
                    {
                        // Any other modal form is taken as a message: its text is kept for the
                        // assertion, and closing it lets the blocked action carry on.
                        messages.Add(ExtensionTests.MessageText(form));
                        form.Close();
                    }
                }
            };
            // The timer starts before the action, so dialogs the action raises right away are
            // already watched.
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped in finally even when the action throws, so it cannot touch
                // forms shown by later tests.
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
