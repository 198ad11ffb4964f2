/*
 * Exercises the results side of a project from import to display. Each test opens a fresh project,
 * and LoadResult seeds two pipes, writes a small result database and imports it, so every later
 * step starts from a current result with known flows. AddFlowLayer and ResultGroup turn that
 * result into a dynamic flow layer inside the map's result group layer. The classification,
 * time-step and property-page tests inspect that layer through its renderer's intervals, and
 * DrawnClass draws one pipe onto a RecordingDisplay to learn which class symbol the pipe gets.
 * Tests that open windows call CloseForms last, so no form stays open into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.ProjectManagement;
using FOG.Project.Results.ResultLayers;
using Xunit;
using ApplicationContext = FOG.Common.ApplicationContext;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The results of a HystemExtran 7 project (an Extran result database of two pipes reported at
    /// 10:00 and 10:05) behind the licence check: the result manager's window, dynamic result
    /// layers and the time management.
    /// </summary>
    [Collection("Host")]
    public class ResultsTests
    {
        [Fact]
        public void TheResultManagerListsTheLoadedResultAndDeletesIt()
        {
            // Each test runs inside its own environment, which is disposed when the using block
            // ends. Tests in the "Host" collection do not run in parallel, so the forms found
            // through Application.OpenForms belong to the current test.
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Manager");
                // The manager returned by LoadResult already holds the imported result "Rain1" for
                // pipes R1 and R2.
                He7ResultManager manager = LoadResult(project);
                // The deletion below runs while this edit session is open. The session is stopped
                // with saving only after the assertions have checked the emptied pipe results.
                new ApplicationContext(project.Structure.Application).Editor.StartEditing(project.Structure.Workspace);

                // the result manager command's click
                manager.ShowManagerDialog();
                // ShowManagerDialog returns nothing to the test, so the dialog is found among the
                // open forms by its type name. Single fails if the dialog is missing or open
                // twice.
                Form dialog = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "FogResultManagerDialog");
                var grid = (DataGridView)dialog.Controls.Find("resultNamesGrid", true).Single();
                // There is one row per imported result. Its first cell is the checkbox, shown
                // ticked, and its second is the result name, which matches the file name
                // Rain1.idbf without its extension.
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(true, grid.Rows[0].Cells[0].Value);
                Assert.Equal("Rain1", grid.Rows[0].Cells[1].Value);

                // The delete button acts on the selected row, so the row is selected before the
                // click.
                grid.Rows[0].Selected = true;
                ((Button)dialog.Controls.Find("deleteButton", true).Single()).PerformClick();

                // After the deletion, three things must hold: the grid is empty, the manager
                // reports no simulation result, and the pipe results element holds no rows.
                Assert.Equal(0, grid.Rows.Count);
                Assert.False(manager.SimulationResultExists);
                Assert.True(project.Structure[StructureConstants.PipeResults.ELEMENT_NAME].IsEmpty);
                new ApplicationContext(project.Structure.Application).Editor.StopEditing(true);
                CloseForms();
            }
        }

        [Fact]
        public void ADynamicLayerOfThePipeFlowsIsClassifiedFromTheirValues()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Classes");
                He7ResultManager manager = LoadResult(project);

                // AddFlowLayer makes the registered flow layer visible with two class breaks and
                // builds it in the result group.
                IDynamicResultLayer layer = AddFlowLayer(manager);

                // the flows 250, 50 (R1) and 40, 60 (R2) l/s in two classes of two values each
                var renderer = (IValueClassBreaksRenderer)layer.DynamicValueBasedRenderer;
                // The four values sorted are 40, 50, 60 and 250. Two classes of two values each
                // put the break at 50, giving "40 - 50" and "50 - 250".
                Assert.Equal(new[] { "40 - 50", "50 - 250" }, Labels(renderer));
                CloseForms();
            }
        }

        [Fact]
        public void TheNextAndLastTimeStepMoveTheTimeAndTheDynamicLayerFollows()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Time");
                He7ResultManager manager = LoadResult(project);
                IDynamicResultLayer layer = AddFlowLayer(manager);
                ISimulationTimer timer = manager.SimulationTimer;
                // Time steps are whole seconds counted from DateTime's zero. The first reported
                // point, 10:00, is the start, and 10:05 comes 300 seconds later.
                long start = new DateTime(2020, 6, 1, 10, 0, 0).Ticks / TimeSpan.TicksPerSecond;
                Assert.Equal(start, timer.CurrentTimeStep);
                // At the first step R1 carries 250 l/s, so it is drawn with the upper class.
                Assert.Equal("50 - 250", DrawnClass(layer, project));

                // the next time step command's click, then the previous and the last one's
                timer.GoToNextTimeStep();
                // Moving the timer also moves the layer's data step. At 10:05 R1 carries 50 l/s,
                // which is drawn with the lower class "40 - 50".
                Assert.Equal(start + 300, timer.CurrentTimeStep);
                Assert.Equal(start + 300, layer.CurrentDataTimeStep);
                Assert.Equal("40 - 50", DrawnClass(layer, project));
                timer.GoToPreviousTimeStep();
                Assert.Equal(start, layer.CurrentDataTimeStep);
                // The result has only two steps, so the last step is the same as the next one:
                // start + 300.
                timer.GoToLastTimeStep();
                Assert.Equal(start + 300, timer.CurrentTimeStep);
                Assert.Equal(start + 300, layer.CurrentDataTimeStep);
                CloseForms();
            }
        }

        [Fact]
        public void DeletingALayerOfTheResultGroupRemovesItFromTheGroupNestedThere()
        {
            using (var environment = new He7Environment())
            {
                // This test loads no project data. The nested groups are built directly in the
                // default map, with "Results" holding "Flows", which holds the feature layer
                // "Flow".
                MapContext map = new ApplicationContext(environment.Host.Application).DefaultMapContext;
                IGroupLayer results = CartoUtils.CreateGroupLayer("Results", true, true);
                IGroupLayer flows = CartoUtils.CreateGroupLayer("Flows", true, true);
                flows.Add(new FeatureLayerClass { Name = "Flow" });
                results.Add((ILayer)flows);
                map.Map.AddLayer((ILayer)results);

                // DeleteLayer is given the outer group's name and the layer's name. The layer sits
                // one level deeper, inside "Flows", so it can only be removed if the search
                // descends into nested groups.
                map.DeleteLayer("Results", "Flow");

                // FindLayer, searching from the outer group, returns null once the layer has been
                // removed.
                Assert.Null(map.FindLayer(results, "Flow"));
            }
        }

        /// <summary>
        /// A manhole and two pipes, and the result database of a run: the flows of R1 (250, then
        /// 50 l/s) and R2 (40, then 60 l/s), imported by the result manager and made current.
        /// </summary>
        private static He7ResultManager LoadResult(ICalveNia project)
        {
            IFogStructure structure = project.Structure;
            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
            var edit = (IWorkspaceEdit)structure.Workspace;
            // The features are added in one edit session on the workspace and saved at its end.
            // This puts the pipes in the feature class before the result that names them is
            // imported.
            edit.StartEditing(false);
            // Manhole S1 is at (1000, 2000). R1 runs 50 units east from it, and R2 runs a further
            // 50 to (1100, 2000). The pipe IDs R1 and R2 are the names the result rows refer to.
            He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "S1");
            He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "R1");
            He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1050, 2000, 1100, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "R2");
            edit.StopEditing(true);

            // The result database file is written next to the project file.
            string folder = Path.GetDirectoryName(project.ProjectPath);
            string file = Path.Combine(folder, "Rain1.idbf");
            var db = new Evdania.Extran.Database.DirectDatabase();
            db.Create(file);
            // A single table holds one flow value per pipe name and point in time. The flows the
            // tests assert (250, 50, 40, 60) come from these rows.
            db.ExecuteDirectNonQuery("CREATE TABLE GANGLINIEROHR (NAME VARCHAR(40), ZEITPUNKT TIMESTAMP, ABFLUSS DOUBLE PRECISION)");
            db.Commit();
            // Each string is one row's values in column order: name, timestamp, flow. Each pipe
            // has two points, five minutes apart.
            foreach (string row in new[] { "'R1', '2020-06-01 10:00:00', 250.0", "'R1', '2020-06-01 10:05:00', 50.0",
                                           "'R2', '2020-06-01 10:00:00', 40.0", "'R2', '2020-06-01 10:05:00', 60.0" })
            {
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIEROHR VALUES (" + row + ")");
            }
            // The inserts are committed and the database is closed before the manager opens the
            // file for import.
            db.Commit();
            db.Close();

            // A computation folder is created and recorded in the project's metadata under
            // "Computation Path" before the import runs.
            Directory.CreateDirectory(Path.Combine(folder, "Computations"));
            project.Metadata.SetValue("Computation Path", Path.Combine(folder, "Computations"));
            var manager = (He7ResultManager)structure.Simulation.ResultManager;
            // The import must report success. Otherwise the test fails here rather than at a
            // later, less telling assertion.
            Assert.True(manager.ImportResult(file, new FOG.Project.Results.ResultImportOptions()).IsSuccessful);
            return manager;
        }

        /// <summary>
        /// The project's registered layer of the pipe flows, in two classes built from the values,
        /// shown by the result layer manager in the result group of the map; the extension
        /// environment that creates the layers is the one the HystemExtran extension registers
        /// when the host creates it.
        /// </summary>
        private static IDynamicResultLayer AddFlowLayer(He7ResultManager manager)
        {
            // The flow layer's registered info is looked up by FLOW_LAYER. Its visibility and a
            // legend of two class breaks are set before CreateLayers, which builds the layers from
            // these settings.
            var layers = (FogResultLayersManager)manager.ResultLayerManager;
            IFogResultLayerInfo info = layers.ResultLayers[He7ResultLayersManager.FLOW_LAYER];
            info.IsVisible = true;
            ((IFOGClassBreaksResultLayerLegend)info.Legend).ClassBreaksAmount = 2;
            layers.CreateLayers();
            // The test takes the result group's first layer as the flow layer just built.
            return (IDynamicResultLayer)ResultGroup(manager).get_Layer(0);
        }

        private static ICompositeLayer ResultGroup(He7ResultManager manager)
        {
            var layers = (FogResultLayersManager)manager.ResultLayerManager;
            // The group is found by the name the result layer manager gives it. NotNull reports a
            // missing group here, instead of a null reference failure later.
            var group = (ICompositeLayer)new ApplicationContext(manager.Project.Structure.Application).DefaultMapContext.FindGroupLayer(layers.ResultGroupLayerName);
            Assert.NotNull(group);
            return group;
        }

        [Fact]
        public void TheResultLayersCommandOffersTheExtranLayersAndShowsTheChosenOne()
        {
            using (var environment = new He7Environment())
            {
                He7ResultManager manager = LoadResult(environment.CreateAndOpenProject("Layers"));

                // The command is created and clicked through the helper the network editing tests
                // use.
                NetworkEditingTests.Click(environment, new Fog.HystemExtran.Extension.Results.ResultsLayersCommand());
                Form dialog = Application.OpenForms.Cast<Form>().Single(form => form.GetType().Name == "ResultLayersManagerDialog");
                var grid = (DataGridView)dialog.Controls.Find("dataGrid", true).Single();
                // The third column holds the layer names. Two layers are offered, water level then
                // flow rate, and the second row's tick box is set below.
                Assert.Equal(new[] { "Water level", "Flow rate Q" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[2].Value));
                // the flows ticked and shown
                grid.Rows[1].Cells[1].Value = true;
                ((Button)dialog.Controls.Find("buttonShowLayers", true).Single()).PerformClick();

                // Only the ticked flow layer is shown. The group holds exactly one layer, and it
                // is named FLOW_LAYER.
                ILayer shown = ResultGroup(manager).get_Layer(0);
                Assert.Equal(He7ResultLayersManager.FLOW_LAYER, shown.Name);
                Assert.Equal(1, ResultGroup(manager).Count);
                CloseForms();
            }
        }

        [Fact]
        public void AUniqueValuesLayerHasAClassForEachValueOfItsField()
        {
            using (var environment = new He7Environment())
            {
                He7ResultManager manager = LoadResult(environment.CreateAndOpenProject("Unique"));
                var layers = (FogResultLayersManager)manager.ResultLayerManager;
                // This unique values layer is defined in the test rather than taken from the
                // registered layers. It is built on the pipes element with value type UniqueValues
                // and no legend passed in.
                var info = new FogDynamicResultLayerConstructionParameters(new FogResultLayerFullName("Flows", "Flows", string.Empty, "l/s"),
                    StructureConstants.Pipes.ELEMENT_NAME, "Flows", 0, SimulationResultsValueType.UniqueValues, null) { IsVisible = true };
                layers.Add(info);
                layers.CreateLayers();

                // Same shows that the built layer keeps this very parameters object, so the legend
                // read from info is the layer's legend.
                Assert.Same(info, ((IDynamicResultLayer)ResultGroup(manager).get_Layer(0)).LayerInfo);
                // the flows 250, 50 (R1) and 40, 60 (R2) l/s, a class each
                Assert.Equal(new[] { "40", "50", "60", "250" }, Enumerable.Range(0, info.Legend.LegendItemsCount).Select(i => info.Legend[i].Label));
                CloseForms();
            }
        }

        [Fact]
        public void AUniqueValuesLayerOfATableFieldHasAClassForEachValue()
        {
            using (var environment = new He7Environment())
            {
                He7ResultManager manager = LoadResult(environment.CreateAndOpenProject("UniqueField"));
                var layers = (FogResultLayersManager)manager.ResultLayerManager;
                // The builder chain gives a standard layer on the pipes' feature class, with a
                // unique values legend taken from the pipe ID field.
                FogStandardResultLayerConstructionParameters info = FogResultLayerDefinitionBuilder.ForStandardLayer
                    .WithFullName(new FogResultLayerFullName("Pipes", "Pipes", string.Empty, string.Empty))
                    .BasedOnFeatureClass(StructureConstants.Pipes.ELEMENT_NAME)
                    .WithUniqueValueLegendBasedOnField(StructureConstants.Pipes.PIPE_ID).Build();
                info.IsVisible = true;
                layers.Add(info);
                layers.CreateLayers();

                Assert.Equal("Pipes", ResultGroup(manager).get_Layer(0).Name);
                // The legend has one class per distinct pipe ID in the table: R1 and R2.
                Assert.Equal(new[] { "R1", "R2" }, Enumerable.Range(0, info.Legend.LegendItemsCount).Select(i => info.Legend[i].Label));
                CloseForms();
            }
        }

        /// <summary>
        /// Reads every interval's label in interval order. The bounds and symbol, required as out
        /// arguments, are discarded.
        /// </summary>
        private static string[] Labels(IValueClassBreaksRenderer renderer)
        {
            return Enumerable.Range(0, renderer.IntervalCount).Select(i =>
            {
                double from, to;
                ISymbol symbol;
                string label;
                renderer.GetInterval(i, out from, out to, out symbol, out label);
                return label;
            }).ToArray();
        }

        /// <summary>
        /// The class the layer draws pipe R1 in: the label of the class whose symbol it draws with.
        /// </summary>
        private static string DrawnClass(IDynamicResultLayer layer, ICalveNia project)
        {
            // The active view's transformation is reused, with its visible bounds narrowed to x
            // 990 to 1040. That box reaches R1 (1000 to 1050) but ends before R2, which starts at
            // 1050.
            IDisplayTransformation transformation = new ApplicationContext(project.Structure.Application).MxDocument.ActiveView.ScreenDisplay.DisplayTransformation;
            transformation.VisibleBounds = He7Environment.Rectangle(990, 1990, 1040, 2010).Envelope;
            // Drawing goes to the recording display rather than the screen, so the symbol of each
            // drawn polyline is kept.
            var display = new RecordingDisplay { DisplayTransformation = transformation };
            ((ILayer)layer).Draw(esriDrawPhase.esriDPGeography, display, null);
            var renderer = (IValueClassBreaksRenderer)layer.DynamicValueBasedRenderer;
            // Single requires that exactly one line was drawn, meaning R1 alone fell inside the
            // bounds.
            ISymbol drawn = display.Drawn.Single();
            // The drawn symbol is matched by reference against each interval's symbol, and the
            // matching interval's label is returned. Single fails if no interval, or more than
            // one, holds that exact object.
            return Enumerable.Range(0, renderer.IntervalCount).Select(i =>
            {
                double from, to;
                ISymbol symbol;
                string label;
                renderer.GetInterval(i, out from, out to, out symbol, out label);
                return new { symbol, label };
            }).Single(c => ReferenceEquals(c.symbol, drawn)).label;
        }

        /// <summary>
        /// A display that keeps the symbol each line is drawn with.
        /// </summary>
        private sealed class RecordingDisplay : IDisplay
        {
            /// <summary>
            /// This holds the symbol from the most recent SetSymbol call. Each entry in Drawn is
            /// therefore whatever symbol was set before that polyline.
            /// </summary>
            private ISymbol m_symbol;

            /// <summary>
            /// The test reads this public list after drawing, one entry per polyline.
            /// </summary>
            public List<ISymbol> Drawn = new List<ISymbol>();

            public IDisplayTransformation DisplayTransformation { get; set; }

            /// <summary>
            /// There is no device context; the property always returns 0.
            /// </summary>
            public int hDC
            {
                get { return 0; }
            }

            public void SetSymbol(ISymbol sym)
            {
                m_symbol = sym;
            }

            /// <summary>
            /// Only polylines are recorded, so pipes are the only geometry that counts.
            /// </summary>
            public void DrawPolyline(IGeometry polylineGeometry)
            {
                Drawn.Add(m_symbol);
            }

            public void DrawPoint(IGeometry Point)
            {
            }

            public void DrawPolygon(IGeometry polygonGeometry)
            {
            }

            public void DrawMultipoint(IGeometry multipointGeometry)
            {
            }

            public void DrawText(IGeometry textGeometry, string textString)
            {
            }

            /// <summary>
            /// Starting and finishing a drawing do nothing here.
            /// </summary>
            public void StartDrawing(int hDC, short cacheID)
            {
            }

            public void FinishDrawing()
            {
            }
        }

        private static void CloseForms()
        {
            // The open forms are copied to an array first, because closing a form removes it from
            // Application.OpenForms while the collection is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
        }

        [Fact]
        public void TheTimeSeriesViewerToolShowsTheFlowsOfTheClickedPipe()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Viewer");
                He7ResultManager manager = LoadResult(project);

                // the pipe flows chosen in the result type combobox; what the tool's click on R1 reaches
                IFogTimeSeriesDescriptions types = project.Structure.SimulationTimeSeriesTypes;
                // The time series type whose object class is the pipes is made current. Single
                // fails if no type or several types match.
                types.CurrentIndex = Enumerable.Range(0, types.Count).Single(i => types[i].ObjectClassName == StructureConstants.Pipes.ELEMENT_NAME);
                // This call stands for the tool's click on R1, given its ID and the point (1025,
                // 2000) on it.
                manager.ShowTimeSeries(types.SelectedDescription, "R1", He7Environment.Point(1025, 2000));

                IFOGTimeSeriesViewer viewer = project.Structure.Simulation.TimeSeriesViewer;
                // Exactly one series is shown. Its ID joins the flow type's name and the pipe ID.
                IFOGTimeSeries series = viewer.CurrentData.GetItems().Single();
                Assert.Equal("Flow rate Q (R1)", series.ID);
                long start = new DateTime(2020, 6, 1, 10, 0, 0).Ticks / TimeSpan.TicksPerSecond;
                // Times use the same seconds as the timer: start and start + 300. The values are
                // R1's 250 and 50.
                Assert.Equal(new[] { (double)start, start + 300 }, new[] { series.GetTimeInSeconds(0), series.GetTimeInSeconds(1) });
                Assert.Equal(new[] { 250.0, 50.0 }, new[] { series.GetDataValue(0), series.GetDataValue(1) });
                // The viewer control displays the same data set object the viewer holds as its
                // current data.
                Assert.Same(viewer.CurrentData, viewer.Viewer.TimeSeriesDataSet);
                CloseForms();
            }
        }

        [Fact]
        public void TheDynamicLayersPropertyPageAppliesAnAddedClassToTheLayersRenderer()
        {
            using (var environment = new He7Environment())
            {
                IDynamicResultLayer layer = AddFlowLayer(LoadResult(environment.CreateAndOpenProject("Page")));

                // the layer's property sheet: the page set on the layer and shown, a class added, then applied
                using (var page = new Fog.HystemExtran.Extension.Customization.DynamicLayer.DynamicResultLayerPropertyPage())
                {
                    // The page receives its objects as a set holding the layer, which the page
                    // then edits.
                    ISet objects = new SetClass();
                    objects.Add(layer);
                    ESRI.ArcGIS.Framework.IComPropertyPage sheetPage = page;
                    sheetPage.SetObjects(objects);
                    // The page goes through SetObjects, Activate and Show before its add-row
                    // button is clicked.
                    sheetPage.Activate();
                    sheetPage.Show();
                    ((Button)page.Controls.Find("btnAddRow", true).Single()).PerformClick();
                    // Adding a row marks the page dirty. Apply then writes the classes to the
                    // layer's renderer.
                    Assert.True(sheetPage.IsPageDirty);
                    sheetPage.Apply();
                }
                // The added class follows the last break, 250, and has no upper bound. Its label
                // is "250- ", written exactly like that.
                Assert.Equal(new[] { "40 - 50", "50 - 250", "250- " }, Labels((IValueClassBreaksRenderer)layer.DynamicValueBasedRenderer));
                CloseForms();
            }
        }
    }
}
