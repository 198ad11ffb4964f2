/*
 * Records IDs per element name and later deletes the matching rows with one query per element.
 * RegisterForDelete only stores the pair. Nothing is removed from the geodatabase until DeleteAll
 * resolves each recorded name through the given structure.
 */
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using System.Linq;

namespace FOG.Project.ExportImport
{
    public sealed class FogPostponedDeletingTask : IFogPostponedDeletingTask
    {
        readonly FogNamedHashsets<string> m_entitiesToDelete = new FogNamedHashsets<string>();

        public void RegisterForDelete(string element, string id)
        {
            m_entitiesToDelete.AddItem(element, id);
        }

        public void DeleteAll(IFogStructure structure)
        {
            foreach (var elementName in m_entitiesToDelete.Names)
            {
                var element = structure[elementName];
                var idsToDelete = m_entitiesToDelete[elementName];
                // An element with an empty set is skipped, so no empty IN list is built.
                if (!idsToDelete.Any())
                {
                    continue;
                }

                // The IDs are quoted into a single IN clause, so all registered IDs of the element
                // are matched by one query.
                var commaSeparatedList = FOGCursor.CreateCommaSeparatedList(idsToDelete, quoted: true);
                var filter =
                    GdbUtils.CreateQueryFilter(
                        string.Empty,
                        string.Format("{0} IN ({1})", element.Fields.IDField.ESRIName, commaSeparatedList));

                using (var cursor = FOGCursor.MakeUpdateCursor(element.ESRIFeatureClass, filter))
                {
                    foreach (var row in cursor.Rows)
                    {
                        // Every row the update cursor returns is deleted in turn.
                        cursor.DeleteCurrent();
                    }
                }
            }
        }
    }
}
