/*
 * Checks round trips and imports of a project's data. The native tests write rows into one new
 * project, export them to a GUID-named .idbf file in the temp folder, and import that file into a
 * second project from the same environment, limited to one HeNativeImportSection. They then
 * compare the values read back, and delete the file in a finally block. The geodatabase tests
 * build a personal or file geodatabase in the project's folder and drive the import wizard through
 * DataTransferWizardTests, typing paths and choosing datasets by control name. A last test checks
 * that importing a missing database throws and leaves no file behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Factories;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.HystemExtran7;
using FOG.Project.ProjectManagement;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;
using Wizard = FOG.Tests.DataTransferWizardTests;
using Set2D = CalveNia.HE7Flooding2D.Structure.Flooding2DStructureConstants.Simulation2DParameterSet;

namespace FOG.Tests
{
    /// <summary>
    /// Import and export from file of a HystemExtran 7 project: the native HystemExtran database
    /// and the personal geodatabase (MDB) import, as the export command and the import wizard
    /// reach them once the licence lets them through.
    /// </summary>
    [Collection("Host")]
    public class HeImportTests
    {
        [Fact]
        public void ANetworkExportedToANativeDatabaseIsImportedBack()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia source = environment.CreateAndOpenProject("Exported");
                IFogElement manholes = source.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = source.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                // One edit session on the source project's workspace holds all three rows;
                // StopEditing(true) saves them before the export reads them.
                var edit = (IWorkspaceEdit)source.Structure.Workspace;
                edit.StartEditing(false);
                // AddRow takes structure field constants with their values and maps the constants
                // to field names. M1 and M2 are 100 apart on x.
                AddRow(manholes, He7Environment.Point(1000, 2000), StructureConstants.Manholes.MANHOLE_ID, "M1",
                    StructureConstants.Manholes.TOP_LEVEL, 12.5, StructureConstants.Manholes.BOTTOM_LEVEL, 10.0);
                AddRow(manholes, He7Environment.Point(1100, 2000), StructureConstants.Manholes.MANHOLE_ID, "M2",
                    StructureConstants.Manholes.TOP_LEVEL, 11.0, StructureConstants.Manholes.BOTTOM_LEVEL, 9.5);
                // P1 runs from M1 to M2, with levels 10.0 and 9.5 and a diameter of 0.3.
                AddRow(pipes, He7Environment.Line(1000, 2000, 1100, 2000), StructureConstants.Pipes.PIPE_ID, "P1",
                    StructureConstants.Pipes.FROM_MANHOLE_ID, "M1", StructureConstants.Pipes.TO_MANHOLE_ID, "M2",
                    StructureConstants.Pipes.FROM_LEVEL, 10.0, StructureConstants.Pipes.TO_LEVEL, 9.5,
                    StructureConstants.Pipes.DIAMETER, 0.3);
                edit.StopEditing(true);
                // A fresh GUID-named file, so concurrent or earlier runs never collide.
                string database = Path.Combine(Path.GetTempPath(), "fog-he7-native-" + Guid.NewGuid().ToString("N") + ".idbf");
                try
                {
                    ((HystemExtran7Project)source).ExportNativeDatabase(database);

                    // A second project of the same environment receives the import through
                    // ImportNativeDatabase of FOGHystemExtranProject.
                    var target = (FOGHystemExtranProject)environment.CreateAndOpenProject("Imported");
                    // Only the NetworkElements section is requested, with All as the transfer
                    // mode.
                    target.ImportNativeDatabase(database, ImportDataTransferMode.All, new[] { HeNativeImportSection.NetworkElements });

                    manholes = target.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                    pipes = target.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                    // Sorted by ID, so the checks below don't depend on the order in which the
                    // cursor returns rows; manholeRows[0] is M1 and manholeRows[1] is M2.
                    var manholeRows = Rows(manholes).OrderBy(row => manholes.GetRowValue<string>(row, StructureConstants.Manholes.MANHOLE_ID)).ToList();
                    Assert.Equal(new object[] { "M1", "M2" }, manholeRows.Select(row => manholes.GetRowValue(row, StructureConstants.Manholes.MANHOLE_ID)));
                    // GetNullableRowValue yields double?, so a level lost on the way would come
                    // back as null and fail here.
                    Assert.Equal(new double?[] { 12.5, 11.0 }, manholeRows.Select(row => manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.TOP_LEVEL)));
                    Assert.Equal(new double?[] { 10.0, 9.5 }, manholeRows.Select(row => manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.BOTTOM_LEVEL)));
                    // M2's point keeps its x of 1100 to six decimals, so geometry survives the
                    // round trip as well as attributes.
                    Assert.Equal(1100.0, ((IPoint)((IFeature)manholeRows[1]).Shape).X, 6);

                    IFeature pipe = (IFeature)Assert.Single(Rows(pipes));
                    Assert.Equal("P1", pipes.GetRowValue(pipe, StructureConstants.Pipes.PIPE_ID));
                    Assert.Equal("M1", pipes.GetRowValue(pipe, StructureConstants.Pipes.FROM_MANHOLE_ID));
                    Assert.Equal("M2", pipes.GetRowValue(pipe, StructureConstants.Pipes.TO_MANHOLE_ID));
                    Assert.Equal(9.5, pipes.GetNullableRowValue<double>(pipe, StructureConstants.Pipes.TO_LEVEL));
                    Assert.Equal(0.3, pipes.GetNullableRowValue<double>(pipe, StructureConstants.Pipes.DIAMETER));
                    // the pipe is drawn between its imported manholes
                    Assert.Equal(100.0, ((IPolyline)pipe.Shape).Length, 6);
                }
                finally
                {
                    // File.Delete does not throw for a missing file, so this cleanup also works
                    // when the export failed before writing anything.
                    File.Delete(database);
                }
            }
        }

        [Fact]
        public void A2DParameterSetExportedToANativeDatabaseIsImportedBack()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia source = environment.CreateAndOpenProject("Exported2D");
                IFogElement sets = source.Structure[Set2D.ELEMENT_NAME];
                var edit = (IWorkspaceEdit)source.Structure.Workspace;
                edit.StartEditing(false);
                // The row is written straight into the element's table and stored within the edit
                // session. OUTPUT_TIMESTEPS_ACTIVE is not set, and the assertion further down
                // relies on that.
                IRow row = sets.ESRITable.CreateRow();
                sets.SetRowValue(row, Set2D.NAME, "Heavy rain");
                sets.SetRowValue(row, Set2D.MODEL_DIRECTORY, "Model1");
                sets.SetRowValue(row, Set2D.EXTRAN_PARAMETER_SET, "Extran1");
                sets.SetRowValue(row, Set2D.SIMULATION_2D_START, new DateTime(2020, 6, 1, 12, 30, 0));
                sets.SetRowValue(row, Set2D.MAXIMUM_EXCHANGE_TIMESTEP, 5.0);
                sets.SetRowValue(row, Set2D.MINIMUM_EXCHANGE_TIMESTEP, 0.5);
                sets.SetRowValue(row, Set2D.START_2D_LATER, true);
                sets.SetRowValue(row, Set2D.OUTPUT_TIMESTEP, 2.5);
                row.Store();
                edit.StopEditing(true);
                string database = Path.Combine(Path.GetTempPath(), "fog-he7-native-2d-" + Guid.NewGuid().ToString("N") + ".idbf");
                try
                {
                    ((HystemExtran7Project)source).ExportNativeDatabase(database);

                    var target = (FOGHystemExtranProject)environment.CreateAndOpenProject("Imported2D");
                    // Only the Extran2DParameterSets section is requested.
                    target.ImportNativeDatabase(database, ImportDataTransferMode.All, new[] { HeNativeImportSection.Extran2DParameterSets });

                    sets = target.Structure[Set2D.ELEMENT_NAME];
                    // One parameter set comes back, and each value set on the source row is
                    // compared with what was written.
                    IRow set = Assert.Single(Rows(sets));
                    Assert.Equal("Heavy rain", sets.GetRowValue<string>(set, Set2D.NAME));
                    Assert.Equal("Model1", sets.GetRowValue<string>(set, Set2D.MODEL_DIRECTORY));
                    Assert.Equal("Extran1", sets.GetRowValue<string>(set, Set2D.EXTRAN_PARAMETER_SET));
                    Assert.Equal(new DateTime(2020, 6, 1, 12, 30, 0), sets.GetNullableRowValue<DateTime>(set, Set2D.SIMULATION_2D_START));
                    Assert.Equal(5.0, sets.GetNullableRowValue<double>(set, Set2D.MAXIMUM_EXCHANGE_TIMESTEP));
                    Assert.Equal(0.5, sets.GetNullableRowValue<double>(set, Set2D.MINIMUM_EXCHANGE_TIMESTEP));
                    Assert.Equal(true, sets.GetNullableRowValue<bool>(set, Set2D.START_2D_LATER));
                    // the flag left empty is exported as false, the output time step in minutes
                    Assert.Equal(false, sets.GetNullableRowValue<bool>(set, Set2D.OUTPUT_TIMESTEPS_ACTIVE));
                    Assert.Equal(2.5, sets.GetNullableRowValue<double>(set, Set2D.OUTPUT_TIMESTEP));
                }
                finally
                {
                    File.Delete(database);
                }
            }
        }

        [Fact]
        public void TheNetworkOfAPersonalGeodatabaseIsImported()
        {
            using (var environment = new He7Environment())
            {
                // NetworkEditingTests.Open gives a project with a map document path, and the
                // source geodatabase is created in that document's folder.
                ICalveNia project = NetworkEditingTests.Open(environment, "Mdb");
                string source = CreateSourceMdb(Path.GetDirectoryName(project.MxdFilePath));
                // Collects the messages shown during the transfer; if any appear, the test fails
                // with all of them joined.
                var messages = new List<string>();

                // The callback fills in the open wizard: first the network workspace path, then a
                // dataset and column choices for each element. OK starts the transfer.
                Wizard.Transfer(environment, messages, wizard =>
                {
                    Wizard.Type(wizard, "txtNetworkWorkspacePath", source);
                    // The strings after the element and dataset names pair names with the source
                    // columns that CreateSourceMdb creates (ID, TOPLEVEL, FROMMANHOLEID,
                    // TOMANHOLEID).
                    Wizard.Choose(wizard, "Manhole", "Manhole", "ManholeID", "ID", "TopLevel", "TOPLEVEL");
                    Wizard.Choose(wizard, "Pipe", "Pipe", "PipeID", "ID", "FromManholeID", "FROMMANHOLEID", "ToManholeID", "TOMANHOLEID");
                    Wizard.Ok(wizard);
                });

                Assert.True(messages.Count == 0, string.Join(Environment.NewLine, messages));
                IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
                var manholeRows = Rows(manholes).ToList();
                // The rows are read in cursor order, and the assertion expects M1 before M2, the
                // order in which CreateSourceMdb adds them.
                Assert.Equal(new object[] { "M1", "M2" }, manholeRows.Select(row => manholes.GetRowValue(row, StructureConstants.Manholes.MANHOLE_ID)));
                Assert.Equal(new double?[] { 12.5, 11.0 }, manholeRows.Select(row => manholes.GetNullableRowValue<double>(row, StructureConstants.Manholes.TOP_LEVEL)));
                IRow pipe = Assert.Single(Rows(pipes));
                Assert.Equal("M2", pipes.GetRowValue(pipe, StructureConstants.Pipes.TO_MANHOLE_ID));
                // The source pipe has no length column, so the 100 comes from its line from x 1000
                // to x 1100; the comparison uses three decimals.
                Assert.Equal(100.0, (double)pipes.GetRowValue(pipe, StructureConstants.Pipes.LENGTH), 3);
            }
        }

        [Fact]
        public void TheRainGaugesOfAGeodatabaseAreImported()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = NetworkEditingTests.Open(environment, "Raingauges");
                string folder = Path.GetDirectoryName(project.MxdFilePath);
                // This time a file geodatabase, Source.gdb in the project's folder, holding a
                // point class Raingauge with a string ID column.
                IWorkspaceName name = new ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass().Create(folder, "Source.gdb", null, 0);
                var source = (IWorkspace)((ESRI.ArcGIS.esriSystem.IName)name).Open();
                ((IWorkspaceEdit)source).StartEditing(false);
                IFeatureClass gauges = GdbUtils.CreateFeatureClass(source, "Raingauge", esriGeometryType.esriGeometryPoint, He7Environment.SpatialReference,
                    new[] { GdbUtils.CreateField("ID", "ID", esriFieldType.esriFieldTypeString, 20, null, true) });
                He7Environment.AddFeature(gauges, He7Environment.Point(1000, 2000), "ID", "RG1");
                He7Environment.AddFeature(gauges, He7Environment.Point(1500, 2500), "ID", "RG2");
                ((IWorkspaceEdit)source).StopEditing(true);

                // the import wizard's auxiliary page: the dataset and its columns as the rules of the element pick them
                Wizard.Transfer(environment, new List<string>(), wizard =>
                {
                    // The auxiliary tab is selected by control name before its path box is filled.
                    // The tab control is searched recursively and the tab page only among the tab
                    // control's direct children, and Single fails the test if a name is missing or
                    // repeated.
                    var pages = (TabControl)wizard.Controls.Find("m_tcImport", true).Single();
                    pages.SelectedTab = (TabPage)pages.Controls.Find("m_tbpAuxiliaries", false).Single();
                    Wizard.Type(wizard, "m_txtAuxiliaryWorkspacePath", Path.Combine(folder, "Source.gdb"));
                    Wizard.Ok(wizard);
                });

                IFogElement raingauges = project.Structure[He7StructureConstants.Raingauge.ELEMENT_NAME];
                // Both gauges arrive; their IDs are sorted so that their order in the table does
                // not matter.
                Assert.Equal(new[] { "RG1", "RG2" }, Rows(raingauges).Select(row => raingauges.GetRowValue<string>(row, He7StructureConstants.Raingauge.RAINGAUGE_ID)).OrderBy(id => id));
            }
        }

        [Fact]
        public void AMissingNativeDatabaseIsReportedAndNotCreated()
        {
            using (var environment = new He7Environment())
            {
                var project = (FOGHystemExtranProject)environment.CreateAndOpenProject("Missing");
                // A GUID-named path that nothing creates.
                string database = Path.Combine(Path.GetTempPath(), "fog-he7-missing-" + Guid.NewGuid().ToString("N") + ".idbf");

                // ImportNativeDatabase must throw EvdaniaDatabaseException. Its message has to
                // contain the path, and afterwards no file may exist there.
                var error = Assert.Throws<Evdania.Extran.Database.EvdaniaDatabaseException>(() =>
                    project.ImportNativeDatabase(database, ImportDataTransferMode.All, new[] { HeNativeImportSection.NetworkElements }));

                Assert.Contains(database, error.Message);
                Assert.False(File.Exists(database));
            }
        }

        /// <summary>
        /// A personal geodatabase with two manholes (top levels 12.5 and 11.0) and the 100 m long
        /// pipe between them.
        /// </summary>
        private static string CreateSourceMdb(string folder)
        {
            // Create returns a name, which is opened through IName to get the workspace. The path
            // returned at the end is built separately from the folder and file name.
            IWorkspaceName name = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass().Create(folder, "Source.mdb", null, 0);
            var workspace = (IWorkspace)((ESRI.ArcGIS.esriSystem.IName)name).Open();
            var edit = (IWorkspaceEdit)workspace;
            edit.StartEditing(false);
            // Manhole gets ID and TOPLEVEL columns, and Pipe gets ID, FROMMANHOLEID and
            // TOMANHOLEID; neither has a length column.
            IFeatureClass manholes = GdbUtils.CreateFeatureClass(workspace, "Manhole", esriGeometryType.esriGeometryPoint, He7Environment.SpatialReference,
                new[] { GdbUtils.CreateField("ID", "ID", esriFieldType.esriFieldTypeString, 20, null, true),
                        GdbUtils.CreateField("TOPLEVEL", "TOPLEVEL", esriFieldType.esriFieldTypeDouble, 0, null, true) });
            IFeatureClass pipes = GdbUtils.CreateFeatureClass(workspace, "Pipe", esriGeometryType.esriGeometryPolyline, He7Environment.SpatialReference,
                new[] { GdbUtils.CreateField("ID", "ID", esriFieldType.esriFieldTypeString, 20, null, true),
                        GdbUtils.CreateField("FROMMANHOLEID", "FROMMANHOLEID", esriFieldType.esriFieldTypeString, 20, null, true),
                        GdbUtils.CreateField("TOMANHOLEID", "TOMANHOLEID", esriFieldType.esriFieldTypeString, 20, null, true) });
            He7Environment.AddFeature(manholes, He7Environment.Point(1000, 2000), "ID", "M1", "TOPLEVEL", 12.5);
            He7Environment.AddFeature(manholes, He7Environment.Point(1100, 2000), "ID", "M2", "TOPLEVEL", 11.0);
            // P1 joins the two manholes' points, 100 long, and refers to the manholes by their
            // IDs.
            He7Environment.AddFeature(pipes, He7Environment.Line(1000, 2000, 1100, 2000), "ID", "P1", "FROMMANHOLEID", "M1", "TOMANHOLEID", "M2");
            edit.StopEditing(true);
            return Path.Combine(folder, "Source.mdb");
        }

        private static void AddRow(IFogElement element, IGeometry shape, params object[] fieldAndValue)
        {
            // Copies the pairs slot by slot. Each even slot's field constant is replaced by the
            // name FindESRIName finds for it, and each odd slot keeps its value, so (MANHOLE_ID,
            // "M1") becomes (the mapped field name, "M1"). Even slots must hold strings, and the
            // count must be even, or [i + 1] runs past the array.
            var values = new object[fieldAndValue.Length];
            for (int i = 0; i < fieldAndValue.Length; i += 2)
            {
                values[i] = element.Fields.FindESRIName((string)fieldAndValue[i]);
                values[i + 1] = fieldAndValue[i + 1];
            }
            He7Environment.AddFeature(element.ESRIFeatureClass, shape, values);
        }

        internal static IEnumerable<IRow> Rows(IFogElement element)
        {
            // Collects the rows into a list while the cursor is open, because the using block
            // disposes the cursor before any caller enumerates the result. The CAD import tests
            // use this helper too.
            var rows = new List<IRow>();
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, false))
            {
                foreach (IRow row in cursor.Rows)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }
    }
}
