/*
 * Runs a project end to end through its own commands and engines. Each test opens a fresh
 * He7Environment, creates and opens a project, and writes features straight into the project's
 * workspace inside a single edit session. It then drives a dialog, a validator, an import or the
 * result layer manager. Finally it reads back what that step left in the project's files, feature
 * classes or map. Tests that leave forms open close them with CloseForms before the environment is
 * disposed, and the shared "Host" collection stops xUnit from running these tests in parallel with
 * the others in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Network;
using FOG.Extension.Network;
using FOG.Project.HystemExtran7;
using FOG.Project.ProjectManagement;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The project and the model of a HystemExtran 7 project, through the project management and
    /// the engines of the project, behind the licence check (see HystemExtranTests).
    /// </summary>
    [Collection("Host")]
    public class ProjectModelTests
    {
        [Fact]
        public void TheMetadataEditedInTheProjectDialogIsThereWhenTheProjectIsOpenedAgain()
        {
            using (var environment = new He7Environment())
            {
                // The project is created and made current by the environment, so Edit below acts
                // on the repository that already holds it.
                ICalveNia project = environment.CreateAndOpenProject("Harbour");
                var messages = new List<string>();

                // the dialog of the edit command, on the repository the project is current in (behind the licence
                // check), answered as a user does: a description, then OK
                NetworkEditingTests.WhileAnswering(messages, form => form.GetType().Name == "EditProjectDialog", form =>
                {
                    // The description holds a CR LF pair; after reopening it must read back with
                    // that pair turned into a single space.
                    form.Controls.Find("descriptionMultiEditBox", true).Single().Text = "Harbour sewers,\r\n2024 survey";
                    form.Controls.Find("newNotesMultiEditBox", true).Single().Text = "Survey of the quay imported";
                    ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                }, () => project.Edit(environment.Repository.ConfigurationManager.Extension.ProjectRepository));

                // The command must finish without any message reaching the list; an exception or
                // warning text here would fail the test before the file checks.
                Assert.Equal(new string[0], messages);
                // the note goes into the project's diary
                Assert.Contains("Survey of the quay imported", File.ReadAllText(project.GetDiaryFileLocation()));
                // opened again by another repository, from the project's files
                var repository = new CalveNiaRepository(environment.Repository.ConfigurationManager);
                // A second repository on the same configuration manager has nothing in memory for
                // this project, so what it loads can only come from the files the edit wrote.
                repository.LoadProject(project.MxdFilePath);
                ICalveNiaMetadata reopened = repository.GetProject(project.MxdFilePath).Metadata;
                // the description is kept on one line
                Assert.Equal("Harbour sewers, 2024 survey", reopened.Description);
                // The edit records who made it, so the last user is the user the configuration
                // manager has as current.
                Assert.Equal(environment.Repository.ConfigurationManager.CurrentUser.UserName, reopened.LastUser);
            }
        }

        [Fact]
        public void TheErrorCheckingFindsTwoManholesUnderOneId()
        {
            using (var environment = new He7Environment())
            {
                // Only the structure is needed: the manholes are written to its workspace and the
                // validator reads them from there.
                IFogStructure structure = environment.CreateAndOpenProject("Check").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                // Writes outside an edit session are not kept, so every feature is added between
                // StartEditing and StopEditing(true), which saves them.
                edit.StartEditing(false);
                // Three manholes, two of them under M1 at different X so they are separate points;
                // M2 is unique and must not be reported.
                foreach (var manhole in new[] { new { Id = "M1", X = 1000.0 }, new { Id = "M2", X = 1050.0 }, new { Id = "M1", X = 1100.0 } })
                {
                    He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(manhole.X, 2000),
                        manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), manhole.Id);
                }
                edit.StopEditing(true);

                // the error checking dialog's search for IDs not unique within their layer
                ILayerValidationResult result = UniqueIdValidator(structure, false).ValidateLayer(null, new DummyProgressBar());

                Assert.True(result.AbleToValidate);
                // Of the three manholes, the two that share M1 give one invalid item and M2 gives
                // none.
                Assert.Equal(1, result.InvalidItemsCount);
                CloseForms();
            }
        }

        [Fact]
        public void TheErrorCheckingFindsAPipeUnderTheIdOfAManhole()
        {
            using (var environment = new He7Environment())
            {
                // Same setup as the layer check, but the clash is between two layers, so only the
                // global search can see it.
                IFogStructure structure = environment.CreateAndOpenProject("Global").Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "S1");
                He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1050, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "S2");
                // The pipe runs from S1 to S2 and reuses the manhole ID S2, which is unique inside
                // the pipes layer.
                He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "S2");
                edit.StopEditing(true);

                // unique within each layer, but not across the model: the search for IDs not unique globally
                ILayerValidationResult result = UniqueIdValidator(structure, true).ValidateLayer(null, new DummyProgressBar());

                // The global search reports the single clash between manhole S2 and pipe S2.
                Assert.Equal(1, result.InvalidItemsCount);
                // The per-layer search on the same data reports nothing, which shows the global
                // flag alone decides whether IDs in other layers are compared.
                Assert.Equal(0, UniqueIdValidator(structure, false).ValidateLayer(null, new DummyProgressBar()).InvalidItemsCount);
                CloseForms();
            }
        }

        [Fact]
        public void TheErrorCheckingFindsTwoPipesBetweenTheSameManholesLaidInOppositeDirections()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = environment.CreateAndOpenProject("Parallel").Structure;
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                // A to B, then B on to C, then B back to A: A and B are joined by two pipes
                foreach (var pipe in new[] { new { Id = "P1", From = "A", To = "B", X = 1000.0 }, new { Id = "P2", From = "B", To = "C", X = 1050.0 }, new { Id = "P3", From = "B", To = "A", X = 1050.0 } })
                {
                    // Each pipe is a 50 m horizontal line starting at its X. P2 and P3 share the
                    // same geometry, so the check must go by the from and to manhole IDs, not by
                    // the shapes.
                    He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(pipe.X, 2000, pipe.X + 50, 2000),
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), pipe.Id,
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), pipe.From,
                        pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), pipe.To);
                }
                // Saved so the validator, which reads the feature class, sees all three pipes.
                edit.StopEditing(true);

                // the error checking's search for parallel pipes, drawn into a layer of its own
                var validator = structure.Validators.GetAllGroups().SelectMany(group => structure.Validators.GetGroupValidations(group))
                    .SelectMany(definition => definition.Validators).OfType<FOG.Project.DorneTia.HEValidatorParallelPipes>().Single();
                // The validator is found by its type among every group's definitions; Single
                // throws if it is registered more than once or not at all. It is handed a new
                // feature layer to draw its findings into.
                ILayerValidationResult result = validator.ValidateLayer(new ESRI.ArcGIS.Carto.FeatureLayerClass(), new DummyProgressBar());

                // P1 (A to B) and P3 (B to A) join the same pair of manholes in opposite
                // directions, so both are reported; P2 (B to C) has no twin.
                Assert.Equal(2, result.InvalidItemsCount);
                CloseForms();
            }
        }

        [Fact]
        public void AShapefileOfBuildingsIsImportedIntoTheBuildingAreas()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Buildings");
                // The shapefiles go in a folder beside the project, so they are removed with the
                // environment's project folder.
                string folder = Path.Combine(Path.GetDirectoryName(project.ProjectPath), "Shapes");
                Directory.CreateDirectory(folder);
                // A shapefile workspace is opened on the folder; the feature class created in it
                // becomes houses.shp.
                var shapes = (IFeatureWorkspace)new ESRI.ArcGIS.DataSourcesFile.ShapefileWorkspaceFactoryClass().OpenFromFile(folder, 0);
                var edit = (IWorkspaceEdit)shapes;
                edit.StartEditing(false);
                // One string field "ID", 20 long, is the only attribute; the wizard maps it onto
                // the buildings' ID.
                IFeatureClass source = GdbUtils.CreateFeatureClass((IWorkspace)shapes, "houses", esriGeometryType.esriGeometryPolygon, He7Environment.SpatialReference,
                    new[] { GdbUtils.CreateField("ID", "ID", esriFieldType.esriFieldTypeString, 20, null, true) });
                // H1 spans 10 in X and 20 in Y, so its area is 10 × 20 = 200; H2 spans 10 by 10,
                // giving 100.
                He7Environment.AddFeature(source, He7Environment.Rectangle(1000, 2000, 1010, 2020), "ID", "H1");
                He7Environment.AddFeature(source, He7Environment.Rectangle(1020, 2000, 1030, 2010), "ID", "H2");
                edit.StopEditing(true);
                // The file must be on disk before the wizard is pointed at the folder, which is
                // why the edit is stopped first.
                Assert.True(File.Exists(Path.Combine(folder, "houses.shp")));

                // the data transfer wizard's area page: the folder of shapefiles, the houses chosen for the buildings
                var messages = new List<string>();
                DataTransferWizardTests.Transfer(environment, messages, wizard =>
                {
                    var pages = (TabControl)wizard.Controls.Find("m_tcImport", true).Single();
                    // The area page is selected by hand so the workspace path box and the layer
                    // choices on it are the ones the wizard uses.
                    pages.SelectedTab = (TabPage)pages.Controls.Find("m_tbpArea", false).Single();
                    DataTransferWizardTests.Type(wizard, "m_txtAreaWorkspacePath", folder);
                    DataTransferWizardTests.Choose(wizard, He7StructureConstants.Buildings.ELEMENT_NAME, "houses", He7StructureConstants.Buildings.ID, "ID");
                    DataTransferWizardTests.Ok(wizard);
                });
                // Any message joins into the assertion's text, so a failed import shows what was
                // reported.
                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFogElement buildings = project.Structure[He7StructureConstants.Buildings.ELEMENT_NAME];

                // Areas are keyed by building ID, so the check does not depend on the order in
                // which the cursor returns the features.
                var areas = new Dictionary<string, double>();
                using (var cursor = FOGCursor.MakeSearchCursor(buildings.ESRIFeatureClass, null, false))
                {
                    foreach (IFeature feature in cursor.Features)
                    {
                        areas[buildings.GetRowValue<string>(feature, He7StructureConstants.Buildings.ID)] = ((IArea)feature.Shape).Area;
                    }
                }
                // Three decimals leave room for rounding in the stored polygons; equal areas show
                // the shapes came across unchanged.
                Assert.Equal(200.0, areas["H1"], 3);
                Assert.Equal(100.0, areas["H2"], 3);
            }
        }

        [Fact]
        public void AnExtranResultDatabaseIsLoadedIntoAResultLayerOfThePipes()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Results");
                IFogStructure structure = project.Structure;
                IFogElement manholes = structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "S1");
                // Pipe R1 starts at manhole S1; the result rows below are named after these two
                // IDs.
                He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "R1",
                    pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), "S1");
                edit.StopEditing(true);

                // the result database of a HystemExtran run: two reported times of one manhole and one pipe
                string folder = Path.GetDirectoryName(project.ProjectPath);
                string file = Path.Combine(folder, "Rain1.idbf");
                var db = new Evdania.Extran.Database.DirectDatabase();
                // Create writes a new database file beside the project; the import reads it back
                // by this path.
                db.Create(file);
                db.ExecuteDirectNonQuery("CREATE TABLE GANGLINIESCHACHT (NAME VARCHAR(40), ZEITPUNKT TIMESTAMP, WASSERSTAND DOUBLE PRECISION)");
                db.ExecuteDirectNonQuery("CREATE TABLE GANGLINIEROHR (NAME VARCHAR(40), ZEITPUNKT TIMESTAMP, ABFLUSS DOUBLE PRECISION)");
                // The new tables are committed before any row is written to them, and the rows are
                // committed again before Close.
                db.Commit();
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIESCHACHT VALUES ('S1', '2020-06-01 10:00:00', 101.2)");
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIESCHACHT VALUES ('S1', '2020-06-01 10:05:00', 101.5)");
                // R1 reports 250 and then 120. The highest value, 250, is the one the max-flow
                // layer must show.
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIEROHR VALUES ('R1', '2020-06-01 10:00:00', 250.0)");
                db.ExecuteDirectNonQuery("INSERT INTO GANGLINIEROHR VALUES ('R1', '2020-06-01 10:05:00', 120.0)");
                db.Commit();
                db.Close();

                // the result manager's import, into the result folder of the computation path; made current
                Directory.CreateDirectory(Path.Combine(folder, "Computations"));
                // The import places its results under this path, so the folder is created first.
                project.Metadata.SetValue("Computation Path", Path.Combine(folder, "Computations"));
                var manager = (He7ResultManager)structure.Simulation.ResultManager;
                var messages = new List<string>();
                IResultsImportOperationSummary summary = null;
                // No form is answered during the import; the test only requires that no message
                // was collected while it ran.
                NetworkEditingTests.WhileAnswering(messages, form => false, form => { }, () => summary = manager.ImportResult(file, new FOG.Project.Results.ResultImportOptions()));
                Assert.Equal(new string[0], messages);
                Assert.True(summary.IsSuccessful);
                // After a successful import the manager must also see a current simulation result;
                // the layers built below draw on it.
                Assert.True(manager.SimulationResultExists);

                // a layer of the highest flows of the pipes, built by the result layer manager into the map
                var layers = (FogResultLayersManager)manager.ResultLayerManager;
                // The layer draws the pipes joined to the pipe results table, coloured by
                // MAX_FLOW, grouped under "Results" and labelled in m3/s.
                var info = new FogStandardResultLayerConstructionParameters(new FOG.Project.Results.ResultLayers.FogResultLayerFullName("MaxFlow", "Max flow", "Results", "m3/s"),
                    StructureConstants.Pipes.ELEMENT_NAME, StructureConstants.PipeResults.ELEMENT_NAME, FOG.Project.DorneTia.HeStructureConstants.PipeResults.MAX_FLOW, null);
                // Only visible layers are expected in the map, so the layer is switched on before
                // CreateLayers builds it.
                info.IsVisible = true;
                layers.Add(info);
                layers.CreateLayers();

                ESRI.ArcGIS.Carto.IMap map = new FOG.Common.ApplicationContext(structure.Application).DefaultMapContext.Map;
                // Single throws unless exactly one top-level map layer has the result group's
                // name.
                var group = (ESRI.ArcGIS.Carto.ICompositeLayer)Enumerable.Range(0, map.LayerCount).Select(i => map.get_Layer(i))
                    .Single(l => l.Name == layers.ResultGroupLayerName);
                var layer = (ESRI.ArcGIS.Carto.IFeatureLayer)group.get_Layer(0);
                Assert.Equal(info.Name, layer.Name);
                // the pipe as the layer draws it: joined to its result row, classed by the highest flow, 250 l/s, in m3/s
                var renderer = (ESRI.ArcGIS.Carto.IClassBreaksRenderer)((ESRI.ArcGIS.Carto.IGeoFeatureLayer)layer).Renderer;
                IFeatureClass display = ((ESRI.ArcGIS.Carto.IGeoFeatureLayer)layer).DisplayFeatureClass;
                // The project has one pipe, so the first feature of the joined display class is R1
                // with its result row.
                IFeature drawn = display.Search(null, false).NextFeature();
                // 250 l/s divided by 1000 gives 0.25 m3/s, and the value is read through the
                // renderer's own field, which proves the join is in place.
                Assert.Equal(0.25, Convert.ToDouble(drawn.get_Value(display.FindField(renderer.Field))), 6);
                // With only one value to class, the lowest break falls on that same 0.25.
                Assert.Equal(0.25, renderer.MinimumBreak, 6);
                CloseForms();
            }
        }

        [Fact]
        public void AResultLayerOnATableTheProjectDoesNotHaveIsDrawnFromThePipes()
        {
            using (var environment = new He7Environment())
            {
                IFogStructure structure = environment.CreateAndOpenProject("NoTable").Structure;
                IFogElement pipes = structure[StructureConstants.Pipes.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)structure.Workspace;
                edit.StartEditing(false);
                // LENGTH is set to 50, matching the line from X 1000 to 1050, so the length layer
                // has a value to draw.
                He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1050, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "R1",
                    pipes.Fields.FindESRIName(StructureConstants.Pipes.LENGTH), 50.0);
                edit.StopEditing(true);

                // a layer of the pipes' lengths, then one on a result table the project does not have, so no join is made
                var layers = (FogResultLayersManager)((He7ResultManager)structure.Simulation.ResultManager).ResultLayerManager;
                var lengths = new FogStandardResultLayerConstructionParameters(new FOG.Project.Results.ResultLayers.FogResultLayerFullName("Length", "Length", "Results", "m"),
                    StructureConstants.Pipes.ELEMENT_NAME, null, StructureConstants.Pipes.LENGTH, null);
                var info = new FogStandardResultLayerConstructionParameters(new FOG.Project.Results.ResultLayers.FogResultLayerFullName("NoTable", "No table", "Results", "m"),
                    StructureConstants.Pipes.ELEMENT_NAME, "NoResultTable", StructureConstants.Pipes.LENGTH, null);
                lengths.IsVisible = info.IsVisible = true;
                layers.Add(lengths);
                layers.Add(info);
                // Both layers are added before one CreateLayers call builds them together.
                layers.CreateLayers();

                ESRI.ArcGIS.Carto.IMap map = new FOG.Common.ApplicationContext(structure.Application).DefaultMapContext.Map;
                var group = (ESRI.ArcGIS.Carto.ICompositeLayer)Enumerable.Range(0, map.LayerCount).Select(i => map.get_Layer(i))
                    .Single(l => l.Name == layers.ResultGroupLayerName);
                // Both layers appear in the group in the order they were added, the one on the
                // absent table included.
                Assert.Equal(new[] { lengths.Name, info.Name }, Enumerable.Range(0, group.Count).Select(i => group.get_Layer(i).Name));
                CloseForms();
            }
        }

        /// <summary>
        /// The validator the error checking dialog runs to find IDs not unique within their layer
        /// (or, global, within the model): the first of the network's definition marked so.
        /// </summary>
        private static IFogLayerValidator UniqueIdValidator(IFogStructure structure, bool global)
        {
            // Picks the first definition in the error checking items with any validator marked by
            // FogUniqueIdValidatorAttribute whose IsGlobal equals the flag, and returns that
            // definition's first validator. First throws if no definition matches.
            return structure.Network.ErrorCheckingItems.Definitions.First(definition => definition.Validators.Any(validator =>
                validator.GetType().GetCustomAttributes(false).OfType<FOG.Project.Validation.FogUniqueIdValidatorAttribute>()
                    .Any(attribute => attribute.IsGlobal == global))).Validators.First();
        }

        private static void CloseForms()
        {
            // The forms are copied to an array first because closing a form removes it from
            // Application.OpenForms, and changing a collection while enumerating it throws.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                form.Close();
            }
        }
    }
}
