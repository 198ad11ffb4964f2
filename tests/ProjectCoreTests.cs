/*
 * Tests core project services. A two-element structure description with one relationship is
 * round-tripped through the XML and binary serializers and checked by one shared assertion, so
 * both formats must yield the same linked result. Other tests cover the time range of a
 * time-series table, metadata saved and reread through a second instance, the metadata file being
 * touched when the host saves, and an update backup whose undo restores both a project file and a
 * file geodatabase. Helpers create unique temp folders, a table with an object ID and a string ID,
 * and rows that are each saved in their own edit session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.ProjectManagement;
using FOG.Project.ProjectManagement.Update.Backup;
using FOG.Project.Structure;
using Xunit;

namespace FOG.Tests
{
    /// <summary>
    /// Shares the serial "Host" collection with the other host-based tests.
    /// </summary>
    [Collection("Host")]
    public class ProjectCoreTests
    {
        // Manholes.ID is referred to by Pipes.UpstreamNode; a deleted manhole clears the pipe's reference.
        private static StructureDescription CreateNetworkDescription()
        {
            // Manholes gets the field ID, and Pipes gets ID and UpstreamNode. The relationship
            // joins Manholes.ID to Pipes.UpstreamNode and clears the pipe's value when its manhole
            // is deleted.
            var description = new StructureDescription();
            description.Elements.Add(Element("Manholes", "MANHOLE", GeometryType.Point, "ID"));
            description.Elements.Add(Element("Pipes", "PIPE", GeometryType.Polyline, "ID", "UpstreamNode"));
            description.Relationships.Add(new RelationshipDescription
            {
                OriginElement = "Manholes",
                OriginField = "ID",
                DestinationElement = "Pipes",
                DestinationField = "UpstreamNode",
                OnOriginDeletedAction = RelationshipSynchronizationStrategy.SetDestinationReferenceToNull
            });
            return description;
        }

        /// <summary>
        /// The layer name repeats the internal name, and both the id and face id fields are named
        /// "ID". Each listed field becomes a string field whose database name is the upper-cased
        /// internal name, for example "UpstreamNode" becomes "UPSTREAMNODE", as
        /// AssertNetworkDescription expects.
        /// </summary>
        private static ElementDescription Element(string name, string databaseName, GeometryType geometry, params string[] fields)
        {
            var element = new ElementDescription
            {
                InternalName = name,
                DatabaseName = databaseName,
                GeometryType = geometry,
                LayerName = name,
                ClassType = ObjectClassType.Structure,
                Fields = new FieldsDescription { IdFieldInternalName = "ID", FaceIdFieldInternalName = "ID" }
            };
            foreach (string field in fields)
            {
                // Fields are added in parameter order, so for Pipes index 0 is ID and index 1 is
                // UpstreamNode.
                element.Fields.Fields.Add(new FieldDescription { InternalName = field, DatabaseName = field.ToUpperInvariant(), StructureFieldType = StructureFieldType.String });
            }
            return element;
        }

        /// <summary>
        /// Checks element order, the pipe's database name, geometry and field names, and the single
        /// relationship with its delete action. Assert.Same requires the fields to point at the
        /// very relationship object that was read, not at equal copies.
        /// </summary>
        private static void AssertNetworkDescription(StructureDescription read)
        {
            Assert.Equal(new[] { "Manholes", "Pipes" }, read.Elements.Select(e => e.InternalName));
            ElementDescription pipes = read.Elements[1];
            Assert.Equal("PIPE", pipes.DatabaseName);
            Assert.Equal(GeometryType.Polyline, pipes.GeometryType);
            Assert.Equal(new[] { "ID", "UPSTREAMNODE" }, pipes.Fields.Fields.Select(f => f.DatabaseName));

            RelationshipDescription relationship = read.Relationships.Single();
            Assert.Equal(RelationshipSynchronizationStrategy.SetDestinationReferenceToNull, relationship.OnOriginDeletedAction);
            // reading propagates the relationship to both fields it joins
            Assert.Same(relationship, pipes.Fields.Fields[1].Origin);
            Assert.Same(relationship, read.Elements[0].Fields.Fields[0].DestinationRelationships.Single());
            // Looking up origins by element and primary key field must return exactly this
            // relationship.
            Assert.Equal(new[] { relationship }, read.Relationships.GetOriginsForPrimaryKey("Manholes", "ID"));
        }

        [Fact]
        public void StructureDescriptionGoesThroughXmlAndBack()
        {
            var stream = new MemoryStream();
            new StructureUsualXmlSerializer().Serialize(CreateNetworkDescription(), stream);

            // ToArray copies every written byte whatever the stream's position, so reading starts
            // at the beginning of a new stream.
            AssertNetworkDescription(new StructureUsualXmlSerializer().Deserialize(new MemoryStream(stream.ToArray())));
        }

        [Fact]
        public void StructureDescriptionGoesThroughBinaryFormAndBack()
        {
            var stream = new MemoryStream();
            new StructureBinarySerializer().Serialize(CreateNetworkDescription(), stream);

            AssertNetworkDescription(new StructureBinarySerializer().Deserialize(new MemoryStream(stream.ToArray())));
        }

        [Fact]
        public void ATimeSeriesRowMovedPastTheLastTimeWidensTheTablesTimeRange()
        {
            // Rows sit at times 0, 3600 and 7200. Moving the middle row to 10800 puts it past the
            // last one, so MaxTime must rise from 7200 to 10800.
            var table = new FOGTable4TimeSeries(new FOG.Project.SpecificObjects.TimeSeries.FogRelativeTimeInfoConverter());
            table.Add(0, 1.0);
            table.Add(3600, 2.0);
            table.Add(7200, 3.0);

            table.SetTime(1, 10800);

            Assert.Equal(10800.0, table.MaxTime);
        }

        [Fact]
        public void MetadataIsWrittenAndReadBack()
        {
            string projectPath = NewFolder("fog-metadata");
            try
            {
                var fields = new FogMetadataFields();
                // Default metadata fields are written to metadata.xml in the project folder before
                // any CalveNiaMetadata is created on that folder.
                fields.InitializeByDefault();
                using (var file = File.Create(Path.Combine(projectPath, "metadata.xml")))
                {
                    new XmlSerializer(typeof(FogMetadataFields)).Serialize(file, fields);
                }
                using (var environment = new HystemExtranTests.He7Environment())
                {
                    // the started extension's configuration manager, its user logged on
                    IFogConfigurationManager configuration = environment.Repository.ConfigurationManager;

                    var metadata = new CalveNiaMetadata(projectPath, configuration);
                    // Only the first SetValue's result is asserted. "Engine" with "Hystem" is
                    // rejected, so the reread value is null.
                    Assert.True(metadata.SetValue("Description", "Harbour model"));
                    metadata.SetValue("Category", "Draft");
                    metadata.SetValue("Engine", "Hystem");   // outside the engine domain: not kept
                    metadata.SaveLastModifiedNow(true);

                    // A second instance on the same folder checks what reached disk, not what the
                    // first one holds in memory.
                    var read = new CalveNiaMetadata(projectPath, configuration);
                    Assert.Equal("Harbour model", read.Description);
                    Assert.Equal("Draft", read.GetValue("Category"));
                    Assert.Null(read.GetValue("Engine"));
                    // The last user recorded is the configuration's current user, and LastModified
                    // must be non-empty after SaveLastModifiedNow.
                    Assert.Equal(configuration.CurrentUser.UserName, read.LastUser);
                    Assert.False(string.IsNullOrEmpty(read.LastModified));
                }
            }
            finally
            {
                Directory.Delete(projectPath, true);
            }
        }

        [Fact]
        public void SavingTheMapDocumentMarksTheOpenProjectModified()
        {
            using (var environment = new HystemExtranTests.He7Environment())
            {
                ICalveNia project = environment.CreateAndOpenProject("Saved");
                string metadataFile = CalveNiaFileStructureHelper.GetMetadataFileLocation(project);
                var longAgo = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Backdating the file to a fixed UTC time means any later write gives a newer
                // timestamp.
                File.SetLastWriteTimeUtc(metadataFile, longAgo);

                // the host saves the document's extension state, as it does when the user saves the map
                ((IPersistVariant)environment.Extension).Save(null);

                Assert.True(File.GetLastWriteTimeUtc(metadataFile) > longAgo);
            }
        }

        [Fact]
        public void UpdateBackupIsUndoneOnTheGeodatabase()
        {
            string projectPath = NewFolder("fog-backup");
            string backupPath = null;
            try
            {
                // The "before" state is a MANHOLE table in Model.gdb holding the single row M1,
                // plus diary.txt.
                IWorkspaceName name = new FileGDBWorkspaceFactoryClass().Create(projectPath, "Model.gdb", null, 0);
                var workspace = (IWorkspace)((IName)name).Open();
                ITable manholes = CreateTable((IFeatureWorkspace)workspace, "MANHOLE");
                AddRow(workspace, manholes, "M1");
                File.WriteAllText(Path.Combine(projectPath, "diary.txt"), "before update");

                // The same filter is given to the backup and to the undo task, so both handle the
                // same set of files.
                var filter = new BackupProjectFilesFilter { RepositoryLayout = new FogInvariantRepositoryDescription() };
                var backup = new FogInternalProjectBackupStrategy { BackupFilesFilter = filter };
                backup.Backup(projectPath, new DummyProgressBar());
                // The backup path is captured here so the finally block can delete the backup even
                // if a later assertion fails.
                backupPath = backup.BackupFilePath;
                Assert.True(File.Exists(backupPath));

                // the update changes the database and the project files
                AddRow(workspace, manholes, "M2");
                File.WriteAllText(Path.Combine(projectPath, "diary.txt"), "after update");

                // The undo must put back both the diary text and the geodatabase contents from the
                // backup.
                new FogUndoUpdateTask { ProjectPath = projectPath, BackupProjectPath = backupPath, BackupFilesFilter = filter }
                    .ExecuteForTest();

                Assert.Equal("before update", File.ReadAllText(Path.Combine(projectPath, "diary.txt")));
                // A new workspace opened from disk shows the restored data rather than the earlier
                // open one.
                var restored = (IFeatureWorkspace)new FileGDBWorkspaceFactoryClass().OpenFromFile(Path.Combine(projectPath, "Model.gdb"), 0);
                // RowCount with a null filter counts all rows, so 1 means M2 is gone.
                Assert.Equal(1, restored.OpenTable("MANHOLE").RowCount(null));
            }
            finally
            {
                Directory.Delete(projectPath, true);
                // The backup file is deleted on its own, since its path is not assumed to lie
                // inside the project folder.
                if (backupPath != null) File.Delete(backupPath);
            }
        }

        /// <summary>
        /// Creates a plain table with an object ID field and a 20-character string ID. The null
        /// class IDs and empty configuration keyword leave those settings to the geodatabase.
        /// </summary>
        private static ITable CreateTable(IFeatureWorkspace workspace, string name)
        {
            IFieldsEdit fields = new FieldsClass();
            IFieldEdit oid = new FieldClass();
            oid.Name_2 = "OBJECTID";
            oid.Type_2 = esriFieldType.esriFieldTypeOID;
            fields.AddField(oid);
            IFieldEdit id = new FieldClass();
            id.Name_2 = "ID";
            id.Type_2 = esriFieldType.esriFieldTypeString;
            id.Length_2 = 20;
            fields.AddField(id);
            return workspace.CreateTable(name, fields, null, null, string.Empty);
        }

        /// <summary>
        /// Each row gets its own edit session, and StopEditing(true) saves it. M1 is therefore
        /// saved before the backup is taken, and M2 afterwards.
        /// </summary>
        private static void AddRow(IWorkspace workspace, ITable table, string id)
        {
            var edit = (IWorkspaceEdit)workspace;
            edit.StartEditing(false);
            IRow row = table.CreateRow();
            row.set_Value(table.FindField("ID"), id);
            row.Store();
            edit.StopEditing(true);
        }

        private static string NewFolder(string prefix)
        {
            // A new GUID per call gives each test its own folder, so runs never collide.
            string folder = Path.Combine(Path.GetTempPath(), prefix + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
