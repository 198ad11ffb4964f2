/*
 * Drives the CAD import of a project end to end on real files: each test writes an ASCII DXF
 * drawing into its own temporary folder, and the GIPS tests add a personal geodatabase beside it
 * whose HaltungsGrenze table pairs pipe IDs with drawing handles. The drawing is opened through a
 * workspace factory, the import parameters are built from the opened workspace layer, and
 * project.DataTransferer.ImportData performs the transfer. Afterwards the tests check the
 * catchment rows, their areas and the assigned connection rows. Each test clears
 * ImportedWorkspaceFactory and deletes its folder in a finally block, so both happen even when an
 * assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.DataTransfer;
using FOG.Project.DorneTia;
using FOG.Project.DorneTia.Catchment;
using FOG.Project.DorneTia.DataTransfer;
using FOG.Project.DorneTia.DataTransfer.Workspaces;
using Xunit;
using He7Environment = FOG.Tests.HystemExtranTests.He7Environment;

namespace FOG.Tests
{
    /// <summary>
    /// The area import of a HystemExtran 7 project from a CAD drawing, and the GIPS import (the
    /// catchments of a drawing joined to their pipes by the drawing's companion database), as the
    /// import wizard and the GIPS workspaces hand them to the project's data transferer.
    /// </summary>
    [Collection("Host")]
    public class HeCadImportTests
    {
        [Fact]
        public void ThePolygonsOfADrawingLayerBecomeCatchments()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Cad");
                string folder = CreateFolder();
                try
                {
                    // Two areas on different layers. Only FLAECHEN is associated below, so the
                    // STRASSEN polygon must not be imported. The FLAECHEN square of 100 by 100
                    // gives the 10000 asserted at the end.
                    string drawing = WriteDrawing(folder, "areas.dxf",
                        Polygon("2A", "FLAECHEN", 1000, 2000, 1100, 2100), Polygon("2B", "STRASSEN", 1200, 2000, 1250, 2100));
                    // the area workspace of the import wizard, the drawing's layers offered as datasets
                    var layer = (HeImportWorkspaceLayer)new HeAreaWorkspaceFactory(project).OpenWorkspaceLayer(drawing);
                    // The dataset of one drawing layer; its table, layer field and layer name feed
                    // the ImportInfo below, which is how the test keeps the import to that layer.
                    IHeCadLayerDatasetInfo areas = layer.CadLayerDatasets["FLAECHEN"];
                    IFogElement catchments = project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                    // Map and original spatial references are the same, so the asserted areas are
                    // those of the drawing's own coordinates. CADPath joins the workspace
                    // directory with the layer's first feature dataset name, and the field map
                    // passed to ImportInfo is empty.
                    var parameters = new HeDataImportParameters
                    {
                        TransferMode = ImportDataTransferMode.All,
                        ImportWorkspace = layer.Workspace,
                        MaxStepsToImport = 1,
                        MapSpatialReference = He7Environment.SpatialReference,
                        AdditionalOptions = new ImportOptions
                        {
                            OriginalSpatialReference = He7Environment.SpatialReference,
                            CADPath = Path.Combine(layer.Workspace.WorkspaceDirectory, layer.FeatureDatasetsNames.First())
                        },
                        Associations = new Dictionary<string, ICalveNiaTableImportInfo>
                        {
                            { catchments.InternalName, new ImportInfo(catchments, layer.TryGetTable(areas.TableName), new Dictionary<string, string>(),
                                areas.LayerFieldName, areas.LayerName, null) }
                        }
                    };

                    // The second argument is left null, as it is in ImportGips.
                    project.DataTransferer.ImportData(parameters, null);

                    // Single both proves that the STRASSEN polygon was left out and yields the one
                    // imported catchment; Rows is the HeImportTests helper that reads every row of
                    // an element.
                    IFeature catchment = (IFeature)Assert.Single(HeImportTests.Rows(catchments));
                    // The drawing carries no ID column and the field map is empty, so a non-empty
                    // ID shows that the import assigned one.
                    Assert.False(string.IsNullOrEmpty(catchments.GetRowValue<string>(catchment, StructureConstants.Catchments.CATCHMENT_ID)));
                    // 100 × 100 map units, compared to three decimal places.
                    Assert.Equal(10000.0, ((IArea)catchment.Shape).Area, 3);
                }
                finally
                {
                    // Runs before the folder is deleted, and runs even when an assertion fails.
                    ImportedWorkspaceFactory.Clear();
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void AGipsCatchmentIsCreatedAndConnectedToItsPipe()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Gips");
                // Adds P1 from M1 to M2 along y = 2000, which is the edge the two drawn areas
                // share.
                AddPipe(project);
                string folder = CreateFolder();
                try
                {
                    // Area 2A spans 1000–1100 by 2000–2050, giving 5000, and area 2B spans
                    // 1000–1100 by 1900–2000, giving 10000. Both lie on the same layer, so the
                    // layer does not decide which one is imported.
                    string drawing = WriteDrawing(folder, "net.dxf",
                        Polygon("2A", "GIPS_FLAECHE", 1000, 2000, 1100, 2050), Polygon("2B", "GIPS_FLAECHE", 1000, 1900, 1100, 2000));
                    // the pipe boundaries of GIPS: the first area drains to P1, the second to a pipe the project lacks
                    CreateCompanionDatabase(folder, "net.mdb", "P1", "2A", "P9", "2B");

                    // Imports with the GIPS options. The companion database net.mdb lies beside
                    // net.dxf and has the same base name.
                    ImportGips(project, drawing, ImportDataTransferMode.All);

                    IFogElement catchments = project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                    // Only 2A survives. Its handle is paired with P1, which exists, while 2B is
                    // paired with P9, which the project lacks. The area of 5000 identifies the
                    // survivor as 2A.
                    IFeature catchment = (IFeature)Assert.Single(HeImportTests.Rows(catchments));
                    Assert.Equal(5000.0, ((IArea)catchment.Shape).Area, 3);
                    string catchmentId = catchments.GetRowValue<string>(catchment, StructureConstants.Catchments.CATCHMENT_ID);
                    // Connections keeps only assigned rows, so the two pairs must result in
                    // exactly one assignment.
                    IFogConnectionTableRow connection = Assert.Single(Connections(project));
                    Assert.Equal("P1", connection.ConnectionPointID);
                    // The connection refers to the imported catchment by the same ID that its row
                    // holds.
                    Assert.Equal(catchmentId, connection.CatchmentID);
                    IFogElement connectionPoints = project.Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
                    // The connection points hold P1 alone; P9 does not become one.
                    Assert.Equal(new object[] { "P1" }, HeImportTests.Rows(connectionPoints).Select(row => connectionPoints.GetRowValue(row, StructureConstants.ConnectionPoints.CONNECTION_POINT_ID)));
                }
                finally
                {
                    ImportedWorkspaceFactory.Clear();
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// Updating the existing catchments replaces the catchment connected to the pipe by the
        /// drawing's one.
        /// </summary>
        [Fact]
        public void AGipsUpdateReplacesTheCatchmentOfThePipe()
        {
            using (var environment = new He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("GipsUpdate");
                AddPipe(project);
                string folder = CreateFolder();
                try
                {
                    // The first drawing has 2A at 100 by 50, an area of 5000, paired with P1 in
                    // the database.
                    string drawing = WriteDrawing(folder, "net.dxf", Polygon("2A", "GIPS_FLAECHE", 1000, 2000, 1100, 2050));
                    CreateCompanionDatabase(folder, "net.mdb", "P1", "2A");
                    ImportGips(project, drawing, ImportDataTransferMode.All);
                    // The drawing is replaced at the same path with the same handle 2A, so the
                    // unchanged database still pairs it with P1. Only the height shrinks to 20,
                    // which gives 2000.
                    File.Delete(drawing);
                    drawing = WriteDrawing(folder, "net.dxf", Polygon("2A", "GIPS_FLAECHE", 1000, 2000, 1100, 2020));
                    // The factory is cleared between the two imports, just as each test clears it
                    // before deleting its folder.
                    ImportedWorkspaceFactory.Clear();

                    // UpdateExisting is the mode under test; the first import used All.
                    ImportGips(project, drawing, ImportDataTransferMode.UpdateExisting);

                    IFogElement catchments = project.Structure[StructureConstants.Catchments.ELEMENT_NAME];
                    // There is still one catchment: the update replaces the 5000 one instead of
                    // adding a second.
                    IFeature catchment = (IFeature)Assert.Single(HeImportTests.Rows(catchments));
                    // The replacement's area of 100 by 20.
                    Assert.Equal(2000.0, ((IArea)catchment.Shape).Area, 3);
                    // There is still one assigned connection to P1, and it now carries the new
                    // catchment's ID.
                    IFogConnectionTableRow connection = Assert.Single(Connections(project));
                    Assert.Equal("P1", connection.ConnectionPointID);
                    Assert.Equal(catchments.GetRowValue<string>(catchment, StructureConstants.Catchments.CATCHMENT_ID), connection.CatchmentID);
                }
                finally
                {
                    ImportedWorkspaceFactory.Clear();
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// The GIPS import as the program's code offers it: the drawing and its companion database
        /// opened together, their catchment and connection associations, the GIPS option set.
        /// </summary>
        private static void ImportGips(ICalveNia project, string drawing, ImportDataTransferMode mode)
        {
            // Opens the drawing and its companion database together; the assertion fails the test
            // when OpenGipsWorkspaces returns false.
            var factory = new HeGipsWorkspaceFactory(project);
            HeImportWorkspaceLayer cad;
            HeImportWorkspaceLayer mdb;
            Assert.True(factory.OpenGipsWorkspaces(drawing, out cad, out mdb));
            // Unlike the area import, ImportFromGips is set, and the associations come from
            // GetGIPSAssociations on both layers instead of a hand-built dictionary. The
            // catchments and their connections then go through the one ImportData call.
            var parameters = new HeDataImportParameters
            {
                TransferMode = mode,
                ImportWorkspace = cad.Workspace,
                MaxStepsToImport = 1,
                MapSpatialReference = He7Environment.SpatialReference,
                AdditionalOptions = new ImportOptions
                {
                    ImportFromGips = true,
                    OriginalSpatialReference = He7Environment.SpatialReference,
                    CADPath = Path.Combine(cad.Workspace.WorkspaceDirectory, cad.FeatureDatasetsNames.First())
                },
                Associations = factory.GetGIPSAssociations(cad, mdb)
            };
            project.DataTransferer.ImportData(parameters, null);
        }

        /// <summary>
        /// The manholes M1 and M2 and the 100 m long pipe P1 between them.
        /// </summary>
        private static void AddPipe(ICalveNia project)
        {
            IFogElement manholes = project.Structure[StructureConstants.Manholes.ELEMENT_NAME];
            IFogElement pipes = project.Structure[StructureConstants.Pipes.ELEMENT_NAME];
            // The project's own workspace is edited directly in one session, which
            // StopEditing(true) saves; StartEditing(false) opens it without undo and redo.
            var edit = (IWorkspaceEdit)project.Structure.Workspace;
            edit.StartEditing(false);
            // FindESRIName turns the structure's field constant into the feature class's field
            // name, which AddFeature expects in its name/value pairs.
            He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1000, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M1");
            He7Environment.AddFeature(manholes.ESRIFeatureClass, He7Environment.Point(1100, 2000), manholes.Fields.FindESRIName(StructureConstants.Manholes.MANHOLE_ID), "M2");
            // The pipe's endpoints are the manholes' points, 100 apart, and it names them as its
            // from and to manholes.
            He7Environment.AddFeature(pipes.ESRIFeatureClass, He7Environment.Line(1000, 2000, 1100, 2000), pipes.Fields.FindESRIName(StructureConstants.Pipes.PIPE_ID), "P1",
                pipes.Fields.FindESRIName(StructureConstants.Pipes.FROM_MANHOLE_ID), "M1", pipes.Fields.FindESRIName(StructureConstants.Pipes.TO_MANHOLE_ID), "M2");
            edit.StopEditing(true);
        }

        /// <summary>
        /// The companion database of a GIPS drawing: its pipe boundary table, one row (pipe,
        /// handle of the area) per pair given.
        /// </summary>
        private static void CreateCompanionDatabase(string folder, string name, params string[] pipeAndHandle)
        {
            // Create returns a workspace name, not an open workspace; opening it through IName
            // yields the workspace that receives the table.
            IWorkspaceName workspaceName = new ESRI.ArcGIS.DataSourcesGDB.AccessWorkspaceFactoryClass().Create(folder, name, null, 0);
            var workspace = (IWorkspace)((ESRI.ArcGIS.esriSystem.IName)workspaceName).Open();
            var edit = (IWorkspaceEdit)workspace;
            edit.StartEditing(false);
            ITable boundaries = GdbUtils.CreateTable(workspace, "HaltungsGrenze");
            // The string columns hold up to 20 characters, enough for the pipe IDs and handles
            // written below.
            boundaries.AddField(GdbUtils.CreateField("Haltung", "Haltung", esriFieldType.esriFieldTypeString, 20, null, true));
            boundaries.AddField(GdbUtils.CreateField("Handle", "Handle", esriFieldType.esriFieldTypeString, 20, null, true));
            boundaries.AddField(GdbUtils.CreateField("DurchlaessigeFlaeche", "DurchlaessigeFlaeche", esriFieldType.esriFieldTypeDouble, 0, null, true));
            // Steps through the arguments two at a time. An even index holds a pipe ID and the
            // next index holds the drawing handle of the area draining to it, so (P1, 2A, P9, 2B)
            // gives two rows. An odd count makes pipeAndHandle[i + 1] throw
            // IndexOutOfRangeException.
            for (int i = 0; i < pipeAndHandle.Length; i += 2)
            {
                IRow row = boundaries.CreateRow();
                row.set_Value(boundaries.FindField("Haltung"), pipeAndHandle[i]);
                row.set_Value(boundaries.FindField("Handle"), pipeAndHandle[i + 1]);
                row.set_Value(boundaries.FindField("DurchlaessigeFlaeche"), 0.25);
                row.Store();
            }
            // Saves the rows, which must be written before OpenGipsWorkspaces opens the database.
            edit.StopEditing(true);
        }

        /// <summary>
        /// Creates a new folder under the temp path, named with a GUID in format N (32 hex digits,
        /// no hyphens), so tests and runs never share files. Each test deletes the folder
        /// recursively in its finally block.
        /// </summary>
        private static string CreateFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fog-he7-cad-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// An ASCII DXF drawing holding the given entities.
        /// </summary>
        private static string WriteDrawing(string folder, string name, params string[] entities)
        {
            string path = Path.Combine(folder, name);
            // Writes DXF group code and value pairs, one per line: 0 SECTION with name 2 ENTITIES,
            // then the entities as given, then 0 ENDSEC and 0 EOF. No header section is written,
            // and lines end in \n.
            File.WriteAllText(path, "0\nSECTION\n2\nENTITIES\n" + string.Concat(entities) + "0\nENDSEC\n0\nEOF\n", Encoding.ASCII);
            return path;
        }

        /// <summary>
        /// A closed rectangular light-weight polyline of a layer, with its handle.
        /// </summary>
        private static string Polygon(string handle, string layer, double xMin, double yMin, double xMax, double yMax)
        {
            // Group codes: 0 is the entity type, 5 the handle, 8 the layer, 90 the vertex count of
            // 4, and 70 with flag 1 marks the polyline closed. The handle is what the companion
            // database uses to pair an area with a pipe.
            var text = new StringBuilder("0\nLWPOLYLINE\n5\n" + handle + "\n8\n" + layer + "\n90\n4\n70\n1\n");
            // Corners go counter-clockwise from the lower left. For area 2A of the GIPS test they
            // are (1000, 2000), (1100, 2000), (1100, 2050), (1000, 2050); the closed flag supplies
            // the last edge.
            foreach (double[] corner in new[] { new[] { xMin, yMin }, new[] { xMax, yMin }, new[] { xMax, yMax }, new[] { xMin, yMax } })
            {
                // Each vertex is a 10 (X) and 20 (Y) pair. The invariant culture keeps a point as
                // the decimal separator whatever the machine's culture is.
                text.Append("10\n" + corner[0].ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n20\n" +
                            corner[1].ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n");
            }
            return text.ToString();
        }

        private static IEnumerable<IFogConnectionTableRow> Connections(ICalveNia project)
        {
            // Only rows whose Assigned flag is set are counted, so the tests see assignments
            // rather than every row of the connection table.
            return project.Structure.Catchment.GetConnectionRowDataset().GetConnectionTableRows(null).Cast<IFogConnectionTableRow>().Where(row => row.Assigned);
        }
    }
}
