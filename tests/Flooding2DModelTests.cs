/*
 * Runs the 2D flooding model commands against a fresh HystemExtran 7 project and checks what they
 * leave behind: imported or clipped geometry, selections, exported files, saved parameters, or a
 * generated mesh layer. Each test builds a Model, which owns the environment and project, seeds
 * boundaries and features through Model.Edit, and clicks a command through Model.Click, sometimes
 * inside Model.Session so the host editor saves the changes. Answering is the common dialog
 * driver: any form with an OK button is filled and confirmed, a form with only a Yes button has
 * its text recorded and Yes pressed, and the recorded texts are returned. Descendants walks
 * control trees for buttons and nested controls; Features, Selected and Layers read the results
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Structure;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using FOG.Project.ProjectManagement;
using Fog.HystemExtran.Flooding2D.Extension.Model;
using Fog.HystemExtran.Flooding2D.Extension.Tools;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The 2D model commands (008's model menu and tools) on a HystemExtran 7 project with the 2D
    /// plug-in, clicked just behind the licence check and their dialogs answered.
    /// </summary>
    [Collection("Host")]
    public class Flooding2DModelTests
    {
        /// <summary>
        /// Drives the full import wizard: file selection, target choice and field mapping, all
        /// through nested modal dialogs.
        /// </summary>
        [Fact]
        public void ModelBoundariesAreImportedFromAShapefileThroughTheImportOfTheModelMenu()
        {
            using (var model = new Model("Import2D"))
            {
                // Two rectangles, 200 × 100 m and 100 × 100 m, written to a shapefile with NAME
                // set to B1 and B2.
                string shapefile = model.Polygons("grenzen", He7Environment.Rectangle(1000, 2000, 1200, 2100), He7Environment.Rectangle(1300, 2000, 1400, 2100));
                var messages = new List<string>();
                // One handler variable serves the nested dialogs. It is reassigned before each
                // button that opens one, because the nested dialog is handled while PerformClick
                // is still running.
                Action<Form> mapping = null;

                // the command opens the data transfer wizard at its 2D page: the shapefile chosen in
                // the catalog dialog, the model boundaries as its target, their ID field mapped
                NetworkEditingTests.WhileAnswering(messages, form => form.Name == "HeImportWizardDialog" || form.Name == "GxDialog" || form.Name == "FOGHEImportWizardFieldMappingDialog", form =>
                {
                    if (form.Name == "HeImportWizardDialog")
                    {
                        var page = (TabControl)form.Controls.Find("m_tcImport", true).Single();
                        // Confirms that the wizard opened at the 2D import page before it is
                        // driven.
                        Assert.Equal(CalveNia.HE7Flooding2D.Properties.Resources.IMPORTNAME_2D, page.SelectedTab.Text);
                        mapping = dialog =>
                        {
                            // The catalog dialog gets the shapefile path as text and is confirmed,
                            // which puts the file into the wizard.
                            dialog.Controls.Find("txtCatalogPath", true).Single().Text = shapefile;
                            ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
                        };
                        ((Button)form.Controls.Find("m_btnShowFileOpenDialog", true).Single()).PerformClick();
                        // Single fails unless exactly one radio button carries this text in the
                        // target panel.
                        form.Controls.Find("m_pnlTargetElement", true).Single().Controls.OfType<RadioButton>().Single(button => button.Text == "2D model boundaries").Checked = true;
                        // DataTransferWizardTests.Mapping supplies the handler for the field
                        // mapping dialog that the next button opens, with the two field names
                        // given.
                        mapping = DataTransferWizardTests.Mapping(Flooding2DStructureConstants.Boundaries.NAME, "NAME");
                        ((Button)form.Controls.Find("m_btnFieldMapping", true).Single()).PerformClick();
                        // The import runs on OK; the wizard is then closed so the command returns.
                        DataTransferWizardTests.Ok(form);
                        form.Close();
                    }
                    else
                    {
                        // The catalog and field mapping dialogs go to whichever handler is current
                        // at that moment.
                        mapping(form);
                    }
                }, () => model.Open(new ImportCommand()));

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFogElement boundaries = model.Structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];
                // Both polygons arrive, keeping their names, in cursor order.
                Assert.Equal(new[] { "B1", "B2" }, Features(boundaries).Select(boundary => boundaries.GetRowValue<string>(boundary, Flooding2DStructureConstants.Boundaries.NAME)));
                // B1 covers 200 × 100 = 20000 m², compared to three decimals.
                Assert.Equal(20000.0, ((IArea)Features(boundaries)[0].Shape).Area, 3);
            }
        }

        [Fact]
        public void ManholesWellInsideTheModelBoundaryAreSelected()
        {
            using (var model = new Model("Manholes"))
            {
                IFogElement manholes = model.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                model.Edit(() =>
                {
                    // A 200 × 100 m boundary, from 1000 to 1200 east and 2000 to 2100 north.
                    model.AddBoundary(1000, 2000, 1200, 2100);
                    // M2 lies 2 m inside the boundary, M3 outside it, M4 is existing, M5 pressure tight
                    AddManhole(manholes, "M1", 1050, 1, 0);
                    AddManhole(manholes, "M2", 1002, 1, 0);
                    AddManhole(manholes, "M3", 1300, 1, 0);
                    AddManhole(manholes, "M4", 1100, 3, 0);
                    AddManhole(manholes, "M5", 1150, 1, 1);
                });

                // 5 m inside the boundary, storages included
                List<string> messages = model.Click(new SelectManholesWithinModelBoundaryCommand(), form =>
                    ((FogNumericControl)form.Controls.Find("numDistance", true).Single()).Value = 5.0);

                NoMessages(messages);
                // Only M1 remains: M2 is within 5 m of the edge and M3 lies outside, while M4 and
                // M5 are left out by the attribute values they were given.
                Assert.Equal(new[] { "M1" }, Selected(manholes, StructureConstants.Manholes.MANHOLE_ID));
            }
        }

        [Fact]
        public void TheFeatureClassXmlExportWritesTheRowsOfTheClass()
        {
            using (var model = new Model("XmlExport"))
            {
                IFogElement manholes = model.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                model.Edit(() =>
                {
                    AddManhole(manholes, "M1", 1050, 1, 0);
                    AddManhole(manholes, "M2", 1150, 1, 0);
                });
                // A GUID in the file name keeps repeated runs from writing to the same file.
                string file = Path.Combine(Path.GetTempPath(), "fog-export-" + Guid.NewGuid().ToString("N") + ".xml");

                // the project's manhole class, one file
                List<string> messages = model.Click(new FeatureClassToXmlExportCommand(), form =>
                {
                    // Source workspace, class name and target file are typed straight into the
                    // text boxes that the dialog reads.
                    form.Controls.Find("txtSourcePath", true).Single().Text = model.Structure.Workspace.PathName;
                    form.Controls.Find("txtSourceName", true).Single().Text = manholes.DBName;
                    form.Controls.Find("txtDestinationPath", true).Single().Text = file;
                });

                NoMessages(messages);
                // The file is loaded before it is deleted, and Record elements are collected at
                // any depth.
                var records = System.Xml.Linq.XElement.Load(file).Descendants("Record").ToList();
                // The file is removed before the asserts, so a failing assert leaves nothing
                // behind.
                File.Delete(file);
                Assert.Equal(2, records.Count);
                // Only the values are checked: some child of a record holds the ID, whatever that
                // element is called.
                Assert.Contains(records, record => record.Elements().Any(value => value.Value == "M1"));
                Assert.Contains(records, record => record.Elements().Any(value => value.Value == "M2"));
            }
        }

        [Fact]
        public void SiteAreasLyingWhollyInsideTheModelBoundaryAreSelected()
        {
            using (var model = new Model("SiteAreas"))
            {
                IFogElement roads = model.Structure[He7StructureConstants.Roads.ELEMENT_NAME];
                IFogElement greens = model.Structure[He7StructureConstants.Greens.ELEMENT_NAME];
                IFogElement waters = model.Structure[He7StructureConstants.Waters.ELEMENT_NAME];
                model.Edit(() =>
                {
                    model.AddBoundary(1000, 2000, 1200, 2100);
                    // R1 lies wholly inside the boundary; R2 runs from 1150 to 1250 and crosses
                    // its east edge at 1200, so it is not wholly inside.
                    Store(roads, "R1", He7Environment.Rectangle(1010, 2010, 1100, 2020));
                    Store(roads, "R2", He7Environment.Rectangle(1150, 2010, 1250, 2020));
                    // G1 lies inside and W1 lies entirely outside, east of the boundary.
                    Store(greens, "G1", He7Environment.Rectangle(1010, 2050, 1050, 2090));
                    Store(waters, "W1", He7Environment.Rectangle(1300, 2050, 1350, 2090));
                });

                // With no fill, any dialog the command opens is simply confirmed.
                NoMessages(model.Click(new SelectSiteAreasInsideModelBounariesCommand(), null));

                // Each element's own ID field is read, because that is where Store wrote the ID.
                Assert.Equal(new[] { "R1" }, Selected(roads, roads.Fields.IDFieldName));
                Assert.Equal(new[] { "G1" }, Selected(greens, greens.Fields.IDFieldName));
                Assert.Empty(Selected(waters, waters.Fields.IDFieldName));
            }
        }

        [Fact]
        public void BuildingsAndBreaklinesAreClippedToTheModelBoundary()
        {
            using (var model = new Model("Clip"))
            {
                IFogElement buildings = model.Structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
                IFogElement breaklines = model.Structure[Flooding2DStructureConstants.Breaklines.ELEMENT_NAME];
                model.Edit(() =>
                {
                    model.AddBoundary(1000, 2000, 1200, 2100);
                    // The building spans 1180 to 1250, so the part inside ends at 1200: 20 × 20 =
                    // 400 m².
                    He7Environment.AddFeature(buildings.ESRIFeatureClass, He7Environment.Rectangle(1180, 2040, 1250, 2060));
                    // The breakline starts 50 m west of the boundary; the part inside runs from
                    // 1000 to 1100, which is 100 m.
                    He7Environment.AddFeature(breaklines.ESRIFeatureClass, He7Environment.Line(950, 2050, 1100, 2050));
                });

                // the 2D buildings and breaklines, cut at the boundary itself, multiparts split
                model.Session(() => NoMessages(model.Click(new ClipToModelBoundaryCommand(), form =>
                {
                    // The one checked list box anywhere in the dialog lists the layers; Single
                    // fails if there is none or more than one.
                    var elements = form.Controls.OfType<Control>().SelectMany(Descendants).OfType<CheckedListBox>().Single();
                    for (int i = 0; i < elements.Items.Count; i++)
                    {
                        string item = elements.Items[i].ToString();
                        // Only the two layers under test are checked and every other item is
                        // unchecked.
                        elements.SetItemChecked(i, item == buildings.LayerName || item == breaklines.LayerName);
                    }
                })));

                Assert.Equal(400.0, ((IArea)Features(buildings).Single().Shape).Area, 3);
                Assert.Equal(100.0, ((IPolyline)Features(breaklines).Single().Shape).Length, 3);
            }
        }

        [Fact]
        public void BreaklinesCloseToBuildingsAreRemoved()
        {
            using (var model = new Model("Breaklines"))
            {
                IFogElement buildings = model.Structure[Flooding2DStructureConstants.Buildings.ELEMENT_NAME];
                IFogElement breaklines = model.Structure[Flooding2DStructureConstants.Breaklines.ELEMENT_NAME];
                model.Edit(() =>
                {
                    model.AddBoundary(1000, 2000, 1200, 2100);
                    // A 20 × 20 m building centred on the line y = 2050.
                    He7Environment.AddFeature(buildings.ESRIFeatureClass, He7Environment.Rectangle(1050, 2040, 1070, 2060));
                    // The breakline from 1020 to 1100 crosses the building between 1050 and 1070.
                    He7Environment.AddFeature(breaklines.ESRIFeatureClass, He7Environment.Line(1020, 2050, 1100, 2050));
                });

                // 0.5 m around the buildings, as the dialog offers
                model.Session(() => NoMessages(model.Click(new RemoveBreaklinesCloseToBuildingsCommand(), null)));

                // With 0.5 m around the building removed, 1020 to 1049.5 and 1070.5 to 1100
                // remain, 29.5 m each; rounding and sorting make the comparison exact.
                List<double> parts = Features(breaklines).Select(line => Math.Round(((IPolyline)line.Shape).Length, 3)).OrderBy(length => length).ToList();
                Assert.Equal(new[] { 29.5, 29.5 }, parts);
            }
        }

        [Fact]
        public void ARoadAcrossTheModelBoundaryIsDividedAlongIt()
        {
            using (var model = new Model("Divide"))
            {
                IFogElement roads = model.Structure[He7StructureConstants.Roads.ELEMENT_NAME];
                model.Edit(() =>
                {
                    model.AddBoundary(1000, 2000, 1200, 2100);
                    // The road spans 1140 to 1220 and crosses the boundary edge at 1200: 60 × 20 =
                    // 1200 m² inside and 20 × 20 = 400 m² outside.
                    Store(roads, "R1", He7Environment.Rectangle(1140, 2040, 1220, 2060));
                });

                // the streets only
                model.Session(() => NoMessages(model.Click(new DivideSiteAreasByModelBoundariesCommand(), form =>
                {
                    ((CheckBox)form.Controls.Find("chkStreets", true).Single()).Checked = true;
                    ((CheckBox)form.Controls.Find("chkGreenAreas", true).Single()).Checked = false;
                    ((CheckBox)form.Controls.Find("chkNaturalAreas", true).Single()).Checked = false;
                })));

                // the larger part keeps the road's ID
                Dictionary<string, double> parts = Features(roads).ToDictionary(road => roads.GetRowValue<string>(road, roads.Fields.IDFieldName),
                                                                                road => Math.Round(((IArea)road.Shape).Area, 3));
                Assert.Equal(new Dictionary<string, double> { { "R1", 1200.0 }, { "R1_1", 400.0 } }, parts);
            }
        }

        [Fact]
        public void TheGroundAndSegmentClassesAreEditedInTheParameterSetsWindow()
        {
            using (var model = new Model("Classes"))
            {
                // Both windows run inside the host's edit session, so the changed roughness is
                // saved when the session stops.
                model.Session(() =>
                {
                    // the ground classes: the default class, its roughness changed and saved
                    NoMessages(model.Click(new GroundClassesCommand(), null));
                    // The command has returned while its window is still open, so the window is
                    // found among the open forms.
                    Form window = ParameterSetsWindow();
                    Control groundClasses = ShownParameterSet(window);
                    // The editor is identified by its type name, so its type does not have to be
                    // referenced here.
                    Assert.Equal("He7Groundclass2DControl", groundClasses.GetType().Name);
                    // A new project holds a single ground class.
                    Assert.Equal(1, ((ListBox)groundClasses.Controls.Find("lbItems", true).Single()).Items.Count);
                    var manning = (FogNumericControl)groundClasses.Controls.Find("numManningStrickler", true).Single();
                    // The roughness is changed and OK pressed, which stores it in the ground class
                    // table.
                    manning.Value = 0.05;
                    ((Button)window.Controls.Find("btnOK", true).Single()).PerformClick();

                    // the segment classes: the open and the closed class
                    NoMessages(model.Click(new SegmentClassesCommand(), null));
                    window = ParameterSetsWindow();
                    Control segmentClasses = ShownParameterSet(window);
                    Assert.Equal("He7Segmentclass2DControl", segmentClasses.GetType().Name);
                    // Two segment classes exist by default; Cancel closes the window without
                    // saving.
                    Assert.Equal(2, ((ListBox)segmentClasses.Controls.Find("lbItems", true).Single()).Items.Count);
                    ((Button)window.Controls.Find("btnCancel", true).Single()).PerformClick();
                });

                IFogElement groundClassTable = model.Structure[Flooding2DStructureConstants.Groundclasses.ELEMENT_NAME];
                IRow groundClass = HeImportTests.Rows(groundClassTable).Single();
                // The single ground class row now carries the value entered in the window.
                Assert.Equal(0.05, groundClassTable.GetNullableRowValue<double>(groundClass, Flooding2DStructureConstants.Groundclasses.MANNING_STRICKLER_COEFFICIENT));
            }
        }

        [Fact]
        public void TheModelGeneratorMakesAMeshOfTheModelDefinitionAndTheElevationPoints()
        {
            using (var model = new Model("Generate"))
            {
                // A 40 × 20 m boundary, which the laser points below cover exactly.
                model.Edit(() => model.AddBoundary(1000, 2000, 1040, 2020));
                // the model definition, exported as its command does it, and the laser-scan points
                NoMessages(Answering(null, new CalveNia.HE7Flooding2D.Export.ModelDefinitionExportManager(model.Structure).Export));
                string workspace = Fog2DStructureContext.Instance.Workspace2D;
                // The export leaves exactly one directory in the 2D workspace, and its name
                // identifies the model definition.
                string definition = Path.GetFileName(Directory.GetDirectories(workspace).Single());
                Directory.CreateDirectory(Path.Combine(workspace, "laser"));
                // A 9 × 5 grid at 5 m spacing over 1000 to 1040 and 2000 to 2020; heights rise
                // 0.01 per column, from 10.00 to 10.08. The invariant culture keeps a point as the
                // decimal separator.
                File.WriteAllLines(Path.Combine(workspace, "laser", "points.xyz"),
                    from x in Enumerable.Range(0, 9) from y in Enumerable.Range(0, 5)
                    select string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", 1000 + 5 * x, 2000 + 5 * y, 10.0 + 0.01 * x));
                // a parameter set of the model generator on that definition
                IFogElement sets = model.Structure[Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEMENT_NAME];
                model.Edit(() =>
                {
                    // The parameter set row is written directly into the table within a workspace
                    // edit.
                    IRow set = sets.ESRITable.CreateRow();
                    // Field names and values alternate, which is why the loop below steps by two.
                    object[] values =
                    {
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.NAME, "Mesh",
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_INPUT_NAME, definition.Substring(0, definition.Length - "_definition".Length),
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.MODEL_OUTPUT_NAME, "Mesh",
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.ELEVATION_DATA_DIRECTORY, "laser",
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.SUPERBIN_SPACING, 10.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH, 0.5,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.GENERALIZATION_LENGTH_CURBS, 0.1,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.INTERPOLATION_SPACING, 1.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.TARGET_TRIANGLE_AREA, 8.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_LENGTH, 1.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.SMOOTHING_STRETCH, 1.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.CURB_UNCERTAINTY, 0.1,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.DELETE_PEAKS_VALUE, 1.0,
                        Flooding2DStructureConstants.ModelGeneratorParameterSet.SINK_SMOOTH_DEPTH, 0.1
                    };
                    for (int i = 0; i < values.Length; i += 2)
                    {
                        sets.SetRowValue(set, (string)values[i], values[i + 1]);
                    }
                    set.Store();
                });

                // the window opens on the parameter set; "generate" starts ModGen2D, whose model is
                // loaded into the map once it is ready (the questions answered yes, the dialog confirmed)
                List<string> messages = Answering(null, () =>
                {
                    // The outer Answering stays active through the wait loop below, so the load
                    // question that comes when generation ends is recorded and answered yes.
                    NoMessages(model.Click(new GenerateModelCommand(), null));
                    Form window = ParameterSetsWindow();
                    Control generator = ShownParameterSet(window);
                    var generate = (Button)generator.Controls.Find("buttonGenerateModel", true).Single();
                    // The button must be enabled for the stored parameter set before it is
                    // pressed.
                    Assert.True(generate.Enabled);
                    generate.PerformClick();
                    // Closing the window does not stop the process that has already started.
                    window.Close();
                    // Reflection reads the process manager window's private dictionary of running
                    // starters; an empty dictionary means generation has finished.
                    var running = (System.Collections.IDictionary)typeof(CalveNia.HE7Flooding2D.ProcessManagement.ProcessManagerForm)
                        .GetField("m_processStarters", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Fog2DStructureContext.Instance.ProcessManagerWindow);
                    // Polls for up to two minutes, pumping window messages every 50 ms so that
                    // completion handlers and dialogs run on this thread. Reaching the deadline
                    // only ends the wait; the assertions below then fail.
                    DateTime end = DateTime.Now.AddMinutes(2);
                    while (running.Count > 0 && DateTime.Now < end)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                });

                // Exactly one message is expected: the question about loading the model.
                Assert.Equal(new[] { CalveNia.HE7Flooding2D.Properties.Resources.QUESTION_LOAD_MODEL }, messages);
                // The output is written to a folder and shapefile named after the output name with
                // "_model" added.
                Assert.True(File.Exists(Path.Combine(workspace, "Mesh_model", "Mesh_model.shp")));
                List<ILayer> layers = Layers(((ESRI.ArcGIS.ArcMapUI.IMxDocument)model.Application.Document).FocusMap).ToList();
                // Group layers are walked too; layers without a feature class are skipped, and
                // Single fails if two layers match.
                IFeatureLayer mesh = layers.OfType<IFeatureLayer>().SingleOrDefault(layer => layer.FeatureClass != null && GdbUtils.GetFeatureClassName(layer.FeatureClass).StartsWith("Mesh"));
                // On failure, every layer is listed with its feature class name, to show what did
                // get loaded.
                Assert.True(mesh != null, string.Join(", ", layers.Select(layer => layer.Name + ":" + (layer is IFeatureLayer && ((IFeatureLayer)layer).FeatureClass != null ? GdbUtils.GetFeatureClassName(((IFeatureLayer)layer).FeatureClass) : "-"))));
                // triangles of about 8 m2 over the 40 x 20 m boundary, with the heights of the points
                Assert.InRange(mesh.FeatureClass.FeatureCount(null), 50, 200);
            }
        }

        private static void NoMessages(List<string> messages)
        {
            // The joined texts become the failure text.
            Assert.True(messages.Count == 0, string.Join(System.Environment.NewLine, messages));
        }

        private static IEnumerable<ILayer> Layers(IMap map)
        {
            // Walks the top-level layers in map order and passes each one on to the recursive
            // overload.
            for (int i = 0; i < map.LayerCount; i++)
            {
                foreach (ILayer layer in Layers(map.get_Layer(i)))
                {
                    yield return layer;
                }
            }
        }

        private static IEnumerable<ILayer> Layers(ILayer layer)
        {
            // Depth first, each layer before its children; group layers are recognised by
            // ICompositeLayer, to any depth.
            yield return layer;
            var group = layer as ICompositeLayer;
            if (group != null)
            {
                for (int i = 0; i < group.Count; i++)
                {
                    foreach (ILayer child in Layers(group.get_Layer(i)))
                    {
                        yield return child;
                    }
                }
            }
        }

        private static Form ParameterSetsWindow()
        {
            // Single fails if the parameter sets window is not open or is open more than once.
            return System.Windows.Forms.Application.OpenForms.OfType<FOG.Project.SpecificObjects.Parameters.FogMultipleParameterSetsDialog>().Single();
        }

        /// <summary>
        /// The editor of the parameter set the window shows.
        /// </summary>
        private static Control ShownParameterSet(Form window)
        {
            // The placeholder panel holds exactly one control, which is the editor of the current
            // parameter set.
            return window.Controls.Find("pnlPlaceHolder", true).Single().Controls.Cast<Control>().Single();
        }

        /// <summary>
        /// Runs through a model's tests: a HystemExtran 7 project created from its template and
        /// loaded with the installation's plug-ins (the 2D flooding plug-in among them), its map
        /// document open in the host, and the plug-in's default data inserted.
        /// </summary>
        private sealed class Model : IDisposable
        {
            /// <summary>
            /// Created as a field initializer, so it exists before the constructor uses it; Dispose
            /// releases it.
            /// </summary>
            private readonly He7Environment m_environment = new He7Environment();
            private readonly ICalveNia m_project;

            public Model(string name)
            {
                // the environment's new project, current in the started extension, whose configuration manager
                // collected the installation's plug-ins at its start
                m_project = m_environment.CreateAndOpenProject(name);
            }

            public IFogStructure Structure
            {
                get { return m_project.Structure; }
            }

            public IApplication Application
            {
                get { return m_environment.Repository.ConfigurationManager.Application; }
            }

            private ESRI.ArcGIS.Editor.IEditor Editor
            {
                // Looked up on every access, through the same host application the commands run
                // in.
                get { return (ESRI.ArcGIS.Editor.IEditor)Application.FindExtensionByName("ESRI Object Editor"); }
            }

            /// <summary>
            /// The boundary is always named B1 with the default open segment class; callers run
            /// this inside Edit so that Store takes place in a workspace edit.
            /// </summary>
            public void AddBoundary(double xMin, double yMin, double xMax, double yMax)
            {
                IFogElement boundaries = Structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];
                IFeature boundary = boundaries.ESRIFeatureClass.CreateFeature();
                boundary.Shape = He7Environment.Rectangle(xMin, yMin, xMax, yMax);
                boundaries.SetRowValue(boundary, Flooding2DStructureConstants.Boundaries.NAME, "B1");
                boundaries.SetRowValue(boundary, Flooding2DStructureConstants.Boundaries.SEGMENT_CLASS, Flooding2DStructureConstants.SegmentClass.DEFAULT_CLASS_OPEN);
                boundary.Store();
            }

            /// <summary>
            /// The command's click as the host makes it; each modal dialog it opens is filled by the
            /// given action (if any) and confirmed with its OK button (btnOk, the accept button or the
            /// one reading "Ok"). Returns the texts of the message boxes shown.
            /// </summary>
            public List<string> Click(ESRI.ArcGIS.SystemUI.ICommand command, Action<Form> fill)
            {
                // The fill is passed to Answering, so every dialog the command opens gets it
                // before OK.
                return Answering(fill, () => Open(command));
            }

            /// <summary>
            /// The command's click as the host makes it, its windows left to the caller.
            /// </summary>
            public void Open(ESRI.ArcGIS.SystemUI.ICommand command)
            {
                m_environment.Click(command);
            }

            /// <summary>
            /// A shapefile of the polygons given, named B1, B2, ... in its field NAME, in a folder of
            /// the model; its path.
            /// </summary>
            public string Polygons(string name, params IGeometry[] polygons)
            {
                // Opens the environment's folder as a shapefile workspace; the second argument is
                // the window handle, passed as 0.
                var workspace = (IWorkspace)new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass().OpenFromFile(m_environment.Folder, 0);
                var edit = (IWorkspaceEdit)workspace;
                edit.StartEditing(false);
                // A polygon class in the environment's spatial reference, with one nullable
                // 20-character NAME field.
                IFeatureClass shapes = GdbUtils.CreateFeatureClass(workspace, name, esriGeometryType.esriGeometryPolygon, He7Environment.SpatialReference,
                    new[] { GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 20, null, true) });
                for (int i = 0; i < polygons.Length; i++)
                {
                    // The names count from one, so the first polygon is named B1.
                    He7Environment.AddFeature(shapes, polygons[i], "NAME", "B" + (i + 1));
                }
                edit.StopEditing(true);
                // The path is built from the same folder and class name, which matches where the
                // shapefile was written.
                return Path.Combine(m_environment.Folder, name + ".shp");
            }

            /// <summary>
            /// The action in an edit session of the project started and saved in the host's editor, as a user does.
            /// </summary>
            public void Session(Action action)
            {
                // The host editor is started on the project workspace, as a user would start it.
                Editor.StartEditing(Structure.Workspace);
                action();
                // true saves what the commands changed, before the tests read it back.
                Editor.StopEditing(true);
            }

            public void Edit(Action action)
            {
                var edit = (IWorkspaceEdit)Structure.Workspace;
                // A workspace edit without undo, used only to seed data, and saved at once.
                edit.StartEditing(false);
                action();
                edit.StopEditing(true);
            }

            public void Dispose()
            {
                // Releases the environment, and with it the project and host state of this model.
                m_environment.Dispose();
            }
        }

        /// <summary>
        /// Runs the action; each dialog is filled in (where a fill is given) and confirmed with its OK button, each
        /// message box read into the list, a question answered yes. Returns the texts of the message boxes.
        /// </summary>
        private static List<string> Answering(Action<Form> fill, Action action)
        {
            var messages = new List<string>();
            // Forms with an OK or a Yes button are taken over; OK is tried first, so a form that
            // has both is filled and confirmed and is never recorded.
            NetworkEditingTests.WhileAnswering(messages, form => OkButton(form) != null || YesButton(form) != null, form =>
            {
                Button ok = OkButton(form);
                if (ok != null)
                {
                    // fill may be null; the dialog is then confirmed unchanged.
                    fill?.Invoke(form);
                    ok.PerformClick();
                }
                else
                {
                    // Only forms without an OK button count as messages; their text is recorded
                    // before they are answered.
                    messages.Add(ExtensionTests.MessageText(form));
                    YesButton(form).PerformClick();
                }
            }, action);
            return messages;
        }

        private static Button OkButton(Form form)
        {
            // Flooding2DTests.OkButton is tried first; otherwise the first button reading exactly
            // "Ok", anywhere in the form's control tree, is used.
            return Flooding2DTests.OkButton(form) ?? Descendants(form).OfType<Button>().FirstOrDefault(button => button.Text == "Ok");
        }

        private static Button YesButton(Form form)
        {
            // Matches either on DialogResult.Yes or on the text with its & mnemonic markers
            // removed, so "&Yes" counts as well.
            return Descendants(form).OfType<Button>().FirstOrDefault(button => button.DialogResult == DialogResult.Yes || button.Text.Replace("&", "") == "Yes");
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Pre-order: the control itself first, then each child's subtree, in the order of the
            // Controls collection.
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(Descendants));
        }

        /// <summary>
        /// Every manhole goes at y = 2050; planningState and pressureTight are written to their
        /// fields exactly as given.
        /// </summary>
        private static void AddManhole(IFogElement manholes, string id, double x, short planningState, short pressureTight)
        {
            IFeature manhole = manholes.ESRIFeatureClass.CreateFeature();
            manhole.Shape = He7Environment.Point(x, 2050);
            manholes.SetRowValue(manhole, StructureConstants.Manholes.MANHOLE_ID, id);
            manholes.SetRowValue(manhole, He7StructureConstants.Manholes.PLANNING_STATE, planningState);
            manholes.SetRowValue(manhole, FOG.Project.DorneTia.HeStructureConstants.Manholes.PRESSURE_TIGHT, pressureTight);
            manhole.Store();
        }

        private static void Store(IFogElement element, string id, IGeometry shape)
        {
            IFeature feature = element.ESRIFeatureClass.CreateFeature();
            feature.Shape = shape;
            // The ID goes into the element's own ID field, which Selected and the assertions read
            // back.
            element.SetRowValue(feature, element.Fields.IDFieldName, id);
            feature.Store();
        }

        private static List<IFeature> Features(IFogElement element)
        {
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureClass, null, false))
            {
                return cursor.Features.ToList();
            }
        }

        /// <summary>
        /// The IDs of the features selected in the element's layer.
        /// </summary>
        private static List<string> Selected(IFogElement element, string idField)
        {
            // The selection of the element's layer in the map; the commands select there, not in
            // the feature class.
            IEnumIDs ids = ((IFeatureSelection)element.ESRIFeatureLayer).SelectionSet.IDs;
            var selected = new HashSet<int>();
            // Next returns a negative value once the IDs are exhausted, which ends the loop.
            for (int id = ids.Next(); id >= 0; id = ids.Next())
            {
                selected.Add(id);
            }
            // Reads every feature and keeps the selected ones by object ID; sorting the IDs makes
            // the comparisons independent of selection order.
            return Features(element).Where(feature => selected.Contains(feature.OID))
                                    .Select(feature => element.GetRowValue<string>(feature, idField)).OrderBy(id => id).ToList();
        }
    }
}
