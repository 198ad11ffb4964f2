/*
 * Each test builds a fresh HystemExtran 7 project through He7Environment and adds its layers to
 * the map. It then stores catchments or connection points in edit sessions and calls the catchment
 * component's entry points directly: creation, split, cut-out, delete, automatic assignment and
 * the building of connection geometries. Afterwards it checks what was stored. The private helpers
 * at the end do the shared work: Open, SelectAreaType, AddCatchment, AddConnectionPoint and Edit
 * write to the project, while Areas and Connections read whole classes back into plain values that
 * assertions compare. Coordinates are metres on a small grid near 1000 east and 2000 north, so
 * each expected area is a product of rectangle sides. The Host collection keeps these tests from
 * running in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.Catchment;
using FOG.Project.DorneTia;
using FOG.Project.HystemExtran7;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The catchment construction toolbar and the connection point commands on a HystemExtran 7
    /// project: what their clicks reach behind the licence check (see HystemExtranTests).
    /// </summary>
    [Collection("Host")]
    public class CatchmentConstructionTests
    {
        [Fact]
        public void ACatchmentOfTheSelectedTypeIsCreatedFromTheDrawnPolygon()
        {
            // The environment is disposed at the end of each test, so every test works on a
            // project of its own, named by the string passed to Open.
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Create");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                // The selected area type decides the sewer type of what the create tool stores;
                // Storm here gives the later checks on the type field and the connection something
                // to distinguish.
                SelectAreaType(structure, HeSewerType.Storm);
                // a sanitary sewer 5 m south of where the catchment is drawn, a storm sewer 10 m north of it
                AddConnectionPoint(structure, "SAN", HeSewerType.Sanitary, He7Environment.Line(1000, 1995, 1100, 1995));
                // SAN lies 5 m from the catchment's south side and STORM 10 m from its north side,
                // so a connection to STORM shows that the sewer type, not the distance, picks the
                // target.
                AddConnectionPoint(structure, "STORM", HeSewerType.Storm, He7Environment.Line(1000, 2060, 1100, 2060));

                // the create tool, enabled for the type, and the stop of its sketch
                Assert.True(structure.Catchment.CanCreateArea);
                // CreateNewAreaFromUi runs inside an edit session, as the end of the sketch does
                // in the host; the rectangle is 100 m by 50 m, hence 5000 square metres.
                Edit(structure, () => structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2050)));

                // Object ID 1 is the first one handed out in the new project's empty catchment
                // class.
                IFeature catchment = catchments.ESRIFeatureClass.GetFeature(1);
                Assert.Equal(5000.0, ((IArea)catchment.Shape).Area, 3);
                // The test never sets an ID, so a non-empty one must have been generated on
                // creation.
                Assert.False(string.IsNullOrEmpty(catchments.GetRowValue<string>(catchment, StructureConstants.Catchments.CATCHMENT_ID)));
                // Convert.ToInt16 accepts whatever numeric type the untyped GetRowValue returns
                // for the type field, so it can be compared with the enum's short value.
                Assert.Equal((short)HeSewerType.Storm, Convert.ToInt16(catchments.GetRowValue(catchment, FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME)));
                // the new storm catchment drains into the nearest storm sewer
                Assert.Equal(new[] { catchments.GetRowValue<string>(catchment, StructureConstants.Catchments.CATCHMENT_ID) + " -> STORM" }, Connections(structure));
            }
        }

        [Fact]
        public void ACatchmentIsSplitByALineIntoTwo()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Split");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // AddCatchment stores C1, 200 m by 100 m, in its own edit session without going
                // through the create tool, so C1 has no connection.
                AddCatchment(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1200, 2100));

                // the split tool's line across the catchment, 50 m from its west side
                Assert.True(structure.Catchment.CanSplitFeatures);
                // The line at x = 1050 runs from 1990 to 2110, past both the south and the north
                // side of C1, leaving 50 × 100 = 5000 and 150 × 100 = 15000 square metres.
                structure.Catchment.SplitCatchments(He7Environment.Line(1050, 1990, 1050, 2110));

                // Areas throws on duplicate catchment IDs, so two entries also show that the two
                // parts got distinct IDs.
                Dictionary<string, double> areas = Areas(catchments);
                Assert.Equal(2, areas.Count);
                // Sorting and rounding to three decimals make the comparison independent of row
                // order and of floating point noise from the split.
                Assert.Equal(new[] { 5000.0, 15000.0 }, areas.Values.OrderBy(a => a).Select(a => Math.Round(a, 3)));
            }
        }

        [Fact]
        public void TheAutomaticAssignmentRemakesTheConnectionItBreaks()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Reassign");
                SelectAreaType(structure, HeSewerType.Combined);
                // a pipe across the catchment, its one Thiessen point
                AddConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1020, 2050, 1080, 2050));
                Edit(structure, () => structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2100)));
                // Assert.Single fails unless the creation made exactly one connection, and returns
                // that connection for the final comparison.
                string connection = Assert.Single(Connections(structure));

                // the automatic assignment's worker, breaking the existing connections first
                var assigner = new FOG.Project.HystemExtran7.Catchment.Assign.He7BatchCatchmentAssigner(structure)
                {
                    Options = new FOG.Project.DorneTia.Catchment.Assign.Automatic.AutomaticCatchmentAssigningOptions
                    {
                        Method = CatchmentAssigningMethod.Thiessen,
                        RemoveExistingConnections = true
                    }
                };
                // The assigner is handed over as the edit action. With RemoveExistingConnections
                // set it deletes the connection made on creation, and the equality below shows the
                // Thiessen pass recreates the same catchment to P1 pair.
                Edit(structure, assigner.Assign);

                Assert.Equal(new[] { connection }, Connections(structure));
            }
        }

        [Fact]
        public void AStripCutOutOfACatchmentLeavesItsTwoSides()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Cut");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // C1 spans 1000 to 1200 east and 2000 to 2100 north.
                AddCatchment(catchments, "C1", He7Environment.Rectangle(1000, 2000, 1200, 2100));

                // the cut-out tool's polygon: a strip 20 m wide across the catchment
                Assert.True(structure.Catchment.CatchmentEditor.Cutter.CanCutOut);
                // The strip from 1090 to 1110 east overshoots C1 by 10 m to the north and south.
                // It removes 20 × 100 = 2000 square metres and leaves two pieces of 90 × 100 =
                // 9000 each.
                Edit(structure, () => structure.Catchment.CatchmentEditor.Cutter.CutOut(He7Environment.Rectangle(1090, 1990, 1110, 2110)));

                Dictionary<string, double> areas = Areas(catchments);
                // Both sides are equal, so no ordering is needed before the comparison.
                Assert.Equal(new[] { 9000.0, 9000.0 }, areas.Values.Select(a => Math.Round(a, 3)));
                // Neither remaining side keeps the ID C1.
                Assert.DoesNotContain("C1", areas.Keys);
            }
        }

        [Fact]
        public void ADeletedCatchmentTakesItsConnections()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Delete");
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                // P1 runs along y = 2110, 10 m north of the catchment drawn next.
                AddConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 2110, 1100, 2110));
                // created with the create tool, so it is connected to P1
                Edit(structure, () => structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2100)));
                // One connection must exist first; without it the empty check at the end would
                // prove nothing.
                Assert.Single(Connections(structure));

                // the delete command's names of the selected catchments
                var names = new FOG.Project.FogGroupObjectNamesList();
                // The catchment's generated ID is read back through Areas, since the test never
                // chose it.
                string id = Areas(catchments).Keys.Single();
                // One object name, made from that ID and 1 by the catchment element's object
                // group, is the only entry in the list handed to DeleteCatchments.
                names.Add(catchments.FogObjectGroup.CreateObjectName(id, 1));
                Edit(structure, () => structure.Catchment.DeleteCatchments(names));

                Assert.Empty(Areas(catchments));
                // Deleting the catchment also removed its row in the connection table.
                Assert.Empty(Connections(structure));
            }
        }

        [Fact]
        public void TheSelectedPipeGetsAConnectionPointOfItsSewerType()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Points");
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                Edit(structure, () =>
                {
                    // Two 100 m storm pipes end to end; only P1 is selected below, so P2 must get
                    // no connection point.
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1100, 2000),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P1", pipes.Fields.FindESRIName(StructureConstants.Pipes.TYPE), (short)HeSewerType.Storm);
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1100, 2000, 1200, 2000),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P2", pipes.Fields.FindESRIName(StructureConstants.Pipes.TYPE), (short)HeSewerType.Storm);
                });
                ((IFeatureSelection)pipes.ESRIFeatureLayer).SelectFeatures(GdbUtils.CreateQueryFilter(string.Empty,
                    FogQueryConstructor.FieldEquals(pipes, StructureConstants.Pipes.PIPE_ID, "P1")), esriSelectionResultEnum.esriSelectionResultNew, false);

                // the create connection points command's click
                Edit(structure, () => Assert.True(structure.Catchment.CreateConnectionPointsBySelection()));

                IFeature point = points.ESRIFeatureClass.GetFeature(1);
                // A single row shows that the unselected P2 was skipped; the point takes P1's ID,
                // its storm type and its 100 m line.
                Assert.Equal(1, points.RowCount);
                Assert.Equal("P1", points.GetRowValue<string>(point, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID));
                Assert.Equal((short)HeSewerType.Storm, Convert.ToInt16(points.GetRowValue(point, HeStructureConstants.ConnectionPoints.TYPE)));
                Assert.Equal(100.0, ((IPolyline)point.Shape).Length, 3);
            }
        }

        [Fact]
        public void TheConnectionGeometryRunsFromTheCatchmentToTheMiddleOfItsConnectionPoint()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "Geometries");
                SelectAreaType(structure, HeSewerType.Combined);
                AddConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 2110, 1100, 2110));
                // The 100 m square is centred on 1050, 2050, and P1 runs along y = 2110 from 1000
                // to 1100 east.
                Edit(structure, () => structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2100)));

                // the build command's click, its dialog answered with OK
                bool answered = false;
                // WhileAnswering runs the build command and answers the form whose type name
                // matches by clicking its accept button; the flag records that this dialog
                // actually came up.
                NetworkEditingTests.WhileAnswering(new List<string>(), form => form.GetType().Name == "FOGHystemExtranBuildConnectionGeometriesDialog",
                    form => { form.AcceptButton.PerformClick(); answered = true; },
                    () => structure.Catchment.BuildConnectionGeometries("Build connection geometries"));
                Assert.True(answered);

                IFogElement connections = structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
                var line = (IPolyline)connections.ESRIFeatureClass.GetFeature(1).Shape;
                // The line starts at the square's centre, 1050, 2050, and ends at P1's midpoint,
                // halfway between 1000 and 1100 east on y = 2110.
                Assert.Equal(new[] { 1050.0, 2050.0, 1050.0, 2110.0 }, new[] { line.FromPoint.X, line.FromPoint.Y, line.ToPoint.X, line.ToPoint.Y }.Select(v => Math.Round(v, 3)));
            }
        }

        [Fact]
        public void ADeletedConnectionPointTakesItsConnections()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = Open(environment, "DeletePoint");
                IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                SelectAreaType(structure, HeSewerType.Combined);
                AddConnectionPoint(structure, "P1", HeSewerType.Combined, He7Environment.Line(1000, 2110, 1100, 2110));
                // Creating the square connects it to P1, so deleting the point must also remove
                // that connection.
                Edit(structure, () => structure.Catchment.CreateNewAreaFromUi(He7Environment.Rectangle(1000, 2000, 1100, 2100)));

                // the delete command's names of the selected connection points
                var names = new FOG.Project.FogGroupObjectNamesList();
                // P1 and 1 give the point's object name, just as the catchment delete test builds
                // one for its catchment.
                names.Add(points.FogObjectGroup.CreateObjectName("P1", 1));
                Edit(structure, () => structure.Catchment.DeleteConnectionPoints(names));

                Assert.Equal(0, points.RowCount);
                Assert.Empty(Connections(structure));
            }
        }

        /// <summary>
        /// A new project, with the layers of its areas, connections and pipes in the map as its map document holds them.
        /// </summary>
        private static IFogStructure Open(He7Environment environment, string name)
        {
            // Only the structure of the created project is kept.
            IFogStructure structure = environment.CreateAndOpenProject(name).Structure;
            foreach (string elementName in new[] { StructureConstants.Catchments.ELEMENT_NAME, StructureConstants.ConnectionPoints.ELEMENT_NAME,
                                                   StructureConstants.ConnectionTable.ELEMENT_NAME, StructureConstants.Pipes.ELEMENT_NAME })
            {
                // Each of the four elements gets a feature layer in the focus map, built from its
                // layer name and feature class, so the map holds layers of catchments, connection
                // points, connections and pipes.
                IFogElement element = structure[elementName];
                ((IMxDocument)structure.Application.Document).FocusMap.AddLayer(CartoUtils.CreateFeatureLayer(element.LayerName, element.ESRIFeatureClass));
            }
            return structure;
        }

        private static void SelectAreaType(IFogStructure structure, HeSewerType type)
        {
            // The first group holding a catchment type whose CatchmentType equals the enum value
            // is chosen; First throws InvalidOperationException if no group holds one.
            IFogConnectableAreaTypesCollection types = structure.RunoffAreaTypes;
            // the catchment type combobox: each type is a group of its own
            int index = types.Select((group, i) => new { group, i }).First(g => g.group.Any(t => t.IsCatchment && t.CatchmentType == (int)type)).i;
            // The group index is set before the item, since SelectedGroupContent is read from the
            // group just chosen.
            types.SelectedGroupIndex = index;
            types.SelectedItem = types.SelectedGroupContent.First();
        }

        private static void AddCatchment(IFogElement catchments, string id, IPolygon shape)
        {
            // An edit session on the catchments' workspace, doing the same work as Edit but
            // starting from the element rather than the structure.
            var edit = (IWorkspaceEdit)catchments.Workspace;
            // StartEditing(false) opens the session without undo and redo; StopEditing(true) saves
            // the new feature.
            edit.StartEditing(false);
            // The type field always gets Combined here, whatever area type was selected.
            He7Environment.AddFeature(catchments.ESRIFeatureClass, shape,
                catchments.Fields.FindESRIName(StructureConstants.Catchments.CATCHMENT_ID), id,
                catchments.Fields.FindESRIName(FogSourceOrConsumerAreasEngine.CATCHMENT_TYPE_FOG_FIELD_NAME), (short)HeSewerType.Combined);
            edit.StopEditing(true);
        }

        private static void AddConnectionPoint(IFogStructure structure, string id, HeSewerType type, IPolyline line)
        {
            IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            // Each connection point is stored in an edit session of its own, with its ID and its
            // sewer type as a short.
            Edit(structure, () => He7Environment.AddFeature(points.ESRIFeatureClass, line,
                points.Fields.FindESRIName(StructureConstants.ConnectionPoints.CONNECTION_POINT_ID), id,
                points.Fields.FindESRIName(HeStructureConstants.ConnectionPoints.TYPE), (short)type));
        }

        private static IEnumerable<string> Connections(IFogStructure structure)
        {
            IFogElement connections = structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // The rows are read into a list before the using block ends, so every row is read
            // before the cursor is disposed; a lazy query returned from here would be read from a
            // disposed cursor.
            using (var cursor = FOGCursor.MakeSearchCursor(connections.ESRITable, null, false))
            {
                // Each row becomes "catchment ID -> connection point ID", sorted so that tests can
                // compare against fixed arrays whatever the table's row order.
                return cursor.Rows.Select(row => connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CATCHMENT_ID) + " -> " +
                                                 connections.GetRowValue<string>(row, StructureConstants.ConnectionTable.CONNECTION_POINT_ID))
                             .OrderBy(c => c).ToList();
            }
        }

        private static void Edit(IFogStructure structure, Action action)
        {
            // The session opens on the structure's workspace without undo and redo, and
            // StopEditing(true) saves whatever the action wrote.
            var edit = (IWorkspaceEdit)structure.Workspace;
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        private static Dictionary<string, double> Areas(IFogElement catchments)
        {
            // ToDictionary reads every feature while the cursor is still open and keys it by
            // catchment ID; two features with the same ID make it throw ArgumentException.
            using (var cursor = FOGCursor.MakeSearchCursor(catchments.ESRIFeatureClass, null, false))
            {
                return cursor.Features.ToDictionary(feature => catchments.GetRowValue<string>(feature, StructureConstants.Catchments.CATCHMENT_ID),
                                                    feature => ((IArea)feature.Shape).Area);
            }
        }
    }
}
