/*
 * Runs the 2D flooding commands and tools against a freshly created project inside a host
 * environment and checks what each one leaves behind: features, map layers, files or message
 * texts. Each test builds its input with the private helpers. Edit wraps direct geometry writes in
 * a workspace edit; AddBoundary, AddManhole, Donut and AddRow create the model inputs; CreateModel
 * writes a generated model into the 2D workspace. Commands are then clicked through the
 * environment. WhileAnswering answers the dialogs they raise and collects every other message box.
 * WaitFor pumps the message loop while background work finishes. Message lists are compared
 * exactly, so any unexpected message box fails the test that raised it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Structure;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7;
using FOG.Project.ProjectManagement;
using Xunit;
using Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The 2D flooding commands and tools of 008 on a HystemExtran 7 project with the 2D plug-in
    /// (018), clicked just behind the licence check, their dialogs answered as a user does: the
    /// inlet tool, the geometry check, the 2D simulation and its results, the laser-scan clipper,
    /// the process window and the splitting of ground class areas with holes.
    /// </summary>
    [Collection("Host")]
    public class Flooding2DResultsTests
    {
        [Fact]
        public void ANewProjectHasTheDefault2DGroundAndSegmentClasses()
        {
            // The environment sits in a using block, so it is disposed even when an assertion
            // throws. The name given to Open names the project it creates.
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Defaults");

                IFogElement groundClasses = structure[Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME];
                IFogElement segmentClasses = structure[Flooding2DStructureConstants.SegmentClass.ELEMENT_NAME];
                // Each ID is converted to int before comparing, so the check does not depend on
                // the numeric type the field stores. Contains needs only the default class among
                // the rows, so extra classes do not fail it.
                Assert.Contains(Flooding2DStructureConstants.Groundclasses.DEFAULT_CLASS, HeImportTests.Rows(groundClasses).Select(row => Convert.ToInt32(groundClasses.GetRowValue(row, Flooding2DStructureConstants.Groundclasses.ID))));
                // Only the closed default segment class is checked here. The open default is the
                // one AddBoundary writes onto boundaries in the other tests.
                Assert.Contains(Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_CLOSED, HeImportTests.Rows(segmentClasses).Select(row => Convert.ToInt32(segmentClasses.GetRowValue(row, Flooding2DStructureConstants.SegmentClass.ID))));
            }
        }

        [Fact]
        public void TheSimulationParametersCommandOpensTheManagerOnTheExtranParameterSets()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Parameters");
                ICommand command = new FOG.Project.HystemExtran7.Commands.SimulationParametersCommand();
                // The dialog is looked up in OpenForms after Click returns, so the command leaves
                // its window open rather than blocking. Single fails when there is no such dialog
                // or more than one.
                environment.Click(command);

                var window = System.Windows.Forms.Application.OpenForms.OfType<FOG.Project.SpecificObjects.Parameters.FogMultipleParameterSetsDialog>().Single();
                Assert.Equal(He7StructureConstants.ExtranParameterSets.ELEMENT_NAME, window.SelectedElementName);
                // Closing the dialog removes it from OpenForms, so the later Single lookup of the
                // same dialog type in the simulation test still finds exactly one.
                window.Close();
            }
        }

        [Fact]
        public void TheInletToolPlacesAnInletWhereTheMapIsClicked()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Inlet");
                IFogElement inlets = structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                AddLayer(structure, inlets);
                var tool = new Fog.HystemExtran.Flooding2D.Extension.Model.CreateInletTool();
                // This context is used only to turn map coordinates into screen pixels for the
                // mouse events sent to the tool.
                var context = new FOG.Common.ApplicationContext(Application(environment));

                // in an edit session of the host's editor, as the tool asks
                List<string> messages = null;
                // messages stays null until the inner call returns. If the session throws first,
                // the exception ends the test before the assertions read it.
                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    // Clicking activates the tool through the environment. The mouse events below
                    // then go straight to the tool's handlers with pixel coordinates, not through
                    // a window.
                    Click(environment, tool);
                    messages = WhileAnswering(form => false, form => { }, () =>
                    {
                        // The map point is rounded to whole screen pixels, so the placed point can
                        // miss (1100, 2050) by up to a pixel's width in map units. That is why the
                        // X and Y assertions use precision 0, which rounds both values to whole
                        // units before comparing.
                        System.Drawing.Point mouse = context.DefaultMapContext.GetMouseCoordFromMapPoint(Environment.Point(1100, 2050));
                        tool.OnMouseMove(0, 0, mouse.X, mouse.Y);
                        // Button 1 with shift 0 is a plain left click in the tool mouse-event
                        // convention. The move before it mirrors a user hovering before clicking.
                        tool.OnMouseDown(1, 0, mouse.X, mouse.Y);
                    });
                });

                // Any message box raised during placement lands in messages. Joining them with
                // newlines puts every text into the failure report.
                Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
                // The inlet class starts empty here, so a count of exactly one shows that a single
                // click stores a single feature.
                Assert.Equal(1, inlets.RowCount);
                // GetFeature(1) relies on the only stored feature getting object ID 1 in the
                // otherwise empty class.
                var inlet = (IPoint)inlets.ESRIFeatureClass.GetFeature(1).Shape;
                // within a pixel of the click
                Assert.Equal(1100.0, inlet.X, 0);
                Assert.Equal(2050.0, inlet.Y, 0);
                // The ID field is read with the element's own ID field name. A non-empty value
                // shows the tool fills the identifier as well as the shape.
                Assert.False(string.IsNullOrEmpty(Convert.ToString(inlets.GetRowValue(inlets.ESRIFeatureClass.GetFeature(1), inlets.Fields.IDFieldName))));
            }
        }

        [Fact]
        public void TheInletToolPlacesAnInletOnTheCornerItSnapsTo()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "InletSnap");
                IFogElement inlets = structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                IFogElement buildings = structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
                AddLayer(structure, inlets);
                // The building is stored in a workspace edit before the editor session opens, so
                // its corner vertices exist when the snap agent is created.
                Edit(structure, () => Environment.AddFeature(buildings.ESRIFeatureClass, Environment.Rectangle(1100, 2050, 1120, 2070)));
                var tool = new Fog.HystemExtran.Flooding2D.Extension.Model.CreateInletTool();
                var context = new FOG.Common.ApplicationContext(Application(environment));
                // snapping to the corners of the buildings, as set in the editor's snapping window
                new FOG.Common.ArcGisSystem.FogSnappingEnvironment(context).CreateFeatureSnapAgent(buildings.ESRIFeatureClass, esriGeometryHitPartType.esriGeometryPartVertex);

                List<string> messages = null;
                DigitisingToolsTests.Session(environment, structure, () =>
                {
                    Click(environment, tool);
                    messages = WhileAnswering(form => false, form => { }, () =>
                    {
                        // a few pixels beside the building's corner
                        System.Drawing.Point mouse = context.DefaultMapContext.GetMouseCoordFromMapPoint(Environment.Point(1100, 2050));
                        // Screen Y grows downward, so X − 3 and Y + 3 put the pointer left of and
                        // below the corner on the map. Without snapping the inlet would land off
                        // the corner by about three pixels' width.
                        tool.OnMouseMove(0, 0, mouse.X - 3, mouse.Y + 3);
                        tool.OnMouseDown(1, 0, mouse.X - 3, mouse.Y + 3);
                    });
                });

                Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
                // where the preview showed it: on the corner
                var inlet = (IPoint)inlets.ESRIFeatureClass.GetFeature(1).Shape;
                // Rounding to three decimals demands the corner itself, much tighter than the
                // whole-unit tolerance of the unsnapped test. Only snapping can meet it.
                Assert.Equal(new[] { 1100.0, 2050.0 }, new[] { Math.Round(inlet.X, 3), Math.Round(inlet.Y, 3) });
            }
        }

        [Fact]
        public void TheGeometryCheckFindsHolesOutliersAndManholesInsideBuildings()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Validate");
                Edit(structure, () =>
                {
                    // The model boundary spans x 1000 to 1200 and y 2000 to 2100. The buildings,
                    // area and manhole below are placed relative to it.
                    AddBoundary(structure, 1000, 2000, 1200, 2100);
                    IFogElement buildings = structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
                    // one building inside the model, one reaching out of it
                    Environment.AddFeature(buildings.ESRIFeatureClass, Environment.Rectangle(1050, 2040, 1070, 2060));
                    // This building runs from x 1190 to 1210 and so crosses the boundary's right
                    // edge at 1200. That makes it the single outlier. The first building lies
                    // fully inside.
                    Environment.AddFeature(buildings.ESRIFeatureClass, Environment.Rectangle(1190, 2040, 1210, 2060));
                    // a ground class area with a hole
                    IFogElement areas = structure[Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME];
                    // The donut spans 1100 to 1150 by 2010 to 2030, with its hole at 1120–1130 by
                    // 2015–2025. It is stored with ground class 1.
                    Environment.AddFeature(areas.ESRIFeatureClass, Donut(1100, 2010, 1150, 2030),
                        Field(areas, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS), 1);
                    // a coupled manhole in the first building
                    AddManhole(structure, "M1", 1060, 2050, true);
                });

                // Only the topology identifier form is answered, through its accept button. Every
                // other window, including the summary message box, ends up in messages.
                var messages = WhileAnswering(form => form is CalveNia.HE7Flooding2D.TopologyTools.IncorrectTopologyIdentifierForm,
                    form => form.AcceptButton.PerformClick(),
                    () => Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Model.ValidateGeometriesCommand()));

                // The three counts of one match the faults built above: the donut, the building
                // crossing x 1200, and manhole M1 at (1060, 2050), which lies inside the first
                // building's 1050–1070 by 2040–2060.
                Assert.Equal(new[] { "Donuts found: 1\nOutliers found: 1\nInside buildings found: 1\nError layers have been loaded" }, messages);
            }
        }

        [Fact]
        public void GroundClassAreasWithHolesAreSplitIntoAreasWithoutHoles()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Donut");
                IFogElement areas = structure[Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME];
                // Ground class 3 differs from the default, so the assertion on each piece proves
                // the split copies the attribute rather than filling in a default.
                Edit(structure, () => Environment.AddFeature(areas.ESRIFeatureClass, Donut(1100, 2010, 1150, 2030),
                    Field(areas, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS), 3));

                // in an edit session of the host's editor, as the command asks
                var messages = WhileAnswering(form => false, form => { },
                    () => DigitisingToolsTests.Session(environment, structure, () => Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Tools.SplitDonutGroundclassAreasCommand())));

                Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
                var pieces = new List<IPolygon4>();
                // A null filter returns every feature of the class. The using block disposes the
                // cursor before the pieces are checked.
                using (var cursor = FOGCursor.MakeSearchCursor(areas.ESRIFeatureClass, null, false))
                {
                    foreach (IFeature area in cursor.Features)
                    {
                        Assert.Equal(3, areas.GetNullableRowValue<int>(area, Flooding2DStructureConstants.GroundclassAreas.GROUND_CLASS));
                        // ShapeCopy gives a geometry independent of the feature, so the pieces
                        // stay usable after the cursor is disposed.
                        pieces.Add((IPolygon4)area.ShapeCopy);
                    }
                }
                // two pieces without holes, together the donut's area (50 x 20 less the 10 x 10 hole)
                Assert.Equal(2, pieces.Count);
                Assert.All(pieces, piece => Assert.False(GeometryUtils.IsDonut(piece)));
                // A count of two with no holes, summing to 900, shows the donut was replaced
                // rather than kept beside its pieces: 50 × 20 = 1000, less the 10 × 10 hole. The
                // tolerance is three decimal places.
                Assert.Equal(900.0, pieces.Sum(piece => ((IArea)piece).Area), 3);
            }
        }

        [Fact]
        public void TheSimulation2DRunsFromTheParameterSetsAndItsResultIsLoaded()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Simulation");
                Edit(structure, () =>
                {
                    AddBoundary(structure, 1000, 2000, 1200, 2100);
                    // The manhole at x 1025 falls in the first model cell, x 1000 to 1050, which
                    // CreateModel gives ID 1. That is the cell the assertions read at the end.
                    AddManhole(structure, "M1", 1025, 2050, true);
                    // a ten minute Extran run, and the 2D run on model "M" coupled to it, output every 5 minutes
                    IFogElement extran = structure[He7StructureConstants.ExtranParameterSets.ELEMENT_NAME];
                    // AddRow takes alternating logical field names and values. This Extran set
                    // runs ten minutes from 08:00, and the 2D set refers to it by its ID, E1.
                    AddRow(extran, He7StructureConstants.ExtranParameterSets.EXTRAN_PARAM_ID, "E1",
                        He7StructureConstants.ExtranParameterSets.SIMULATION_START, new DateTime(2026, 1, 1, 8, 0, 0),
                        He7StructureConstants.ExtranParameterSets.SIMULATION_END, new DateTime(2026, 1, 1, 8, 10, 0),
                        He7StructureConstants.ExtranParameterSets.HYSTEM_PARAMETER_SET, "H1");
                    // Model directory M matches the model CreateModel writes below. With an output
                    // step of 5.0 over the ten-minute run, the steps fall at 0, 5 and 10 minutes:
                    // 10 / 5 + 1 = 3 outputs.
                    AddRow(structure[Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME],
                        Flooding2DStructureConstants.Simulation2DParameterSet.NAME, "S1",
                        Flooding2DStructureConstants.Simulation2DParameterSet.MODEL_DIRECTORY, "M",
                        Flooding2DStructureConstants.Simulation2DParameterSet.RESULT_DIRECTORY, "R",
                        Flooding2DStructureConstants.Simulation2DParameterSet.EXTRAN_PARAMETER_SET, "E1",
                        Flooding2DStructureConstants.Simulation2DParameterSet.MINIMUM_EXCHANGE_TIMESTEP, 0.5,
                        Flooding2DStructureConstants.Simulation2DParameterSet.MAXIMUM_EXCHANGE_TIMESTEP, 5.0,
                        Flooding2DStructureConstants.Simulation2DParameterSet.START_2D_LATER, false,
                        Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEPS_ACTIVE, true,
                        Flooding2DStructureConstants.Simulation2DParameterSet.OUTPUT_TIMESTEP, 5.0);
                });
                // The model is created after the workspace edit has been saved, because the export
                // reads the stored boundary and manhole, and CreateModel opens its own shapefile
                // edit.
                CreateModel(structure, "M");

                var messages = new List<string>();
                // the 2D simulation's parameter set opens; its start button; the question whether to load the
                // result answered with Yes, the result's dialog with OK
                NetworkEditingTests.WhileAnswering(messages, form => form is CalveNia.HE7Flooding2D.ShapefileProcessing.LoadResultShapefileForm || YesButton(form) != null, form =>
                {
                    if (YesButton(form) != null)
                    {
                        messages.Add("asked: " + ExtensionTests.MessageText(form));
                        YesButton(form).PerformClick();
                    }
                    else
                    {
                        form.AcceptButton.PerformClick();
                    }
                }, () =>
                {
                    Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Simulation.StartSimulationCommand());
                    // StartSimulationCommand must leave exactly one parameter-sets dialog open.
                    // Its start button is pressed in code, as a user would.
                    Form parameters = System.Windows.Forms.Application.OpenForms.OfType<FOG.Project.SpecificObjects.Parameters.FogMultipleParameterSetsDialog>().Single();
                    // Descendants walks the whole control tree because the button may sit inside
                    // nested containers. Single fails if the name is missing or occurs twice.
                    var start = (Button)Descendants(parameters).Single(control => control.Name == "buttonSimulation");
                    // Enabled is checked first because PerformClick does nothing on a disabled
                    // button, which would otherwise surface only as the wait timing out.
                    Assert.True(start.Enabled);
                    start.PerformClick();
                    // The run goes on after the click returns. WaitFor pumps messages until a
                    // result group exists or a minute passes; on timeout ResultGroup returns null
                    // and the cast below yields null.
                    WaitFor(() => ResultGroup(structure) != null);
                    parameters.Close();
                });

                Assert.Equal(new[] { "asked: Question load results" }, messages);
                var result = (ICompositeLayer)ResultGroup(structure);
                // The result group holds the maximum water level layer first and a group of
                // per-step layers second, in that order.
                Assert.Equal("Max waterlevel", result.get_Layer(0).Name);
                var steps = (ICompositeLayer)result.get_Layer(1);
                // 08:00, 08:05 and 08:10, the last one shown
                Assert.Equal(3, steps.Count);
                Assert.True(steps.get_Layer(2).Visible);
                // in the manhole's cell the water rises from the ground (level 10)
                IFeatureClass cells = ((IFeatureLayer)steps.get_Layer(2)).FeatureClass;
                // The first feature returned must be cell 1, the one holding the coupled manhole.
                // The ID assertion confirms the cursor's order before the water levels are read.
                IFeature cell = cells.Search(null, false).NextFeature();
                Assert.Equal(1, Convert.ToInt32(cell.get_Value(cells.FindField("ID"))));
                // WL_0, at the first output time, equals the cells' ground level of 10 from
                // CreateModel. WL_2, at the third output time, lies above it, so water has come up
                // out of the manhole.
                Assert.Equal(10.0, Convert.ToDouble(cell.get_Value(cells.FindField("WL_0"))), 6);
                Assert.True(Convert.ToDouble(cell.get_Value(cells.FindField("WL_2"))) > 10.0);
            }
        }

        [Fact]
        public void TheTimeStepsOfAResultBecomeImagesAndAMovie()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Movie");
                // a loaded result's time steps: three layers in their group
                IFogElement boundaries = structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];
                // All three step layers show the same boundaries' class. Only the number of layers
                // in the group matters for the images and frames counted below.
                IGroupLayer steps = CartoUtils.CreateGroupLayer("Grouplayer name timesteps", false, true);
                for (int i = 0; i < 3; i++)
                {
                    steps.Add(CartoUtils.CreateFeatureLayer("step " + i, boundaries.ESRIFeatureClass));
                }
                ((IMxDocument)structure.Application.Document).FocusMap.AddLayer(steps);
                // The animation form is pointed at this folder, and the assertions list the PNG
                // files found there afterwards.
                string images = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, "movie_images");

                // both dialogs confirmed with what they offer, the animation's pointed at the images
                var messages = WhileAnswering(form => form is CalveNia.HE7Flooding2D.ShapefileProcessing.CreateMovieForm
                                                      || form is CalveNia.HE7Flooding2D.ShapefileProcessing.GenerateAnimationForm, form =>
                {
                    if (form is CalveNia.HE7Flooding2D.ShapefileProcessing.GenerateAnimationForm)
                    {
                        // Descendants yields the form first and then its controls depth-first, so
                        // this fills the first TextBox in that order.
                        Descendants(form).OfType<TextBox>().First().Text = images;
                    }
                    // Both forms are confirmed with their accept button. The movie form is
                    // accepted with whatever it offers.
                    form.AcceptButton.PerformClick();
                }, () =>
                {
                    Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Results.ExportMovieCommand());
                    Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Results.GenerateAnimationCommand());
                });

                Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
                // Directory.GetFiles does not guarantee an order, so names are sorted before
                // comparing. There is one PNG per step layer, numbered from 0.
                Assert.Equal(new[] { "timestep_0.png", "timestep_1.png", "timestep_2.png" }, Directory.GetFiles(images).Select(Path.GetFileName).OrderBy(file => file));
                byte[] movie = File.ReadAllBytes(Path.Combine(Fog2DStructureContext.Instance.Workspace2D, "movie.avi"));
                // an AVI of the three frames
                Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(movie, 0, 4));
                // The four-byte integer at byte offset 48 of the file must equal the three step
                // layers.
                Assert.Equal(3, BitConverter.ToInt32(movie, 48));
                // the layers shown as before
                Assert.False(steps.Visible);
            }
        }

        [Fact]
        public void AModelWithoutItsPolygFileIsLoadedWithAWarningAndKeepsItsProjection()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "NoPolyg");
                Edit(structure, () => AddBoundary(structure, 1000, 2000, 1200, 2100));
                CreateModel(structure, "M");
                // The model folder is named by the model name plus "_model", as CreateModel writes
                // it. Only polyg.xml is removed; table.xml, city.xml and the cell shapefile stay.
                string polyg = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, "M_model", "polyg.xml");
                File.Delete(polyg);

                // the load dialog confirmed with the model it offers
                var messages = WhileAnswering(form => form is CalveNia.HE7Flooding2D.ShapefileProcessing.LoadModelShapefileForm,
                    form => form.AcceptButton.PerformClick(),
                    () => new CalveNia.HE7Flooding2D.ShapefileProcessing.ShapefileLoader().LoadModelShapefileToGroupLayer("M"));

                // The warning carries the full path of the missing file and is the only message
                // box raised.
                Assert.Equal(new[] { "Coordinate system not specified: " + polyg }, messages);
                IMap map = ((IMxDocument)structure.Application.Document).FocusMap;
                // Single requires exactly one top-level layer with this group name in the focus
                // map.
                var models = (ICompositeLayer)Enumerable.Range(0, map.LayerCount).Select(i => map.get_Layer(i)).Single(layer => layer.Name == "Group layer 2D models");
                var cells = (IFeatureLayer)models.get_Layer(0);
                // The four cells are the ones CreateModel wrote, so the model loads fully despite
                // the warning.
                Assert.Equal(4, cells.FeatureClass.FeatureCount(null));
                // The shapefile was created with the environment's spatial reference. Matching
                // factory codes show the loader takes the projection from the shapefile itself
                // when polyg.xml is absent.
                Assert.Equal(Environment.SpatialReference.FactoryCode, ((IGeoDataset)cells.FeatureClass).SpatialReference.FactoryCode);
            }
        }

        [Fact]
        public void LaserScanPointsAreClippedToTheModelInTheProcessWindow()
        {
            using (var environment = new Environment())
            {
                IFogStructure structure = Open(environment, "Clip");
                Edit(structure, () => AddBoundary(structure, 1000, 2000, 1200, 2100));
                string scans = Path.Combine(Path.GetDirectoryName(structure.Project.ProjectPath), "Scans");
                Directory.CreateDirectory(scans);
                // Against the boundary 1000–1200 by 2000–2100, the first and third points lie
                // inside and the second, at x 1300, lies outside.
                File.WriteAllLines(Path.Combine(scans, "tile.xyz"), new[] { "1050 2050 11.5", "1300 2050 12.0", "1199 2001 11.0" });

                // the process window opened first, as a user watching the run does
                Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Tools.ProgressManagerCommand());
                Form window = Fog2DStructureContext.Instance.ProcessManagerWindow;
                // The process window is opened through its command and checked visible before the
                // clip starts, so it is already running when the clipper reports.
                Assert.True(window.Visible);

                string clipped = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, "elevation_clipped", "clipped.xyz");
                var messages = new List<string>();
                // the folder of the scans chosen, the output folder's name kept
                NetworkEditingTests.WhileAnswering(messages, form => form is CalveNia.HE7Flooding2D.LaserscanTools.ClipLaserscanDataToModelBoundaryForm, form =>
                {
                    Descendants(form).OfType<TextBox>().First().Text = scans;
                    form.AcceptButton.PerformClick();
                }, () =>
                {
                    Click(environment, new Fog.HystemExtran.Flooding2D.Extension.Tools.LaserscanClipCommand());
                    // the clipper runs beside the program; the window reports its end
                    WaitFor(() => messages.Count > 0);
                });

                Assert.Equal(new[] { "Ready clipping elevation data" }, messages);
                // The inside points come back in input order, with 11.0 written as "11". So the
                // clipper writes the values out again rather than copying the lines verbatim.
                Assert.Equal(new[] { "1050 2050 11.5", "1199 2001 11" }, File.ReadAllLines(clipped));
                // Hide keeps the form that the shared context instance holds. Closing a non-modal
                // form would dispose it.
                window.Hide();
            }
        }

        /// <summary>
        /// A new project, opened as the repository opens it (its map document's layers in the map),
        /// with the 2D plug-in the installation offers (the started extension's configuration manager
        /// collected it) and its default data.
        /// </summary>
        private static IFogStructure Open(Environment environment, string name)
        {
            // Nothing beyond CreateAndOpenProject happens here. The plug-in and its default rows
            // come from that call.
            IFogStructure structure = environment.CreateAndOpenProject(name).Structure;
            return structure;
        }

        /// <summary>
        /// A generated 2D model as the model generator leaves it in the 2D workspace: the model
        /// definition's files and the shapefile of the cells (four 50 x 100 m cells on ground level 10).
        /// </summary>
        private static void CreateModel(IFogStructure structure, string name)
        {
            // The export dialog is answered through its btnOk button, searched through all child
            // controls. Export is passed as a method group and runs while dialogs are answered.
            var messages = WhileAnswering(form => form is CalveNia.HE7Flooding2D.Export.ExportModelDefinitionDialog,
                form => form.Controls.Find("btnOk", true).OfType<Button>().Single().PerformClick(),
                new CalveNia.HE7Flooding2D.Export.ModelDefinitionExportManager(structure).Export);
            Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
            // Exactly one definition folder must exist in the 2D workspace, which limits each test
            // to a single CreateModel call.
            string definition = Directory.GetDirectories(Fog2DStructureContext.Instance.Workspace2D, "*_definition").Single();
            string model = Path.Combine(Fog2DStructureContext.Instance.Workspace2D, name + "_model");
            Directory.CreateDirectory(model);
            foreach (string file in new[] { "polyg.xml", "table.xml", "city.xml" })
            {
                // The three definition files are copied into the model folder. File.Copy throws if
                // a target already exists, so the model name must be new.
                File.Copy(Path.Combine(definition, file), Path.Combine(model, file));
            }
            // A shapefile workspace on the model folder, with a class named like the folder,
            // reproduces the generator's layout. The edit is saved at the end with
            // StopEditing(true).
            var shapes = (IWorkspace)new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass().OpenFromFile(model, 0);
            var edit = (IWorkspaceEdit)shapes;
            edit.StartEditing(false);
            IFeatureClass cells = GdbUtils.CreateFeatureClass(shapes, name + "_model", esriGeometryType.esriGeometryPolygon, Environment.SpatialReference,
                new[] { GdbUtils.CreateField("ID", "ID", esriFieldType.esriFieldTypeInteger, 0, null, true),
                        GdbUtils.CreateField("Z", "Z", esriFieldType.esriFieldTypeDouble, 0, null, true),
                        GdbUtils.CreateField("GROUNDTYPE", "GROUNDTYPE", esriFieldType.esriFieldTypeInteger, 0, null, true) });
            for (int i = 0; i < 4; i++)
            {
                // Cell i spans x 1000 + 50i to 1050 + 50i: i = 0 gives 1000–1050 and i = 3 gives
                // 1150–1200. The four cells tile the 1000–1200 by 2000–2100 boundary, with IDs 1
                // to 4, ground level 10 and ground type 1.
                Environment.AddFeature(cells, Environment.Rectangle(1000 + 50 * i, 2000, 1050 + 50 * i, 2100), "ID", i + 1, "Z", 10.0, "GROUNDTYPE", 1);
            }
            edit.StopEditing(true);
        }

        /// <summary>
        /// Even positions hold logical field names and odd positions their values. SetRowValue maps
        /// the names, unlike AddFeature, which needs the ESRI names from Field. An odd-length list
        /// throws on the missing value, and the row is stored once, after all fields are set.
        /// </summary>
        private static void AddRow(IFogElement element, params object[] fieldAndValue)
        {
            IRow row = element.ESRITable.CreateRow();
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                element.SetRowValue(row, (string)fieldAndValue[i], fieldAndValue[i + 1]);
            }
            row.Store();
        }

        /// <summary>
        /// The group a loaded 2D result stands in, inside the map's group of 2D results.
        /// </summary>
        private static ILayer ResultGroup(IFogStructure structure)
        {
            // Only top-level layers are searched. A layer with the right name counts only if it is
            // a composite with at least one child; otherwise the result is null, which WaitFor
            // keeps polling.
            IMap map = ((IMxDocument)structure.Application.Document).FocusMap;
            for (int i = 0; i < map.LayerCount; i++)
            {
                var results = map.get_Layer(i) as ICompositeLayer;
                if (map.get_Layer(i).Name == "Group layer 2D results" && results != null && results.Count > 0)
                {
                    return results.get_Layer(0);
                }
            }
            return null;
        }

        private static Button YesButton(Form form)
        {
            // Ampersands are stripped so a mnemonic caption such as "&Yes" matches. Only the
            // form's direct child buttons are searched, and the result is null when none matches.
            return form.Controls.OfType<Button>().FirstOrDefault(button => button.Text.Replace("&", "") == "Yes");
        }

        private static void AddLayer(IFogStructure structure, IFogElement element)
        {
            ((IMxDocument)structure.Application.Document).FocusMap.AddLayer(CartoUtils.CreateFeatureLayer(element.LayerName, element.ESRIFeatureClass));
        }

        private static void AddBoundary(IFogStructure structure, double xMin, double yMin, double xMax, double yMax)
        {
            IFogElement boundaries = structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];
            // The boundary is named B1 and given the open default segment class. Its corners are
            // the given minimum and maximum coordinates.
            Environment.AddFeature(boundaries.ESRIFeatureClass, Environment.Rectangle(xMin, yMin, xMax, yMax),
                Field(boundaries, Flooding2DStructureConstants.Boundaries.NAME), "B1",
                Field(boundaries, Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS), Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_OPEN);
        }

        private static void AddManhole(IFogStructure structure, string id, double x, double y, bool coupled)
        {
            IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
            // The manhole's top and surface levels are 12 and its bottom level 10. Coupling is
            // written as 1 or 0 from the flag, with the sewer network type and an outflow limit of
            // 50.
            Environment.AddFeature(manholes.ESRIFeatureClass, Environment.Point(x, y),
                Field(manholes, StructureConstants.Manholes.MANHOLE_ID), id,
                Field(manholes, StructureConstants.Manholes.TOP_LEVEL), 12.0,
                Field(manholes, StructureConstants.Manholes.BOTTOM_LEVEL), 10.0,
                Field(manholes, He7StructureConstants.Manholes.COUPLING_ENABLED), (short)(coupled ? 1 : 0),
                Field(manholes, He7StructureConstants.Manholes.NETWORK_TYPE), (short)He7StructureConstants.Manholes.CouplingNetworkType.Sewer,
                Field(manholes, He7StructureConstants.Manholes.SURFACE_LEVEL), 12.0,
                Field(manholes, He7StructureConstants.Manholes.SURFACE_AREA), 1.0,
                Field(manholes, He7StructureConstants.Manholes.PLANNING_STATE), (short)1,
                Field(manholes, FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT), (short)0,
                Field(manholes, He7StructureConstants.Manholes.Q_MAX_TO_SEWER), 50.0);
        }

        /// <summary>
        /// A rectangle with a 10 x 10 hole in its middle.
        /// </summary>
        private static IPolygon Donut(double xMin, double yMin, double xMax, double yMax)
        {
            IPolygon outer = Environment.Rectangle(xMin, yMin, xMax, yMax);
            // The hole is centred on the rectangle's midpoint, so the rectangle must exceed 10 in
            // both directions. For (1100, 2010, 1150, 2030) the centre is (1125, 2020) and the
            // hole runs 1120–1130 by 2015–2025.
            double x = (xMin + xMax) / 2, y = (yMin + yMax) / 2;
            IPolygon hole = Environment.Rectangle(x - 5, y - 5, x + 5, y + 5);
            // Subtracting the inner rectangle leaves a polygon with an interior ring, which is
            // what the geometry check counts and the split removes.
            return (IPolygon)((ITopologicalOperator)outer).Difference(hole);
        }

        private static string Field(IFogElement element, string field)
        {
            // Turns the element's logical field name into the ESRI column name, which raw
            // AddFeature calls need.
            return element.Fields.FindESRIName(field);
        }

        private static void Edit(IFogStructure structure, Action action)
        {
            var edit = (IWorkspaceEdit)structure.Workspace;
            // The workspace edit is saved with StopEditing(true) once the action returns, so later
            // readers see the written features.
            edit.StartEditing(false);
            action();
            edit.StopEditing(true);
        }

        private static void Click(Environment environment, ICommand command)
        {
            environment.Click(command);
        }

        private static IApplication Application(Environment environment)
        {
            return environment.Repository.ConfigurationManager.Application;
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Pre-order and recursive, the control itself first, so First and Single searches see
            // outer controls before nested ones.
            return new[] { control }.Concat(control.Controls.OfType<Control>().SelectMany(Descendants));
        }

        /// <summary>
        /// Lets the windows work (the process window hears of the outside programs through its
        /// message queue) until the condition holds, for at most a minute.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            // The timeout comes back silently. The caller's following assertions fail if the
            // condition never held.
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!condition() && DateTime.Now < end)
            {
                // DoEvents lets queued window messages run, and the 20 ms sleep keeps the loop
                // from spinning between checks.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs the action; the modal windows the question picks are answered once, every other one (a
        /// message box) is read into the list and closed.
        /// </summary>
        private static List<string> WhileAnswering(Func<Form, bool> isAnswered, Action<Form> answer, Action action)
        {
            // A fresh list per call keeps each test's messages separate. An empty list is what the
            // Count == 0 assertions expect.
            var messages = new List<string>();
            NetworkEditingTests.WhileAnswering(messages, isAnswered, answer, action);
            return messages;
        }
    }
}
