/*
 * Runs a whole import of one entity type inside a single edit operation. It optionally empties the
 * table, maps the stored IDs to object IDs, and then, as the mode says, updates the matching row,
 * inserts a new one or skips each entity. Subclasses supply the target element and the Assign that
 * copies an entity's values into a row.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using Evdania.Business.Framework;
using FOG.Common;
using FOG.Interfaces;
using CommonResources = FOG.Common.Properties.Resources;

namespace FOG.Project.HystemExtran7.ExportImport.HeNative.Importers
{
    /// <summary>
    /// Imports the entities of one type into one element, one row per entity, matched with the
    /// stored rows by the element's ID field. Subclasses set ElementToImportInto.
    /// </summary>
    public abstract class He7SingleElementCenteredSectionImporter<IEntity> : He7ElementImporter<IEntity>
        where IEntity : BusinessEntity
    {
        protected He7SingleElementCenteredSectionImporter(IFogStructure structure)
            : base(structure)
        {
        }

        /// <summary>
        /// The subclass constructor must set this, since ImportEntities reads its table, ID field
        /// and workspace.
        /// </summary>
        protected IFogElement ElementToImportInto { get; set; }

        /// <summary>
        /// Replace empties the element first; AddNew only inserts entities whose ID is not stored
        /// yet; UpdateExisting only overwrites stored rows; All does both.
        /// </summary>
        protected override void ImportEntities(IList<IEntity> entities, ImportDataTransferMode mode)
        {
            IFogElement element = ElementToImportInto;
            ITable table = element.ESRITable;
            string idField = element.Fields.IDFieldName;

            var operation = FogWorkspaceEditingOperation.Create(element.Workspace);
            operation.StartEditing();
            try
            {
                if (mode == ImportDataTransferMode.Replace)
                {
                    GdbUtils.ClearTable(table);
                }
                // This is read after clearing, so under Replace the map is empty and every entity
                // is inserted.
                Dictionary<string, int> storedOids = ReadStoredOids(element, idField);

                foreach (IEntity entity in entities)
                {
                    IRowBuffer buffer = GdbUtils.CreateRowBuffer(table);
                    // Assign first fills a throwaway buffer only to learn the entity's ID through
                    // the element's ID field. On the update path, Assign runs a second time on the
                    // stored row.
                    Assign(entity, buffer);
                    string id = System.Convert.ToString(element.GetRowValue(buffer, idField));

                    int oid;
                    if (storedOids.TryGetValue(id ?? string.Empty, out oid))
                    {
                        if (mode == ImportDataTransferMode.AddNew)
                        {
                            continue;
                        }
                        IRow row = table.GetRow(oid);
                        Assign(entity, row);
                        row.Store();
                    }
                    else if (mode != ImportDataTransferMode.UpdateExisting)
                    {
                        using (var cursor = FOGCursor.MakeInsertCursor(table))
                        {
                            // The new OID is recorded so that a later entity with the same ID
                            // updates this row instead of inserting again. For example, two
                            // entities "P1" under All give one inserted row, which the second
                            // entity then overwrites.
                            storedOids[id ?? string.Empty] = cursor.InsertRow(buffer);
                        }
                    }
                }
                operation.StopEditing(CommonResources.UNDO_REDO_DATA_IMPORTING);
            }
            catch
            {
                // Any failure aborts the whole edit operation, and the exception then goes on to
                // the caller.
                operation.AbortEditing();
                throw;
            }
        }

        private static Dictionary<string, int> ReadStoredOids(IFogElement element, string idField)
        {
            var oids = new Dictionary<string, int>();
            using (var cursor = FOGCursor.MakeSearchCursor(element.ESRITable, null, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    string id = System.Convert.ToString(element.GetRowValue(row, idField));
                    // Null IDs share the empty-string key, and among rows with the same ID the
                    // last one read wins.
                    oids[id ?? string.Empty] = row.OID;
                }
            }
            return oids;
        }
    }
}
