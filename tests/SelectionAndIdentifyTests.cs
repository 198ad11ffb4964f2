/*
 * Drives selection, identify and group-editing tools and commands against a freshly opened
 * project, calling their OnCreate, OnClick, OnStopSelect and mouse handlers in place of the host.
 * OpenedProject opens the project's map document so its layers are in the map, and AddNetwork
 * builds a small network of manholes and pipes at known positions. SelectedOids reads the outcome
 * back from a layer's selection. Any messages raised during a call are closed and collected, and
 * each test asserts that none appeared. Descendants, Texts and ToolButton search a window's
 * controls recursively, so tests can press buttons and read values by name or type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// Identify, group editing and selection on a HystemExtran 7 project: the tools and commands
    /// of 010 (on 007's bases) as their click reaches them once the licence check lets it through.
    /// </summary>
    [Collection("Host")]
    public class SelectionAndIdentifyTests
    {
        [Fact]
        public void TheObjectInfoOfAClickedManholeShowsItsValues()
        {
            using (var environment = new He7Environment())
            {
                // OpenedProject opens the map document, so the manholes layer is in the map where
                // the tool looks.
                IFogStructure structure = OpenedProject(environment, "Identify");
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                // Manhole M1 is added with top level 12.5, at the same point the tool is then
                // clicked.
                He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000),
                    manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M1",
                    manholes.Fields.FindESRIName(StructureConstants.Manholes.TOP_LEVEL), 12.5);
                edit.StopEditing(true);

                // Created calls OnCreate with the environment's application before the tool is
                // used.
                var tool = Created(new Fog.HystemExtran.Extension.Network.Identify.ObjectInfoTool(), environment);
                var messages = new List<string>();
                // Messages shown during the click are closed and their texts collected. If any
                // appear, the assertion below prints them.
                ExtensionTests.WhileClosingMessages(messages, () => tool.OnStopSelect(He7Environment.Point(1000, 2000)));

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                Form info = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "FogObjectInfoTabDialog");
                List<string> texts = Texts(info).ToList();
                // the manhole's ID and top level
                Assert.Contains("M1", texts);
                // 12.5 is compared as the current culture formats it, so the check holds whatever
                // the decimal separator is.
                Assert.Contains(12.5.ToString(), texts);
                CloseForms();
            }
        }

        [Fact]
        public void AValueSetForTheSelectedPipesInTheGroupEditingIsStoredInEach()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "Group");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // The three pipes form a chain, M1-M2-M3-M4, and are added in order. The
                // assertions rely on their object IDs being 1, 2 and 3.
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4" }, "P1 M1 M2", "P2 M2 M3", "P3 M3 M4");
                // the first two pipes selected in the map
                new FOG.Common.ApplicationContext(structure.Application).DefaultMapContext.SelectFeatures(pipes.ESRIFeatureLayer, new HashSet<int> { 1, 2 }, false);

                var messages = new List<string>();
                // The command's click opens the group editing form, which the test then finds
                // among the open forms.
                var command = Created(new Fog.HystemExtran.Extension.Network.Identify.GroupEditingCommand(), environment);
                ExtensionTests.WhileClosingMessages(messages, () => command.OnClick());
                // the window lists the selected pipes on the pipes' page; the material is set in each row, then OK
                var form = Application.OpenForms.OfType<FOG.Project.Objects.FogGroupEditingForm>().Single();
                var tabs = form.Controls.OfType<TabControl>().Single();
                // The tab change also runs inside the message catcher. The pipes' page is the one
                // whose Tag names the pipes element.
                ExtensionTests.WhileClosingMessages(messages, () => tabs.SelectedTab = tabs.TabPages.Cast<TabPage>()
                    .Single(page => ((IFogElementGroupEditing)page.Tag).Name == pipes.InternalName));
                var grid = tabs.SelectedTab.Controls.OfType<DataGridView>().Single();
                // The grid holds two rows, one per selected pipe.
                Assert.Equal(2, grid.Rows.Count);
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Cells are indexed by the material column's name.
                    row.Cells[FOG.Project.DorneTia.HeStructureConstants.Pipes.MATERIAL].Value = "PVC";
                }
                ExtensionTests.WhileClosingMessages(messages, () => Descendants(form).OfType<Button>().Single(button => button.Text == "OK").PerformClick());

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                // Pipes 1 and 2 now store "PVC", while pipe 3 was not selected and keeps null.
                Assert.Equal(new object[] { "PVC", "PVC", null }, Enumerable.Range(1, 3).Select(oid =>
                    pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(oid), FOG.Project.DorneTia.HeStructureConstants.Pipes.MATERIAL)));
                CloseForms();
            }
        }

        [Fact]
        public void TheRouteFromAManholeToAnotherSelectsThePipesAlongIt()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "Route");
                // M1 - M2 - M3 along a line, a branch from M2 to M4 to the north
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4" }, "P1 M1 M2", "P2 M2 M3", "P3 M2 M4");

                var messages = new List<string>();
                var tool = Created(new Fog.HystemExtran.Extension.Selection.RouteSelectionTool(), environment);
                ExtensionTests.WhileClosingMessages(messages, () =>
                {
                    // OnClick activates the route tool before the two selections are made.
                    tool.OnClick();
                    // a click on the first manhole, then one on the last
                    tool.OnStopSelect(He7Environment.Rectangle(999, 1999, 1001, 2001));
                    // The two small boxes surround M1 at (1000, 2000) and M3 at (1100, 2000).
                    tool.OnStopSelect(He7Environment.Rectangle(1099, 1999, 1101, 2001));
                });

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                // The route from M1 to M3 selects pipes P1 and P2 and manholes 1 to 3. The branch
                // P3 and manhole M4 stay out.
                Assert.Equal(new[] { 1, 2 }, SelectedOids(structure[StructureConstants.Pipes.ELEMENT_NAME]));
                Assert.Equal(new[] { 1, 2, 3 }, SelectedOids(structure[StructureConstants.Manholes.ELEMENT_NAME]));
                // The routing selection records the same pipe object IDs as the map.
                Assert.Equal(new[] { 1, 2 }, structure.ObjectGroupFactory.RoutingSelection.SelectedPipeOids);
            }
        }

        [Fact]
        public void TheRouteToolTakesEachBoxDraggedAroundAManhole()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "RouteDrag");
                // M1 - M2 - M3 along a line, a branch from M2 to M5 to the north
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4", "M5" }, "P1 M1 M2", "P2 M2 M3", "P3 M2 M5");
                // This map context converts map points to screen pixels for the mouse events.
                var map = new FOG.Common.ApplicationContext(environment.Repository.ConfigurationManager.Application).DefaultMapContext;

                var messages = new List<string>();
                var tool = Created(new Fog.HystemExtran.Extension.Selection.RouteSelectionTool(), environment);
                ExtensionTests.WhileClosingMessages(messages, () =>
                {
                    tool.OnClick();
                    // a box dragged around M1, one around M5, then one around M3 (pressed beyond M5)
                    foreach (double[] box in new[] { new[] { 990.0, 1990, 1010, 2010 }, new[] { 1040.0, 2040, 1060, 2060 }, new[] { 1060.0, 2060, 1140, 1940 } })
                    {
                        // M5 lies at (1050, 2050). Each box becomes two pixel corners, replayed as
                        // press, move and release with button 1. The third box starts at its
                        // upper-left corner and ends lower-right, surrounding M3.
                        System.Drawing.Point from = map.GetMouseCoordFromMapPoint(He7Environment.Point(box[0], box[1]));
                        System.Drawing.Point to = map.GetMouseCoordFromMapPoint(He7Environment.Point(box[2], box[3]));
                        tool.OnMouseDown(1, 0, from.X, from.Y);
                        tool.OnMouseMove(1, 0, to.X, to.Y);
                        tool.OnMouseUp(1, 0, to.X, to.Y);
                    }
                });

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                // After the boxes around M1, M5 and M3, only P1 and P2 are selected.
                Assert.Equal(new[] { 1, 2 }, SelectedOids(structure[StructureConstants.Pipes.ELEMENT_NAME]));
            }
        }

        [Fact]
        public void ThePipesAboveAndBelowAClickedPipeAreSelected()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "AboveBelow");
                // M1 -> M2 -> M3 -> M4 along a line, M5 -> M2 from the north
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4", "M5" }, "P1 M1 M2", "P2 M2 M3", "P3 M3 M4", "P4 M5 M2");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];

                var messages = new List<string>();
                var tool = Created(new Fog.HystemExtran.Extension.Selection.SelectAboveBelowCommand(), environment);
                // a click on the middle of P2, the dialog answered: above
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "FogSelectAboveBelowDialog", form => Answer(form, Descendants(form).OfType<RadioButton>().First()),
                    () => tool.OnStopSelect(He7Environment.Rectangle(1074, 1999, 1076, 2001)));
                // P2 runs from M2 to M3. The pipes above it, P1 and P4, both end at M2, so "above"
                // selects 1, 2 and 4, with P2 included.
                Assert.True(messages.Count == 0, string.Join("\n", messages));
                Assert.Equal(new[] { 1, 2, 4 }, SelectedOids(pipes));
                // and below
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "FogSelectAboveBelowDialog", form => Answer(form, Descendants(form).OfType<RadioButton>().Last()),
                    () => tool.OnStopSelect(He7Environment.Rectangle(1074, 1999, 1076, 2001)));
                // Below P2 lies only P3, which starts at M3, so the selection becomes 2 and 3.
                Assert.Equal(new[] { 2, 3 }, SelectedOids(pipes));
                Assert.True(messages.Count == 0, string.Join("\n", messages));
            }
        }

        [Fact]
        public void TheCompleteSelectionAddsTheManholesOfTheSelectedPipes()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "Complete");
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4" }, "P1 M1 M2", "P2 M2 M3", "P3 M3 M4");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // the first two pipes selected in the map
                new FOG.Common.ApplicationContext(structure.Application).DefaultMapContext.SelectFeatures(pipes.ESRIFeatureLayer, new HashSet<int> { 1, 2 }, false);

                // the command's click opens the options window; only the manholes of the selected pipes are checked, then OK
                var messages = new List<string>();
                var command = Created(new Fog.HystemExtran.Extension.Selection.CompleteSelectionCommand(), environment);
                ExtensionTests.WhileClosingMessages(messages, () => command.OnClick());
                var form = Application.OpenForms.OfType<FOG.Project.FOGCheckingForm>().Single();
                var options = Descendants(form).OfType<CheckedListBox>().Single();
                for (int i = 0; i < options.Items.Count; i++)
                {
                    // Only the first option stays checked: adding the manholes of the selected
                    // pipes.
                    options.SetItemChecked(i, i == 0);
                }
                ExtensionTests.WhileClosingMessages(messages, () => Descendants(form).OfType<Button>().Single(button => button.DialogResult == DialogResult.OK).PerformClick());

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                // Pipes 1 and 2 connect M1, M2 and M3, so manholes 1 to 3 are selected. The pipe
                // selection is unchanged.
                Assert.Equal(new[] { 1, 2, 3 }, SelectedOids(structure[StructureConstants.Manholes.ELEMENT_NAME]));
                Assert.Equal(new[] { 1, 2 }, SelectedOids(pipes));
            }
        }

        [Fact]
        public void ASavedSelectionIsRestored()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = OpenedProject(environment, "Saved");
                AddNetwork(structure, new[] { "M1", "M2", "M3", "M4" }, "P1 M1 M2", "P2 M2 M3", "P3 M3 M4");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var messages = new List<string>();

                // the pipes chosen in the selectable layers' list; a rectangle over the first two pipes
                structure.SelectableLayerCases.CurrentIndex = 1;
                // With index 1 of the selectable layers chosen, the rectangle from x 1010 to 1090
                // crosses P1 and P2. It misses the manholes at 1000 and 1100, and P3, which starts
                // at 1100.
                var rectangle = Created(new Fog.HystemExtran.Extension.Selection.RectSelectionTool(), environment);
                ExtensionTests.WhileClosingMessages(messages, () => rectangle.OnStopSelect(He7Environment.Rectangle(1010, 1990, 1090, 2010)));
                Assert.Equal(new[] { 1, 2 }, SelectedOids(pipes));

                // the selection manager: the selection saved under a name
                var manager = Created(new Fog.HystemExtran.Extension.Selection.SelectionManagerCommand(), environment);
                // The click opens the selection manager dialog, found below by its type.
                ExtensionTests.WhileClosingMessages(messages, () => manager.OnClick());
                Form dialog = Application.OpenForms.OfType<FOG.Project.FogSelectionManagerDialog>().Single();
                // The save button opens a details form. The answer fills in the name "Main line"
                // and presses its OK button.
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "SelectionDetailsForm", form =>
                {
                    Descendants(form).Single(control => control.Name == "m_txtName").Text = "Main line";
                    ((Button)Descendants(form).Single(control => control.Name == "m_btnOK")).PerformClick();
                }, () => ToolButton(dialog, "m_tsbSaveSelection").PerformClick());

                // another selection, then the saved one applied
                new FOG.Common.ApplicationContext(structure.Application).DefaultMapContext.SelectFeatures(pipes.ESRIFeatureLayer, new HashSet<int> { 3 }, false);
                // The second column of the saved selections list holds the name.
                var list = Descendants(dialog).OfType<ListView>().Single();
                Assert.Equal("Main line", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
                list.Items[0].Selected = true;
                // Applying the saved entry replaces the selection of pipe 3 with pipes 1 and 2.
                ExtensionTests.WhileClosingMessages(messages, () => ToolButton(dialog, "m_tsbApply").PerformClick());

                Assert.True(messages.Count == 0, string.Join("\n", messages));
                Assert.Equal(new[] { 1, 2 }, SelectedOids(pipes));
                CloseForms();
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it: the host opens the project's map
        /// document, whose layers come into the map.
        /// </summary>
        private static IFogStructure OpenedProject(He7Environment environment, string name)
        {
            ICalveNia project = environment.CreateAndOpenProject(name);
            // Opening the map document brings the project's layers into the map.
            project.Structure.Application.OpenDocument(project.MxdFilePath);
            return project.Structure;
        }

        /// <summary>
        /// Manholes 50 m apart along a line from (1000, 2000), the fifth north of the second; pipes
        /// given as "ID from to", each a line between its manholes.
        /// </summary>
        private static void AddNetwork(IFogStructure structure, string[] manholeIds, params string[] pipes)
        {
            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipeElement = structure[StructureConstants.Pipes.ELEMENT_NAME];
            var places = new Dictionary<string, double[]>();
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            for (int i = 0; i < manholeIds.Length; i++)
            {
                // The first four manholes lie at x 1000, 1050, 1100 and 1150, all at y 2000. Any
                // manhole after the fourth is placed at (1050, 2050), north of the second.
                places[manholeIds[i]] = i < 4 ? new[] { 1000.0 + 50 * i, 2000.0 } : new[] { 1050.0, 2050.0 };
                He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(places[manholeIds[i]][0], places[manholeIds[i]][1]),
                    manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), manholeIds[i]);
            }
            // Each pipe spec is split on spaces into ID, from and to. Its manholes must appear in
            // manholeIds, or the dictionary lookup throws.
            foreach (string[] pipe in pipes.Select(pipe => pipe.Split(' ')))
            {
                double[] from = places[pipe[1]], to = places[pipe[2]];
                He7Environment.AddFeature(pipeElement.ESRIFeatureClass, He7Environment.Line(from[0], from[1], to[0], to[1]),
                    pipeElement.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), pipe[0],
                    pipeElement.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), pipe[1],
                    pipeElement.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), pipe[2]);
            }
            // The manholes and pipes are saved together when the edit session stops.
            edit.StopEditing(true);
        }

        private static int[] SelectedOids(IFogElement element)
        {
            // The IDs are sorted so the comparisons do not depend on the order of the selection
            // set.
            return CartoUtils.GetSelectedOids(element.ESRIFeatureLayer).OrderBy(oid => oid).ToArray();
        }

        /// <summary>
        /// The direction chosen in the above/below dialog, then OK.
        /// </summary>
        private static void Answer(Form dialog, RadioButton direction)
        {
            direction.Checked = true;
            // The dialog's OK button is found by its text after the direction has been ticked.
            Descendants(dialog).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
        }

        private static ToolStripItem ToolButton(Form form, string name)
        {
            // All tool strips in the form are searched, and Single fails unless exactly one item
            // has the name.
            return Descendants(form).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).Single(item => item.Name == name);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // This walks the control tree depth-first, yielding each child before its own
            // descendants. The starting control itself is not included.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// A command or tool as the host creates it, on the environment's application.
        /// </summary>
        private static T Created<T>(T command, He7Environment environment) where T : ICommand
        {
            // The command is initialized on the host application exactly as the host would do
            // before any click.
            command.OnCreate(environment.Repository.ConfigurationManager.Application);
            return command;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            // The control's own text comes first, followed by the texts of all its nested
            // controls, depth-first.
            yield return control.Text;
            foreach (Control child in control.Controls)
            {
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }

        private static void CloseForms()
        {
            // The forms are copied to an array before closing, because closing changes
            // Application.OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
        }
    }
}
