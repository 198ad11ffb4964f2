/*
 * Drives level assignment and interpolation commands on a fresh project and checks the stored
 * levels and statuses feature by feature. Each test opens a project, adds manholes and pipes in
 * one edit session and selects them all. It then clicks commands through Click, which wraps each
 * click in an editor session, answers the named dialog and collects every message box.
 * Interpolation tests also build the three-manhole Route, load the selection into the profile
 * window with ShowProfile and commit with Apply. Assertions read values by object IDs 1, 2 and 3
 * in the order the features were added, so that order is part of every expected array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.GraphControls;
using FOG.Interfaces;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using static FOG.Tests.NetworkEditingTests;

namespace FOG.Tests
{
    /// <summary>
    /// Assigning manhole and pipe levels (010 Network/AssignValues) and interpolating them along a
    /// route in the profile window (010 Network/Interpolate) on a HystemExtran 7 project, from the
    /// commands' clicks behind the licence check, with their dialogs answered as a user does.
    /// </summary>
    [Collection("Host")]
    public class AssignLevelsTests
    {
        /// <summary>
        /// Worked: M1's top becomes its bottom 100.0 plus 2.5, giving 102.5, while M2 keeps its
        /// measured top of 104.0; M2's bottom becomes 104.0 minus 3.0, giving 101.0, and M1's
        /// bottom stays 100.0.
        /// </summary>
        [Fact]
        public void TopAndBottomLevelsOfTheSelectedManholesAreDerivedFromEachOtherByTheHeightGiven()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Heights").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    // M1 with a measured bottom, M2 with a measured top; the other levels not set
                    AddManhole(manholes, "M1", 1000, StructureConstants.Manholes.BOTTOM_LEVEL, 100.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured,
                        StructureConstants.Manholes.TOP_STATUS, NotSet);
                    AddManhole(manholes, "M2", 1050, StructureConstants.Manholes.TOP_LEVEL, 104.0, StructureConstants.Manholes.TOP_STATUS, Measured,
                        StructureConstants.Manholes.BOTTOM_STATUS, NotSet);
                });
                SelectAll(manholes);
                var messages = new List<string>();

                // top from bottom: the height 2.5 m typed into the dialog; bottom from top: 3 m
                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.TopLevelFromLowestLevelCommand(), messages, Height(2.5));
                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.LowestLevelFromTopLevelCommand(), messages, Height(3.0));

                // each time only the manhole with the other level set is processed, the result says so
                Assert.Equal(new double?[] { 102.5, 104.0 }, Levels(manholes, StructureConstants.Manholes.TOP_LEVEL));
                Assert.Equal(new double?[] { 100.0, 101.0 }, Levels(manholes, StructureConstants.Manholes.BOTTOM_LEVEL));
                // Object ID 2 is M2, whose bottom was derived and is therefore marked as
                // calculated.
                Assert.Equal((short)fogMeasurementTypes.fogCalculated, manholes.GetRowValue(manholes.ESRIFeatureClass.GetFeature(2), StructureConstants.Manholes.BOTTOM_STATUS));
                // each result names the one manhole processed and the one without the level to start from
                Assert.Equal(2, messages.Count);
                // Only the last non-blank line of each message is checked, and it must begin with
                // 1.
                Assert.All(messages, message => Assert.StartsWith("1", message.Split('\n').Last(line => line.Trim().Length > 0)));
            }
        }

        [Fact]
        public void ManholeBottomsFollowTheirPipesAndPipeEndsFollowTheirManholes()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Follow").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, StructureConstants.Manholes.BOTTOM_STATUS, NotSet);
                    AddManhole(manholes, "M2", 1050, StructureConstants.Manholes.BOTTOM_LEVEL, 99.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured);
                    AddManhole(manholes, "M3", 1100, StructureConstants.Manholes.BOTTOM_STATUS, NotSet);
                    // P1 measured at both ends; P2 without levels, 50 m long
                    AddPipe(pipes, "P1", 1000, 1050, "M1", "M2", StructureConstants.Pipes.FROM_LEVEL, 100.2, StructureConstants.Pipes.TO_LEVEL, 99.6,
                        StructureConstants.Pipes.FROM_STATUS, Measured, StructureConstants.Pipes.TO_STATUS, Measured);
                    AddPipe(pipes, "P2", 1050, 1100, "M2", "M3", StructureConstants.Pipes.LENGTH, 50.0,
                        StructureConstants.Pipes.FROM_STATUS, NotSet, StructureConstants.Pipes.TO_STATUS, NotSet);
                });
                SelectAll(manholes);
                SelectAll(pipes);
                var messages = new List<string>();

                // manhole bottoms from the pipes: M1 gets P1's start, M2 is measured and keeps its bottom, M3 has no pipe level
                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.ManholeLevelEqualToPipeLevelCommand(), messages, null);
                Assert.Equal(new double?[] { 100.2, 99.0, null }, Levels(manholes, StructureConstants.Manholes.BOTTOM_LEVEL));

                // pipe ends from the manholes: P2's start takes M2's bottom, its end has none; P1 is measured and stays
                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.PipeLevelEqualToManholeLevelCommand(), messages, null);
                // Object ID 2 is P2; its start level is compared with 99.0 to six decimal places.
                IFeature p2 = pipes.ESRIFeatureClass.GetFeature(2);
                Assert.Equal(99.0, (double)pipes.GetRowValue(p2, StructureConstants.Pipes.FROM_LEVEL), 6);
                Assert.Equal((short)fogMeasurementTypes.fogInterpolated, pipes.GetRowValue(p2, StructureConstants.Pipes.FROM_STATUS));
                // P2's end stays not set because M3 has no bottom to copy.
                Assert.Equal((short)fogMeasurementTypes.fogNotSet, pipes.GetRowValue(p2, StructureConstants.Pipes.TO_STATUS));
                // P1's measured end keeps 99.6 and is not overwritten by M2's bottom of 99.0.
                Assert.Equal(99.6, (double)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(1), StructureConstants.Pipes.TO_LEVEL), 6);
                // One message per click, even though M3 and P2's end receive nothing.
                Assert.Equal(2, messages.Count);
            }
        }

        /// <summary>
        /// A null to-manhole ID leaves P2 without an end manhole; both commands must still finish
        /// and write the levels that have a source.
        /// </summary>
        [Fact]
        public void APipeWithoutAnEndManholeDoesNotStopTheLevelsFollowingEachOther()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "OpenEnd").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    AddManhole(manholes, "M1", 1000, StructureConstants.Manholes.BOTTOM_STATUS, NotSet);
                    AddManhole(manholes, "M2", 1050, StructureConstants.Manholes.BOTTOM_LEVEL, 99.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured);
                    AddPipe(pipes, "P1", 1000, 1050, "M1", "M2", StructureConstants.Pipes.FROM_LEVEL, 100.2, StructureConstants.Pipes.TO_LEVEL, 99.6,
                        StructureConstants.Pipes.FROM_STATUS, Measured, StructureConstants.Pipes.TO_STATUS, Measured);
                    // P2 leaves M2 and ends in the open, without a manhole at its end
                    AddPipe(pipes, "P2", 1050, 1100, "M2", null,
                        StructureConstants.Pipes.FROM_STATUS, NotSet, StructureConstants.Pipes.TO_STATUS, NotSet);
                });
                SelectAll(manholes);
                SelectAll(pipes);
                var messages = new List<string>();

                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.ManholeLevelEqualToPipeLevelCommand(), messages, null);
                Assert.Equal(new double?[] { 100.2, 99.0 }, Levels(manholes, StructureConstants.Manholes.BOTTOM_LEVEL));

                Click(environment, new Fog.HystemExtran.Extension.Network.AssignValues.PipeLevelEqualToManholeLevelCommand(), messages, null);
                // P1 keeps its measured start of 100.2, while P2's start takes M2's 99.0 and is
                // flagged as interpolated.
                Assert.Equal(new double?[] { 100.2, 99.0 }, Levels(pipes, StructureConstants.Pipes.FROM_LEVEL));
                Assert.Equal((short)fogMeasurementTypes.fogInterpolated, pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(2), StructureConstants.Pipes.FROM_STATUS));
            }
        }

        /// <summary>
        /// Worked: M2 lies midway, 100 m from M1 and from M3, so the tops 103.0 and 102.0 give
        /// 102.5; the inverts from P1's start at 100.0 to P2's end at 98.0 give 99.0 at M2,
        /// replacing the old 99.3 on both pipe ends.
        /// </summary>
        [Fact]
        public void TheTopLevelsOfTheManholesAndTheInvertLevelsOfThePipesAreInterpolatedAlongTheProfile()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Interpolate").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                // Route runs before the profile window opens because ShowProfile loads the current
                // map selection, which Route sets.
                Route(structure);

                using (var window = new ProfileAndCustomizationTests.ProfileWindow(environment))
                {
                    var messages = new List<string>();
                    LongitudalProfileDialog dialog = ShowProfile(window, structure);

                    // M2's top and the pipe ends at M2 lie halfway between the measured levels at M1 and M3
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.TopLevelOfManholesCommand(), messages, null);
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.PipeInvertLevelCommand(), messages, null);
                    // The collected messages form the failure text, so any unexpected message box
                    // appears in the test output.
                    Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                    // The interpolated values are written back through the profile window's apply,
                    // which is why the feature checks come after it.
                    Apply(environment, structure, dialog, messages);
                    Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                }

                Assert.Equal(new double?[] { 103.0, 102.5, 102.0 }, Levels(manholes, StructureConstants.Manholes.TOP_LEVEL));
                // Object ID 2 is M2, whose top was filled in and is therefore marked as assigned.
                Assert.Equal(Assigned, manholes.GetRowValue(manholes.ESRIFeatureClass.GetFeature(2), StructureConstants.Manholes.TOP_STATUS));
                Assert.Equal(new double?[] { 100.0, 99.0 }, Levels(pipes, StructureConstants.Pipes.FROM_LEVEL));
                Assert.Equal(new double?[] { 99.0, 98.0 }, Levels(pipes, StructureConstants.Pipes.TO_LEVEL));
                Assert.Equal(Assigned, pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(1), StructureConstants.Pipes.TO_STATUS));
                // P2's end keeps its measured status; only the unknown ends change.
                Assert.Equal(Measured, pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(2), StructureConstants.Pipes.TO_STATUS));
            }
        }

        [Fact]
        public void AManholeTopWithNeitherLevelNorStatusIsInterpolatedAndNotTakenAsZero()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "NoStatus").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                Route(structure);
                // M2's top status cleared as well
                Edit(structure, () =>
                {
                    IFeature m2 = manholes.ESRIFeatureClass.GetFeature(2);
                    // M2's top status is set to DBNull directly through its field index, leaving
                    // the top with neither a level nor a status.
                    m2.set_Value(m2.Fields.FindField(manholes.Fields.FindESRIName(StructureConstants.Manholes.TOP_STATUS)), DBNull.Value);
                    m2.Store();
                });

                using (var window = new ProfileAndCustomizationTests.ProfileWindow(environment))
                {
                    var messages = new List<string>();
                    LongitudalProfileDialog dialog = ShowProfile(window, structure);
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.TopLevelOfManholesCommand(), messages, null);
                    Apply(environment, structure, dialog, messages);
                    Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                }

                // The expected row is the same as in the test with a status; a top taken as zero
                // would pull M2 away from 102.5.
                Assert.Equal(new double?[] { 103.0, 102.5, 102.0 }, Levels(manholes, StructureConstants.Manholes.TOP_LEVEL));
            }
        }

        [Fact]
        public void TheUndoCommandsTurnTheInterpolatedLevelsBackToLevelsWithoutValue()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Undo").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                Route(structure);

                using (var window = new ProfileAndCustomizationTests.ProfileWindow(environment))
                {
                    var messages = new List<string>();
                    LongitudalProfileDialog dialog = ShowProfile(window, structure);
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.TopLevelOfManholesCommand(), messages, null);
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.PipeInvertLevelCommand(), messages, null);
                    Apply(environment, structure, dialog, messages);

                    // the status dialog of each undo command: from "assigned" to "no value", then OK
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.UndoManholeLevelsCommand(), messages, Status, "FormChangeStatus");
                    Click(environment, new Fog.HystemExtran.Extension.Network.Interpolate.UndoPipeLevelsCommand(), messages, Status, "FormChangeStatus");
                    // Like the interpolation, the undo reaches the features only through a second
                    // apply.
                    Apply(environment, structure, dialog, messages);
                    Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                }

                // the statuses are those before the interpolation; the measured ones were never touched
                Assert.Equal(new[] { Measured, NotSet, Measured }, Enumerable.Range(1, 3).Select(oid =>
                    (short)manholes.GetRowValue(manholes.ESRIFeatureClass.GetFeature(oid), StructureConstants.Manholes.TOP_STATUS)));
                Assert.Equal(new[] { Measured, NotSet, NotSet, Measured }, Enumerable.Range(1, 2).SelectMany(oid => new[]
                    { (short)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(oid), StructureConstants.Pipes.FROM_STATUS),
                      (short)pipes.GetRowValue(pipes.ESRIFeatureClass.GetFeature(oid), StructureConstants.Pipes.TO_STATUS) }));
            }
        }

        /// <summary>
        /// Three manholes along a street, M2's top not known; P1 from M1 to M2 and P2 from M2 to M3, their levels at
        /// M2 not known (an old value with the status "no value": the profile takes a pipe end without any level as
        /// calculated).
        /// </summary>
        private static void Route(IFogStructure structure)
        {
            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
            Edit(structure, () =>
            {
                // All features lie on the line y 2000 at x 1000, 1100 and 1200, so each pipe is
                // 100 m long, matching the LENGTH given.
                AddManhole(manholes, "M1", 1000, StructureConstants.Manholes.TOP_LEVEL, 103.0, StructureConstants.Manholes.TOP_STATUS, Measured,
                    StructureConstants.Manholes.BOTTOM_LEVEL, 100.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured);
                AddManhole(manholes, "M2", 1100, StructureConstants.Manholes.TOP_STATUS, NotSet,
                    StructureConstants.Manholes.BOTTOM_LEVEL, 99.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured);
                AddManhole(manholes, "M3", 1200, StructureConstants.Manholes.TOP_LEVEL, 102.0, StructureConstants.Manholes.TOP_STATUS, Measured,
                    StructureConstants.Manholes.BOTTOM_LEVEL, 98.0, StructureConstants.Manholes.BOTTOM_STATUS, Measured);
                // The 99.3 on both pipe ends at M2 is the old value that the interpolation
                // replaces.
                AddPipe(pipes, "P1", 1000, 1100, "M1", "M2", StructureConstants.Pipes.FROM_LEVEL, 100.0, StructureConstants.Pipes.FROM_STATUS, Measured,
                    StructureConstants.Pipes.TO_LEVEL, 99.3, StructureConstants.Pipes.TO_STATUS, NotSet, StructureConstants.Pipes.LENGTH, 100.0);
                AddPipe(pipes, "P2", 1100, 1200, "M2", "M3", StructureConstants.Pipes.FROM_LEVEL, 99.3, StructureConstants.Pipes.FROM_STATUS, NotSet,
                    StructureConstants.Pipes.TO_LEVEL, 98.0, StructureConstants.Pipes.TO_STATUS, Measured, StructureConstants.Pipes.LENGTH, 100.0);
            });
            // Everything is selected because ShowProfile loads the map selection into the profile.
            SelectAll(manholes);
            SelectAll(pipes);
        }

        /// <summary>
        /// The route selected in the map loaded into the profile window (load to profile), the window shown.
        /// </summary>
        private static LongitudalProfileDialog ShowProfile(ProfileAndCustomizationTests.ProfileWindow window, IFogStructure structure)
        {
            // Loads whatever is currently selected in the map into the profile.
            window.Manager.LoadMapSelectionToProfile();
            IDockableWindow dockable = structure.LongitudinalSections.EditorDockableWindow;
            dockable.Show(true);
            // After the window is shown, the dialog is taken from the dockable window's user data.
            return dockable.GetUserData<LongitudalProfileDialog>();
        }

        /// <summary>
        /// The profile window's "apply changes" in an edit session of the project started and saved in the host's editor.
        /// </summary>
        private static void Apply(He7Environment environment, IFogStructure structure, LongitudalProfileDialog dialog, List<string> messages)
        {
            // No dialog is answered here because the predicate is always false; the apply button
            // is found by name in the dialog's toolbar and clicked inside an editor session, and
            // any message boxes go into the list.
            DigitisingToolsTests.Session(environment, structure, () => WhileAnswering(messages, form => false, form => { },
                () => ((ToolStrip)dialog.Controls.Find("toolBar", true).Single()).Items["btnApplyChanges"].PerformClick()));
        }

        private static void Status(Form form)
        {
            var from = (ComboBox)form.Controls.Find("comboBoxFrom", true).Single();
            var to = (ComboBox)form.Controls.Find("comboBoxTo", true).Single();
            // Each combo item wraps a status value; Single requires exactly one item to match,
            // otherwise the test throws.
            from.SelectedItem = from.Items.Cast<IObjectWrapper>().Single(item => Convert.ToInt16(item.Value) == Assigned);
            to.SelectedItem = to.Items.Cast<IObjectWrapper>().Single(item => Convert.ToInt16(item.Value) == NotSet);
            ((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();
        }

        /// <summary>
        /// Status codes as stored in the status fields, cast to short so they compare equal to the
        /// row values read back.
        /// </summary>
        private const short Assigned = (short)fogMeasurementTypes.Assigned;
        private const short Measured = (short)fogMeasurementTypes.Measured;
        private const short NotSet = (short)fogMeasurementTypes.NoValue;

        /// <summary>
        /// The height dialog's answer: the height typed, then OK.
        /// </summary>
        private static Action<Form> Height(double height)
        {
            // Returned as an answer for Click, which calls it once the height dialog is open.
            return form =>
            {
                ((FogNumericControl)form.Controls.Find("numHeight", true).Single()).Value = height;
                ((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();
            };
        }

        /// <summary>
        /// A new project, opened as the repository opens it: its map document's layers in the map.
        /// </summary>
        private static ICalveNia Open(He7Environment environment, string name)
        {
            // The project's map document is opened in the host application, so its layers are in
            // the map that the selection and the commands work on.
            ICalveNia project = environment.CreateAndOpenProject(name);
            Application(environment).OpenDocument(project.MxdFilePath);
            return project;
        }

        /// <summary>
        /// The command's click in an edit session, the named dialog answered and every message box read into the
        /// list.
        /// </summary>
        private static void Click(He7Environment environment, ICommand command, List<string> messages, Action<Form> answer, string dialog = "FormAssignHeght")
        {
            // in an edit session of the host's editor, as the commands ask
            DigitisingToolsTests.Session(environment, environment.Repository.CurrentProject.Structure,
                () => WhileAnswering(messages, form => answer != null && form.Name == dialog, answer ?? (form => { }), () => environment.Click(command)));
        }

        private static IApplication Application(He7Environment environment)
        {
            return environment.Repository.ConfigurationManager.Application;
        }

        private static void Edit(IFogStructure structure, Action action)
        {
            // StartEditing(false) opens a session without undo, and StopEditing(true) saves, so
            // the added rows persist before any command runs.
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        private static void AddManhole(IFogElement manholes, string id, double x, params object[] fieldAndValue)
        {
            // Manholes are points at y 2000; the ID pair is put first, and the rest must alternate
            // field name and value.
            Add(manholes, He7Environment.Point(x, 2000), new object[] { StructureConstants.Manholes.MANHOLE_ID, id }.Concat(fieldAndValue).ToArray());
        }

        private static void AddPipe(IFogElement pipes, string id, double x1, double x2, string from, string to, params object[] fieldAndValue)
        {
            // Pipes are straight lines along y 2000; the IDs of the end manholes come first, and a
            // null to-manhole leaves that end without one.
            Add(pipes, He7Environment.Line(x1, 2000, x2, 2000), new object[] { StructureConstants.Pipes.PIPE_ID, id,
                StructureConstants.Pipes.FROM_MANHOLE_ID, from, StructureConstants.Pipes.TO_MANHOLE_ID, to }.Concat(fieldAndValue).ToArray());
        }

        private static void Add(IFogElement element, IGeometry shape, object[] fieldAndValue)
        {
            // Steps over even positions only, replacing each name in place with its geodatabase
            // field name; the odd positions keep their values.
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                fieldAndValue[i] = element.Fields.FindESRIName((string)fieldAndValue[i]);
            }
            He7Environment.AddFeature(element.ESRIFeatureClass, shape, fieldAndValue);
        }

        /// <summary>
        /// A null filter selects every feature and replaces any earlier selection of that layer;
        /// false asks for all matches rather than just one.
        /// </summary>
        private static void SelectAll(IFogElement element)
        {
            ((IFeatureSelection)element.ESRIFeatureLayer).SelectFeatures(null, esriSelectionResultEnum.esriSelectionResultNew, false);
        }

        /// <summary>
        /// The level of each feature, in the order of their object IDs.
        /// </summary>
        private static double?[] Levels(IFogElement element, string field)
        {
            var levels = new List<double?>();
            // Reads object IDs 1 to RowCount, which assumes the IDs run without gaps from 1.
            for (int oid = 1; oid <= element.RowCount; oid++)
            {
                object value = element.GetRowValue(element.ESRIFeatureClass.GetFeature(oid), field);
                // Null and DBNull both become null, so an unset level shows as null rather than 0.
                levels.Add(value == null || value is DBNull ? (double?)null : Convert.ToDouble(value));
            }
            return levels.ToArray();
        }
    }
}
