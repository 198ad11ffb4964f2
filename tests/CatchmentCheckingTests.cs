/*
 * Drives catchment calculation, catchment error checking and topology checking on a project made
 * by He7Environment, answering each dialog the commands open by finding its controls by name and
 * clicking them. Each test builds its features with AddCatchment, AddConnectionPoint and Connect,
 * which all go through Store to create, fill and store one feature, and then reads the results
 * back with Rows through a search cursor. NetworkEditingTests.WhileAnswering runs the action while
 * answering the forms that match and collects the messages shown meanwhile, so an empty list means
 * nothing was reported. The "Host" collection keeps these tests from running in parallel with the
 * others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.Topology.Controls;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// Catchment calculation, catchment error checking and topology checking with its automatic
    /// fix on a HystemExtran 7 project: what the commands' clicks reach behind the licence check
    /// (see HystemExtranTests).
    /// </summary>
    [Collection("Host")]
    public class CatchmentCheckingTests
    {
        [Fact]
        public void TheCalculationWritesTheConnectedAreaToTheConnectionPoint()
        {
            using (var environment = new He7Environment())
            {
                // Each test opens its own named project; the using block disposes the environment
                // at the end.
                ICalveNia project = environment.CreateAndOpenProject("Calculation");
                IFogStructure structure = project.Structure;
                // two catchments (5000 and 2000 m²) connected to P1, none to P2
                AddCatchment(structure, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2050));
                AddCatchment(structure, "C2", He7Environment.Rectangle(1100, 2000, 1140, 2050));
                AddConnectionPoint(structure, "P1", 2010);
                AddConnectionPoint(structure, "P2", 2040);
                Connect(structure, "C1", "P1");
                Connect(structure, "C2", "P1");
                var messages = new List<string>();

                // CatchmentCalculationCommand's click: the calculation dialog, answered with "Calculate"
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "FOGHystemExtranCalculateAreaDialog",
                    form => ((Button)Find(form, "bttCalculate")).PerformClick(),
                    () => structure.Catchment.Calculate());

                Assert.Empty(messages);
                // C1 is 100 x 50 = 5000 m² and C2 is 40 x 50 = 2000 m², both connected to P1, so
                // P1 must total 7000 and P2, with no connection, 0.
                IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                // Areas are rounded to three decimals before comparing, and each point is keyed by
                // the element's ID field.
                Assert.Equal(new Dictionary<string, double> { { "P1", 7000.0 }, { "P2", 0.0 } },
                    Rows(points).ToDictionary(row => Convert.ToString(points.GetRowValue(row, points.Fields.IDFieldName)),
                        row => Math.Round(Convert.ToDouble(points.GetRowValue(row, HeStructureConstants.ConnectionPoints.TOTAL_AREA)), 3)));
            }
        }

        [Fact]
        public void TheErrorCheckingFindsAConnectionToAMissingConnectionPoint()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("ErrorChecking");
                IFogStructure structure = project.Structure;
                AddCatchment(structure, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2050));
                AddCatchment(structure, "C2", He7Environment.Rectangle(1100, 2000, 1140, 2050));
                AddConnectionPoint(structure, "P1", 2010);
                Connect(structure, "C1", "P1");
                // the fault: C2 is connected to a connection point that does not exist
                Connect(structure, "C2", "P9");
                var messages = new List<string>();

                // CatchmentErrorCheckingCommand's click: the checks dialog, answered with every check chosen
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "FogOldStyleValidationSettingsDialog", form =>
                {
                    // Every check is ticked, so the check for connections to missing connection
                    // points runs as well.
                    var items = (CheckedListBox)Find(form, "clbCheckingItems");
                    for (int i = 0; i < items.Items.Count; i++)
                    {
                        items.SetItemChecked(i, true);
                    }
                    ((Button)Find(form, "btnOK")).PerformClick();
                }, () => structure.Catchment.ErrorChecking.Check());

                // the summary names one item found, and the error layer shows that connection only
                string summary = Assert.Single(messages);
                // The single message must contain the found-items text formatted with a count of
                // 1.
                Assert.Contains(string.Format(FOG.Common.Properties.Resources.FOUND_ITEMS_TEMPLATE, 1), summary);
                IFogElement connections = structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
                // The error layer is found by its resource name; its definition expression becomes
                // the where clause, so only the connection rows the layer shows are read, and that
                // must be C2's alone.
                IFeatureLayer layer = FOG.Common.ApplicationContext.Current.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer)
                    .OfType<IFeatureLayer>().Single(l => l.Name == FOG.Project.DorneTia.Properties.Resources.VALIDATOR_INVALID_CONNECTIONS);
                IQueryFilter filter = new QueryFilterClass { WhereClause = ((IFeatureLayerDefinition)layer).DefinitionExpression };
                IFeature shown = Assert.Single(Rows(connections, filter).OfType<IFeature>());
                Assert.Equal("C2", connections.GetRowValue(shown, StructureConstants.ConnectionTable.CATCHMENT_ID));
            }
        }

        [Fact]
        public void TheTopologyCheckingFindsOverlappingCatchmentsAndTheFixRemovesTheOverlap()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Topology");
                IFogStructure structure = project.Structure;
                IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
                // C1 (100 x 100 m) and C2 (50 x 100 m) overlap on a strip of 20 x 100 m
                AddCatchment(structure, "C1", He7Environment.Rectangle(1000, 2000, 1100, 2100));
                // C1 is 100 x 100 = 10000 m² and C2 is 50 x 100 = 5000 m²; x from 1080 to 1100
                // gives the 20 x 100 = 2000 m² overlap.
                AddCatchment(structure, "C2", He7Environment.Rectangle(1080, 2000, 1130, 2100));

                var messages = new List<string>();
                // Starts true so the assertion after the dialog proves the checkbox was really
                // cleared.
                bool useCurrentExtent = true;

                // StartTopologyCheckingCommand's click: in the checking dialog a rule is added (in the rule dialog: no
                // overlaps among the catchments) and the whole project chosen
                NetworkEditingTests.WhileAnswering(messages, form => form is FogCatchmentTopologyCheckingDialog || form is FogCatchmentTopologyRuleDialog, form =>
                {
                    // One handler answers both dialogs: the rule dialog chooses the no-overlap
                    // rule type, names the rule, ticks the node whose Tag is the catchments'
                    // feature class and confirms; the checking dialog adds a rule, which opens the
                    // rule dialog, clears the current-extent box and starts.
                    if (form is FogCatchmentTopologyRuleDialog)
                    {
                        var types = (ComboBox)Find(form, "cmbRuleTypes");
                        types.SelectedItem = types.Items.Cast<IFogTopologyRuleTypeInfo>().Single(type => type.Type == FogTopologyRuleType.AREA_NO_OVERLAP);
                        Find(form, "txtRuleName").Text = "No overlaps";
                        ((TreeView)Find(form, "trvFeatureClasses")).Nodes.Cast<TreeNode>().SelectMany(group => group.Nodes.Cast<TreeNode>())
                            .First(node => node.Tag == catchments.ESRIFeatureClass).Checked = true;
                        ((Button)Find(form, "btnOK")).PerformClick();
                    }
                    else
                    {
                        ((ToolStrip)Find(form, "toolStrip1")).Items["btnAddRule"].PerformClick();
                        ((CheckBox)Find(form, "chbUseCurrentExtent")).Checked = false;
                        ((Button)Find(form, "btnStart")).PerformClick();
                    }
                }, () =>
                {
                    // Shown modally over the application window; it must close with OK, and its
                    // UseCurrentExtent is read before disposal.
                    using (var dialog = new FogCatchmentTopologyCheckingDialog(project))
                    {
                        Assert.Equal(DialogResult.OK, dialog.ShowDialog(FOG.Common.ApplicationContext.Current.ApplicationWnd));
                        useCurrentExtent = dialog.UseCurrentExtent;
                    }
                });
                Assert.False(useCurrentExtent);
                IFogTopology topology = structure.Topology;
                topology.Validate(null);

                // the error viewer lists the overlap; its OK (enabled while the project is edited) fixes it by the first
                // method, "add to biggest neighbour area"
                Assert.Empty(messages);
                // The viewer's OK works only during an edit session, so one is started on the
                // project's workspace first.
                var context = new FOG.Common.ApplicationContext(structure.Application);
                context.StartEditing(structure.Workspace);
                using (var viewer = new FogCatchmentTopologyErrorViewer(project))
                {
                    viewer.Show(FOG.Common.ApplicationContext.Current.ApplicationWnd);
                    var grid = (DataGridView)Find(viewer, "dgvErrors");
                    DataGridViewRow row = Assert.Single(grid.Rows.Cast<DataGridViewRow>());
                    // Column 3 holds the overlap as text in the current culture; it must be 2000
                    // m² within three decimals.
                    Assert.Equal(2000.0, double.Parse((string)row.Cells[3].Value, System.Globalization.CultureInfo.CurrentCulture), 3);
                    ((Button)Find(viewer, "btnOK")).PerformClick();
                    // After the fix the grid holds no error rows.
                    Assert.Equal(0, grid.Rows.Count);
                }
                // The edit session is ended before the areas are read back.
                context.StopEditing(structure.Workspace, true);

                // the strip stays with C1 and leaves C2; checked again, no overlap is left
                Assert.False(topology.Errors.HasErrors);
                // The 2000 m² strip already lies inside C1, which stays at 10000, while C2 shrinks
                // to 5000 - 2000 = 3000.
                Assert.Equal(new Dictionary<string, double> { { "C1", 10000.0 }, { "C2", 3000.0 } },
                    Rows(catchments).ToDictionary(row => Convert.ToString(catchments.GetRowValue(row, catchments.Fields.IDFieldName)),
                        row => Math.Round(((IArea)((IFeature)row).Shape).Area, 3)));
                // A second check over the fixed shapes confirms no overlap was left behind.
                topology.Validate(null);
                Assert.False(topology.Errors.HasErrors);
            }
        }

        private static Control Find(Form form, string name)
        {
            // Searches all nested controls, and Single throws unless exactly one control has the
            // name.
            return form.Controls.Find(name, true).Single();
        }

        private static void AddCatchment(IFogStructure structure, string id, IPolygon shape)
        {
            IFogElement catchments = structure[StructureConstants.Catchments.ELEMENT_NAME];
            Store(catchments, shape, StructureConstants.Catchments.CATCHMENT_ID, id);
        }

        /// <summary>
        /// A connection point: a line of 100 m at the height given.
        /// </summary>
        private static void AddConnectionPoint(IFogStructure structure, string id, double y)
        {
            IFogElement points = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
            // A horizontal 100 m line from x 1000 to 1100 at the given y, with its type field set
            // to 1.
            Store(points, He7Environment.Line(1000, y, 1100, y), StructureConstants.ConnectionPoints.CONNECTION_POINT_ID, id,
                HeStructureConstants.ConnectionPoints.TYPE, (short)1);
        }

        /// <summary>
        /// The row of the connection table connecting the catchment to the connection point.
        /// </summary>
        private static void Connect(IFogStructure structure, string catchmentId, string connectionPointId)
        {
            IFogElement connections = structure[StructureConstants.ConnectionTable.ELEMENT_NAME];
            // Every connection uses the same short vertical line; which catchment and point it
            // links is given by the id fields, and the dataset name field is set to the
            // catchments' DBName.
            Store(connections, He7Environment.Line(1050, 2025, 1050, 2010),
                StructureConstants.ConnectionTable.CATCHMENT_ID, catchmentId,
                StructureConstants.ConnectionTable.CONNECTION_POINT_ID, connectionPointId,
                HeStructureConstants.ConnectionTable.AREA_DATASET_NAME, structure[StructureConstants.Catchments.ELEMENT_NAME].DBName);
        }

        private static void Store(IFogElement element, IGeometry shape, params object[] fieldAndValue)
        {
            IFeature feature = element.ESRIFeatureClass.CreateFeature();
            feature.Shape = shape;
            // The arguments must come in pairs of field name and value, taken two at a time.
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                element.SetRowValue(feature, (string)fieldAndValue[i], fieldAndValue[i + 1]);
            }
            // Writes the feature only after all fields are set.
            feature.Store();
        }

        private static List<IRow> Rows(IFogElement element, IQueryFilter filter = null)
        {
            // ToList reads every row before the using block disposes the cursor, so the returned
            // list stays usable.
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, filter, false))
            {
                return cursor.Rows.ToList();
            }
        }
    }
}
