/*
 * Collects the IDs of features in the named elements, grouped by element name. A first pass adds
 * up feature counts to size a progress bar: selected features when UseSelection is set, all
 * features otherwise. A second pass reads each element's ID field through a cursor, limited to the
 * selection when UseSelection is set. It drops IDs the element filter rejects and stores the rest
 * with their object IDs. Structure, ElementNames and AppContext must be set first.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Properties;
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Network.Selection
{
    public class FogSelectionConstructor
    {
        /// <summary>
        /// One collected feature: its ID value, its object ID and its owning element.
        /// </summary>
        public class SelectionItem
        {
            public SelectionItem(string id, int oid, IFogElement element)
            {
                this.ID = id;
                this.Oid = oid;
                this.Element = element;
            }

            public string ID { get; private set; }

            public int Oid { get; private set; }

            public IFogElement Element { get; private set; }
        }

        public IFogStructure Structure { get; set; }

        public IList<string> ElementNames { get; set; }

        public bool UseSelection { get; set; }

        public ApplicationContext AppContext { get; set; }

        public IEnumerable<IGrouping<string, SelectionItem>> CollectSelectedItems()
        {
            IStepProgressor progressor = null;

            FOGNamedGroupsContainer<SelectionItem> result = new FOGNamedGroupsContainer<SelectionItem>();

            int totalCount = 0;
            foreach (string elementName in ElementNames)
            {
                IFogElement outputElement = Structure[elementName];
                // With UseSelection on, an element without a selection adds nothing, matching the
                // second pass, which skips it.
                if (UseSelection && outputElement.IsExistSelection)
                    totalCount += outputElement.SelectedFeatureCount;
                else if (!UseSelection)
                    totalCount += outputElement.FeatureCount;
            }

            progressor = AppContext.ShowProgressBar(Resources.SELECTION_ADDING + "...", 0, totalCount);
            {
                // One filter instance serves every element and is reinitialized for each one
                // before its rows are read.
                IFogElementSelectionFilter elementFilter = InstantiateElementFilter();
                foreach (var elementName in ElementNames)
                {
                    IFogElement element = Structure[elementName];
                    // Such elements get no entry in the result.
                    if (UseSelection && !element.IsExistSelection)
                        continue;

                    elementFilter.InitializeForElement(element);
                    List<SelectionItem> items = new List<SelectionItem>();

                    IQueryFilter queryFilter = CreateIdQueryFilter(element);
                    using (FOGCursor cursor = FOGCursor.MakeSearchCursor(element.ESRIFeatureLayer, queryFilter, true, UseSelection ? CursorOptions.UseSelection : CursorOptions.Default))
                    {
                        foreach (IRow row in cursor.Rows)
                        {
                            string id = element.GetRowValue<string>(row, element.Fields.FaceIDFieldName);
                            if (elementFilter.IsInvalidId(id))
                                continue;

                            items.Add(new SelectionItem(id, row.OID, element));
                        }
                    }

                    result.Add(elementName, items.ToArray());
                }

                progressor.Hide();

                return result;
            }
        }

        protected IQueryFilter CreateIdQueryFilter(IFogElement fogElement)
        {
            return GdbUtils.CreateQueryFilter(FOGCursor.MakeFieldsList(fogElement, true, false, new string[] { fogElement.Fields.FaceIDFieldName }),
                                              FogQueryConstructor.FieldIsNotNull(fogElement.Fields.FaceIDField.ESRIName));
        }

        protected virtual IFogElementSelectionFilter InstantiateElementFilter()
        {
            // Subclasses override this to supply a filter that rejects some IDs.
            return new AllowAllElementSelectionFilter();
        }
    }
}
