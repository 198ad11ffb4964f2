/*
 * Runs the project update that the updater window only starts: ProjectDatabaseUpdator backs up the
 * project folder and logs failures instead of throwing, and He7Updater's translation task moves
 * English datasets into the German datasets of a template. Each test builds file geodatabases
 * inside the temporary folder m_folder, and Dispose removes that folder after the test. Small
 * helpers create point classes, tables and rows and read them back. TemplateWorkspace hands the
 * test's own geodatabase to the updater as its template. A separate test checks that the metadata
 * editor keeps a property written twice only once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Fog.Application;
using FOG.Common;
using FOG.Common.Files;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update;
using ProjectUpdater;
using ProjectUpdater.Updaters;
using Xunit;

namespace FOG.Tests
{
    // 023 ProjectUpdater: the program's window only starts the update; these run what it runs.
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a folder of its own, and
        /// nothing one test writes is seen by another.
        /// </summary>
        private readonly FogTemporaryDirectory m_folder = new FogTemporaryDirectory();
        /// <summary>
        /// Every class and point the helpers create uses this one reference, so project and
        /// template geometries always agree on it.
        /// </summary>
        private readonly ISpatialReference m_reference = GeometryUtils.CreateSpatialReference(25832);

        public void Dispose()
        {
            // Deletes the folder together with every geodatabase, metadata file and backup the
            // test wrote.
            m_folder.Dispose();
        }

        [Fact]
        public void ProjectDatabaseIsBackedUpBesideTheProjectAndTheUpdateFailuresAreLogged()
        {
            // The project folder lies directly in m_folder, so a backup placed beside it and named
            // after it ends up where the backup check searches.
            string project = Path.Combine(m_folder.DirectoryPath, "Harbour");
            IWorkspace workspace = GdbUtils.CreateWorkspace(Path.Combine(project, "Model.gdb"), WorkspaceType.FileBased);
            AddPoint(CreatePointClass(workspace, "Node"), "N1", 1, 1);
            string metadata = Path.Combine(project, "metadata.xml");
            // The metadata starts as a bare "<TASKS />" so that a later check can tell whether the
            // update rewrote it.
            File.WriteAllText(metadata, "<TASKS />");

            // the collector finds the updaters the project type assemblies export (017's Epanet updater)
            var updator = new ProjectDatabaseUpdator { WorkspacePath = workspace.PathName, ProgressBar = new DummyProgressBar() };
            // Single throws if the collector offers no Epanet updater or more than one, so this
            // line also checks that exactly one is registered.
            IFogExternalProjectUpdator epanet = updator.Updators.Single(u => u.ProjectType == ProjectTypes.Epanet);

            // The backup is made before the updater runs; the updater's failure then ends up in
            // updator.Log rather than as an exception.
            updator.Update(epanet);

            // The pattern is the folder name, an underscore, any suffix and .bak, and Single
            // demands exactly one such file.
            Assert.Single(Directory.GetFiles(m_folder.DirectoryPath, "Harbour_*.bak"));
            // the collector's template dataset finds no installed templates: logged (critical), not thrown,
            // and the project keeps its old version
            Assert.Contains(updator.Log, entry => entry.Type == EventType.Critical);
            // The unchanged text shows that the failed run wrote no new version into the metadata.
            Assert.Equal("<TASKS />", File.ReadAllText(metadata));
        }

        [Fact]
        public void AnUpdateThatCannotStartIsLoggedAndMakesNoBackup()
        {
            // This path points to a geodatabase that was never created, so the update cannot open
            // its workspace.
            var updator = new ProjectDatabaseUpdator
            {
                WorkspacePath = Path.Combine(m_folder.DirectoryPath, "Missing", "Model.gdb"),
                ProgressBar = new DummyProgressBar()
            };

            // The test runs whatever updater the updator picked for itself, so the result does not
            // depend on which one that is.
            updator.Update(updator.CurrentUpdator);

            // Assert.Single proves that only one entry was logged and returns it for the next
            // checks.
            ILogEntry entry = Assert.Single(updator.Log);
            // The entry names no real update task, only the resource text UNKNOW_TASK.
            Assert.Equal(ProjectUpdater.Properties.Resources.UNKNOW_TASK, entry.Task);
            Assert.Equal(EventType.Critical, entry.Type);
            // No .bak file anywhere in the temporary folder shows that the backup is skipped when
            // the update cannot start.
            Assert.Empty(Directory.GetFiles(m_folder.DirectoryPath, "*.bak"));
        }

        [Fact]
        public void HeUpdaterMovesEnglishDatasetsIntoTheGermanTemplateDatasets()
        {
            // The project uses English names: a Manhole point class and a Connection table whose
            // AreaDatasetName field names area classes.
            IWorkspace project = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "Model.gdb"), WorkspaceType.FileBased);
            IFeatureClass manholes = CreatePointClass(project, "Manhole");
            AddPoint(manholes, "M1", 1, 1);
            AddPoint(manholes, "M2", 2, 5);
            ITable connections = CreateTable(project, "Connection", "AreaDatasetName");
            // Building is a name the translation knows; it should become Gebaeudeflaeche.
            AddRow(connections, "AreaDatasetName", "Building");
            // Elsewhere is a name the translation does not know; the final check expects it to
            // stay unchanged.
            AddRow(connections, "AreaDatasetName", "Elsewhere");

            // The template holds only the German targets: Schacht with the same NAME text field,
            // and Zuordnung with Layer_Flaeche.
            IWorkspace template = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "Template.gdb"), WorkspaceType.FileBased);
            CreatePointClass(template, "Schacht");
            CreateTable(template, "Zuordnung", "Layer_Flaeche");

            // WorkspaceName is assigned after the initializer because it needs
            // updater.ProjectType, which is only available once the object exists.
            var updater = new He7Updater
            {
                TemplateDataset = new TemplateWorkspace(template),
                RepositoryLayout = new FogInvariantRepositoryDescription(),
                ProjectContext = new ExternalProjectUpdaterProjectContext(new FogApplicationFactory().CreateApplication())
            };
            updater.WorkspaceName = new CalveNiaWorkspaceName { Workspace = project, ProjectType = updater.ProjectType };
            // only the translation, as a user picks it among the update tasks
            foreach (var task in updater.UpdateTasks)
            {
                // Tasks are matched by their runtime class name, so renaming that class would
                // exclude every task and make this test fail.
                task.IsIncluded = task.GetType().Name == "TranslateHeToGermanTask";
            }

            updater.Perform();

            // Only critical entries are ruled out here; warnings or errors alone would not fail
            // the test.
            Assert.DoesNotContain(updater.Log, entry => entry.Type == EventType.Critical);
            var workspace = (IWorkspace2)project;
            // Both English datasets must be gone after the move.
            Assert.False(workspace.get_NameExists(esriDatasetType.esriDTFeatureClass, "Manhole"));
            Assert.False(workspace.get_NameExists(esriDatasetType.esriDTTable, "Connection"));
            IFeatureClass schacht = ((IFeatureWorkspace)project).OpenFeatureClass("Schacht");
            // The values are sorted first because the test does not fix the order in which the
            // cursor returns rows.
            Assert.Equal(new[] { "M1", "M2" }, Values((ITable)schacht, "NAME").OrderBy(v => v));
            // M2 was stored at (2, 5), so a Y of 5.0 shows that the shape was copied along with
            // the attributes.
            Assert.Equal(5.0, ((IPoint)Features(schacht).Single(f => (string)f.get_Value(f.Fields.FindField("NAME")) == "M2").Shape).Y);
            // the connection rows name the German area class; an unknown name stays
            Assert.Equal(new[] { "Elsewhere", "Gebaeudeflaeche" },
                         Values(((IFeatureWorkspace)project).OpenTable("Zuordnung"), "Layer_Flaeche").OrderBy(v => v));
        }

        [Fact]
        public void AMetadataPropertyWrittenTwiceIsKeptOnceWithTheLastValue()
        {
            // the project's metadata as the template has it; the update writes the version twice
            string metadata = Path.Combine(m_folder.DirectoryPath, "metadata.xml");
            // The file holds one Metadata fields task with a single Engine property, so after the
            // two writes exactly two SIMPLE_PROPERTY elements should remain.
            File.WriteAllText(metadata, "<METADATA><TASKS><TASK id=\"Metadata fields\"><SIMPLE_PROPERTY name=\"Engine\" value=\"Epanet\" /></TASK></TASKS></METADATA>");
            // The test reloads the file from disk afterwards, so the editor's writes must have
            // reached the file by then.
            var editor = new FOG.Project.ProjectManagement.Update.Subtasks.FogMetadataExternalEditor(metadata);

            editor.InsertOrUpdateSingleProperty("Build", "1.0.0.0");
            // The second call must replace the first value, not add a second Build element.
            editor.InsertOrUpdateSingleProperty("Build", "1.0.0.1");

            var document = new System.Xml.XmlDocument();
            document.Load(metadata);
            // The XPath selects Build properties only inside the Metadata fields task.
            System.Xml.XmlNodeList builds = document.SelectNodes("//TASKS/TASK[@id='Metadata fields']/SIMPLE_PROPERTY[@name='Build']");
            Assert.Equal(1, builds.Count);
            Assert.Equal("1.0.0.1", builds[0].Attributes["value"].Value);
            // Two means Engine was kept and there is a single Build; a duplicate Build or a lost
            // Engine would change this count.
            Assert.Equal(2, document.SelectNodes("//SIMPLE_PROPERTY").Count);
        }

        [Fact]
        public void HeUpdaterKeepsTheEnglishDatasetsWhenTheirRowsCannotBeCopied()
        {
            IWorkspace project = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "Model.gdb"), WorkspaceType.FileBased);
            AddPoint(CreatePointClass(project, "Manhole"), "M1", 1, 1);

            // the template's manhole class holds NAME as a number, so the manhole's text does not fit it
            IWorkspace template = GdbUtils.CreateWorkspace(Path.Combine(m_folder.DirectoryPath, "Template.gdb"), WorkspaceType.FileBased);
            // In the template NAME is a Double, while the project stores NAME as text, so copying
            // the text "M1" into it must fail.
            GdbUtils.CreateFeatureClass(template, "Schacht", esriGeometryType.esriGeometryPoint, m_reference, new[]
            {
                GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeDouble, 0, DBNull.Value, true)
            });

            var updater = new He7Updater
            {
                TemplateDataset = new TemplateWorkspace(template),
                RepositoryLayout = new FogInvariantRepositoryDescription(),
                ProjectContext = new ExternalProjectUpdaterProjectContext(new FogApplicationFactory().CreateApplication())
            };
            updater.WorkspaceName = new CalveNiaWorkspaceName { Workspace = project, ProjectType = updater.ProjectType };
            foreach (var task in updater.UpdateTasks)
            {
                task.IsIncluded = task.GetType().Name == "TranslateHeToGermanTask";
            }

            updater.Perform();

            // the failed copy is reported and the manholes stay where they were
            Assert.Contains(updater.Log, entry => entry.Type == EventType.Error);
            // Manhole still exists, so the translation leaves the source dataset in place when
            // copying its rows failed.
            Assert.True(((IWorkspace2)project).get_NameExists(esriDatasetType.esriDTFeatureClass, "Manhole"));
            // The source rows are also unchanged: exactly one row, still named M1.
            Assert.Equal(new[] { "M1" }, Values(((IFeatureWorkspace)project).OpenTable("Manhole"), "NAME"));
        }

        /// <summary>
        /// Every point class gets the same nullable 50-character NAME text field, which AddPoint
        /// and the checks look up by that name.
        /// </summary>
        private IFeatureClass CreatePointClass(IWorkspace workspace, string name)
        {
            return GdbUtils.CreateFeatureClass(workspace, name, esriGeometryType.esriGeometryPoint, m_reference, new[]
            {
                GdbUtils.CreateField("NAME", "NAME", esriFieldType.esriFieldTypeString, 50, DBNull.Value, true)
            });
        }

        /// <summary>
        /// GdbUtils.CreateTable supplies the bare table; the single nullable text field the tests
        /// read is added afterwards.
        /// </summary>
        private static ITable CreateTable(IWorkspace workspace, string name, string field)
        {
            ITable table = GdbUtils.CreateTable(workspace, name);
            table.AddField(GdbUtils.CreateField(field, field, esriFieldType.esriFieldTypeString, 50, DBNull.Value, true));
            return table;
        }

        private void AddPoint(IFeatureClass featureClass, string name, double x, double y)
        {
            IFeature feature = featureClass.CreateFeature();
            // The point gets the shared reference, matching the class it is stored in.
            feature.Shape = new PointClass { X = x, Y = y, SpatialReference = m_reference };
            feature.set_Value(featureClass.FindField("NAME"), name);
            // Store writes the feature into the geodatabase; without it the feature would not be
            // saved.
            feature.Store();
        }

        private static void AddRow(ITable table, string field, string value)
        {
            IRow row = table.CreateRow();
            row.set_Value(table.FindField(field), value);
            row.Store();
        }

        /// <summary>
        /// This is lazy: the cursor is opened only when enumeration starts. The cursor is not
        /// recycling, so each yielded feature is a separate object that can be kept after the loop
        /// moves on, as the M2 check does.
        /// </summary>
        private static IEnumerable<IFeature> Features(IFeatureClass featureClass)
        {
            IFeatureCursor cursor = featureClass.Search(null, false);
            IFeature feature;
            while ((feature = cursor.NextFeature()) != null)
            {
                yield return feature;
            }
        }

        /// <summary>
        /// Reads the field from all rows in cursor order; Convert.ToString turns DBNull into an
        /// empty string.
        /// </summary>
        private static List<string> Values(ITable table, string field)
        {
            var values = new List<string>();
            ICursor cursor = table.Search(null, false);
            int index = table.FindField(field);
            IRow row;
            while ((row = cursor.NextRow()) != null)
            {
                values.Add(Convert.ToString(row.get_Value(index)));
            }
            return values;
        }

        // The updater's template: the installed template geodatabase, here one the test writes.
        private class TemplateWorkspace : ICalveNiaTemplateDataset
        {
            private readonly IWorkspace m_workspace;

            public TemplateWorkspace(IWorkspace workspace)
            {
                m_workspace = workspace;
            }

            public string Caption { get { return "Hystem Extran 7"; } }

            public string Name { get { return "HystemExtran7"; } }

            /// <summary>
            /// Returns the test's workspace whatever template name is asked for.
            /// </summary>
            public IWorkspace OpenTemplateWorkspace(ICalveNiaTemplateName templateName)
            {
                return m_workspace;
            }

            /// <summary>
            /// Any request for a map document throws, so a test that reached this call would fail.
            /// </summary>
            public string GetPathToDefaultTemplateMapDocument(ProjectTypes projectType)
            {
                throw new NotSupportedException();
            }
        }
    }
}
