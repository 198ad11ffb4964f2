/*
 * Loads an element's rows into a group-editing content cache. Rows come either from the selected
 * features of the element's feature layer or from its whole table. OIDs already cached are
 * skipped, and the flags on the content stop repeated loads. Element and EditedObjectFactory must
 * both be set before Load is called.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using System;
    using ESRI.ArcGIS.Carto;
    using ESRI.ArcGIS.Geodatabase;
    using FOG.Common;
    using FOG.Interfaces;

    internal sealed class FogElementGroupEditingLoader
    {
        public IFogElement Element { get; set; }

        public IFogGroupEditedObjectFactory EditedObjectFactory { get; set; }

        public void Load(bool selection, FogElementGroupEditingContent content)
        {
            if (Element == null)
            {
                throw new InvalidOperationException("Element is null");
            }
            if (EditedObjectFactory == null)
            {
                throw new InvalidOperationException("EditedObjectFactory is null");
            }

            // Once all rows are loaded, both kinds of request are already satisfied.
            if (content.IsAllDataLoaded)
            {
                return;
            }

            // A selection request loads the selection only if it is not yet loaded. A full request
            // always loads all rows at this point.
            if (!content.IsSelectionLoaded || !selection)
            {
                if (selection)
                {
                    LoadFromSelection(content);
                }
                else
                {
                    LoadAllValues(content);
                }
            }
        }

        private void LoadAllValues(FogElementGroupEditingContent content)
        {
            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(Element.ESRITable, queryFilter: null, recycling: true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    // Objects already cached, such as ones created from the selection, are kept,
                    // so a full load does not replace selected objects with ordinary ones.
                    if (!content.ContainsOid(row.OID))
                    {
                        IFogGroupEditedObject groupEditedObject = EditedObjectFactory.CreateOrdinaryObject(row, Element);
                        content.Add(groupEditedObject);
                    }
                }
            }
            // A full load covers the selection as well, so both flags become true.
            content.IsSelectionLoaded = true;
            content.IsAllDataLoaded = true;
        }

        private void LoadFromSelection(FogElementGroupEditingContent content)
        {
            IFeatureLayer layer = Element.ESRIFeatureLayer;

            // An element without a feature layer loads nothing and leaves the flags unchanged.
            if (layer == null)
            {
                return;
            }

            using (FOGCursor cursor = FOGCursor.MakeSearchCursor(layer, queryFilter: null,
                recycling: true, options: CursorOptions.OnlySelectedFeatures))
            {
                foreach (IRow row in cursor.Rows)
                {
                    if (!content.ContainsOid(row.OID))
                    {
                        IFogGroupEditedObject groupEditedObject = EditedObjectFactory.CreateSelectedObject(row, Element);
                        content.Add(groupEditedObject);
                    }
                }
            }
            content.IsSelectionLoaded = true;
            // Only the selection is loaded, so a later full request still reads the whole table.
            content.IsAllDataLoaded = false;
        }
    }
}
