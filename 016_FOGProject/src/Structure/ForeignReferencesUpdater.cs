using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Structure
{
    /// <summary>
    /// Collects the ids an element's rows were renamed from and to, and the ids of deleted rows,
    /// then carries them over to the rows of other elements that refer to them through the
    /// structure's relationships: a renamed id is written into the referring field; for a deleted
    /// id the relationship's OnOriginDeletedAction decides whether the reference is cleared, the
    /// referring row removed, or nothing done.
    /// </summary>
    public class ForeignReferencesUpdater<TRowId>
    {
        private readonly IFogDataLayerSet m_element;
        private readonly List<KeyValuePair<string, string>> m_renamedIds = new List<KeyValuePair<string, string>>();
        private readonly List<string> m_deletedIds = new List<string>();

        public ForeignReferencesUpdater(IFogDataLayerSet element)
        {
            if (element == null) throw new ArgumentNullException("element");
            m_element = element;
        }

        public void AddNewValue(TRowId oldValue, TRowId newValue)
        {
            string oldId = ToIdString(oldValue);
            if (oldId == null) return;
            m_renamedIds.Add(new KeyValuePair<string, string>(oldId, ToIdString(newValue)));
        }

        public void AddDeletedValue(TRowId oldValue)
        {
            string oldId = ToIdString(oldValue);
            if (oldId == null) return;
            m_deletedIds.Add(oldId);
        }

        /// <summary>
        /// Applies what was collected and forgets it.
        /// </summary>
        public void UpdateReferences()
        {
            if (m_renamedIds.Count == 0 && m_deletedIds.Count == 0) return;

            foreach (IFogRelationship relationship in m_element.Fields.OfType<IFogField>().SelectMany(field => field.DestinationRelationships))
            {
                IFogDataLayerSet destination = relationship.DestinationElement;
                if (destination == null || destination.ESRITable == null) continue;
                int fieldIndex = destination.Fields.FindESRIIndex(relationship.DestinationFieldName);
                if (fieldIndex < 0) continue;

                UpdateReferringRows(destination.ESRITable, fieldIndex, relationship.OnOriginDeletedAction);
            }
            m_renamedIds.Clear();
            m_deletedIds.Clear();
        }

        private void UpdateReferringRows(ITable table, int fieldIndex, RelationshipSynchronizationStrategy onDeleted)
        {
            // A rename chain a->b, b->c is applied in the order it was made.
            using (FOGCursor cursor = FOGCursor.MakeUpdateCursor(table, null))
            {
                foreach (IRow row in cursor.Rows)
                {
                    object value = row.get_Value(fieldIndex);
                    string reference = value == null || value is DBNull ? null : value.ToString();
                    if (reference == null) continue;

                    string renamed = reference;
                    foreach (KeyValuePair<string, string> rename in m_renamedIds)
                    {
                        if (rename.Key == renamed) renamed = rename.Value;
                    }

                    if (m_deletedIds.Contains(renamed))
                    {
                        if (onDeleted == RelationshipSynchronizationStrategy.RemoveDestination)
                        {
                            cursor.DeleteCurrent();
                            continue;
                        }
                        if (onDeleted == RelationshipSynchronizationStrategy.SetDestinationReferenceToNull)
                        {
                            row.set_Value(fieldIndex, DBNull.Value);
                            cursor.UpdateCurrent();
                            continue;
                        }
                    }

                    if (renamed != reference)
                    {
                        row.set_Value(fieldIndex, (object) renamed ?? DBNull.Value);
                        cursor.UpdateCurrent();
                    }
                }
            }
        }

        private static string ToIdString(TRowId id)
        {
            return id == null ? null : id.ToString();
        }
    }
}
