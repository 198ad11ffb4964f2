/*
 * Tests for the legacy support extension. The first starts a host with the extension, subscribes a
 * recording consumer to document events and checks the order of calls. It also checks that the
 * consumer's answer can keep a document open and that a disposed emitter sends nothing more. The
 * second builds an in-memory table with a name index and runs the attribute index updater. It then
 * checks that the index was recreated with the same definition, that object-id indexes were kept,
 * and that only shared schema locks remain.
 */
using System.Collections.Generic;
using System.Linq;
using ArcMap;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using Fog.LegacySupport;
using Fog.LegacySupport.Extension;
using Fog.LegacySupport.Intefaces;
using Xunit;

namespace FOG.Tests
{
    [Collection("Host")]
    public class LegacySupportTests
    {
        /// <summary>
        /// Records every event by name in arrival order. BeforeCloseDocument returns RefuseClose,
        /// so the test decides whether a close goes ahead.
        /// </summary>
        private class DocumentConsumer : IFogDocumentEventsConsumer
        {
            public readonly List<string> Calls = new List<string>();
            public bool RefuseClose;

            public void OnSaveDocument() { Calls.Add("OnSaveDocument"); }
            public void NewDocument() { Calls.Add("NewDocument"); }
            public void OpenDocument() { Calls.Add("OpenDocument"); }
            public void CloseDocument() { Calls.Add("CloseDocument"); }
            public bool BeforeCloseDocument() { Calls.Add("BeforeCloseDocument"); return RefuseClose; }
            public void ActiveViewChanged() { Calls.Add("ActiveViewChanged"); }
            public void SaveDocument() { Calls.Add("SaveDocument"); }
            public void Dispose() { }
        }

        [Fact]
        public void DocumentEventsOfTheHostReachTheConsumerUntilTheEmitterIsDisposed()
        {
            // the legacy extension is registered and started by the stand-in host, and found by the CLSID 016 asks for
            var host = new Host(null);
            host.Registrar.RegisterAssembly(typeof(FogLegacyExtension).Assembly);
            host.CreateApplication();
            host.StartExtensions();
            try
            {
                var extension = (IFogLegacyExtension)host.Application.FindExtensionByCLSID(
                    new UIDClass { Value = "{F3B0AF79-94A3-46CA-A738-905BA0815382}" });
                var consumer = new DocumentConsumer();
                var emitter = extension.EventFactory.CreateDocumentEventsEmitter(host.Application.Document);
                emitter.Subscribe(consumer);

                host.Application.NewDocument(false, null);
                host.Application.OpenDocument("project.mxd");
                host.Application.MxDocument.ActiveView = host.Application.MxDocument.PageLayout as ESRI.ArcGIS.Carto.IActiveView;
                // Opening a document while one is open first asks, then closes, then opens; the
                // first NewDocument has nothing to close.
                Assert.Equal(new[] { "NewDocument", "BeforeCloseDocument", "CloseDocument", "OpenDocument", "ActiveViewChanged" }, consumer.Calls);

                // the consumer's answer to BeforeCloseDocument goes back to the host: true keeps the document open
                consumer.Calls.Clear();
                consumer.RefuseClose = true;
                host.Application.NewDocument(false, null);
                Assert.Equal(new[] { "BeforeCloseDocument" }, consumer.Calls);
                Assert.Equal("project.mxd", host.Application.MxDocument.Path);

                consumer.RefuseClose = false;
                consumer.Calls.Clear();
                emitter.Dispose();
                host.Application.NewDocument(false, null);
                Assert.Empty(consumer.Calls);

                // the host here is a managed object: shutting the extension down must not throw
                ((IExtension)extension).Shutdown();
                // Already shut down above, so it is taken off the host's started extensions before
                // host.Shutdown runs in the finally.
                host.StartedExtensions.Remove((IExtension)extension);
            }
            finally
            {
                host.Shutdown();
            }
        }

        [Fact]
        public void AttributeIndicesAreRecreatedUnderASchemaLock()
        {
            IWorkspaceName workspaceName = new InMemoryWorkspaceFactoryClass().Create("", "legacy", null, 0);
            var workspace = (IFeatureWorkspace)((IName)workspaceName).Open();

            IFields fields = new FieldsClass();
            ((IFieldsEdit)fields).AddField(new FieldClass { Name_2 = "OBJECTID", Type_2 = esriFieldType.esriFieldTypeOID });
            IField nameField = new FieldClass { Name_2 = "NAME", Type_2 = esriFieldType.esriFieldTypeString, Length_2 = 50 };
            ((IFieldsEdit)fields).AddField(nameField);
            // An in-memory workspace needs no files or cleanup; the table holds only an object id
            // and a 50-character NAME field.
            ITable table = workspace.CreateTable("Pipes", fields, null, null, "");

            IFields indexFields = new FieldsClass();
            ((IFieldsEdit)indexFields).AddField(nameField);
            table.AddIndex(new IndexClass { Name_2 = "IDX_NAME", Fields_2 = indexFields, IsAscending_2 = true, IsUnique_2 = false });

            List<IIndex> before = Indices(table);
            IIndex oldIndex = before.Single(i => i.Name == "IDX_NAME");

            // After the update, IDX_NAME must be a new index object with the same field, order and
            // uniqueness.
            new ProjectUpdaterFactory().CreateAttributeIndexUpdater().Update((IDataset)table);

            List<IIndex> after = Indices(table);
            IIndex newIndex = after.Single(i => i.Name == "IDX_NAME");
            Assert.NotSame(oldIndex, newIndex);
            Assert.Equal("NAME", newIndex.Fields.get_Field(0).Name);
            Assert.Equal(1, newIndex.Fields.FieldCount);
            Assert.True(newIndex.IsAscending);
            Assert.False(newIndex.IsUnique);
            // an index on the object id is left alone
            foreach (IIndex oidIndex in before.Where(i => i.Fields.get_Field(0).Name == table.OIDFieldName))
            {
                Assert.Contains(oidIndex, after);
            }

            // the exclusive lock taken for the change is dropped back to a shared one
            IEnumSchemaLockInfo locks;
            ((ISchemaLock)table).GetCurrentSchemaLocks(out locks);
            ISchemaLockInfo info;
            // Each current lock on the table is checked; an empty enumeration passes.
            while ((info = locks.Next()) != null)
            {
                Assert.Equal(esriSchemaLock.esriSharedSchemaLock, info.SchemaLockType);
            }
        }

        /// <summary>
        /// Copies the table's indexes into a list, so the snapshots taken before and after the
        /// update can be compared by reference.
        /// </summary>
        private static List<IIndex> Indices(ITable table)
        {
            var result = new List<IIndex>();
            for (int i = 0; i < table.Indexes.IndexCount; i++)
            {
                result.Add(table.Indexes.get_Index(i));
            }
            return result;
        }
    }
}
