/*
 * Finds the objects associated with a set of input objects of one group by following a
 * dot-separated path of group names. At each step it reads the association's from-field values
 * from the input rows. It then queries the next group's table for rows whose to-field holds those
 * values, dropping rows already found by OID. When the path has more parts, the found names are
 * passed on to the associated element's object group for the rest. GetAssociatedNames returns one
 * flat list, while GetAssociatedNamesByInput also records which results came from which input. It
 * joins input name to from-values and from-value to associated names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Utilities;
using FOG.Interfaces;

namespace FOG.Project.Objects.Links
{
    class FogObjectsAssociationSelector
    {
        /// <summary>
        /// Both arguments are required. GroupName is captured once here and is what every path step
        /// and input check compares against.
        /// </summary>
        public FogObjectsAssociationSelector(IFogStructure structure, IFogObjectGroup objectGroup)
        {
            if (structure == null)
                throw new ArgumentNullException("structure");
            if (objectGroup == null)
                throw new ArgumentNullException("objectGroup");
            ObjectGroup = objectGroup;
            GroupName = objectGroup.GroupName;
            Structure = structure;
        }

        IFogObjectGroup ObjectGroup { get; set; }
        string GroupName { get; set; }
        IFogStructure Structure { get; set; }

        /// <summary>
        /// Example: for group A and path "B.C", nextName is "B" and tail is "C". B's objects are
        /// collected and "C" is resolved by B's group. A path starting with "A" matches this group
        /// itself. A first part that is neither this group nor an association gives an empty list.
        /// </summary>
        public IFOGGroupObjectNamesList GetAssociatedNames(IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName)
        {
            IFOGGroupObjectNamesList resultantObjects = new FogGroupObjectNamesList();
            // Keyed by OID so a row reached through several field pairs is added only once; only
            // the keys are used.
            var resultantRegistryById = new Dictionary<int, int>();
            if (!ValidateInputNameList(inputObjectNames))
                return resultantObjects;

            var associationPath = new NamesPathIterator(".") {PathString = associatedGroupName};
            var nextName = associationPath.GetNextPart();
            var tail = associationPath.GetTail();

            if (GroupName == nextName)
                resultantObjects.Add(tail.Length==0 ? inputObjectNames : GetAssociatedNames(inputObjectNames, tail));
            else if (ObjectGroup.AssociatedGroupDescriptions.ContainsKey(nextName))
            {
                var association = ObjectGroup.AssociatedGroupDescriptions[nextName];
                var associatedElement = Structure[nextName];
                var currentElement = Structure[GroupName];
                // An associated group missing from the structure yields an empty list.
                if (associatedElement == null)
                    return resultantObjects;

                // Each field pair is queried separately and all results are merged into one list;
                // pairs with an empty field name on either side are skipped.
                for (int associationIndex = 0; associationIndex < association.FieldAssociationsCount; associationIndex++)
                {
                    var associationFromFieldName = association.GetField(associationIndex);
                    var associationToFieldName = association.GetAssociatedField(associationIndex);
                    if (!string.IsNullOrEmpty(associationFromFieldName) && !string.IsNullOrEmpty(associationToFieldName))
                    {
                        IEnumerable<string> currentLinkIds = CollectFromIdsForAssociation(inputObjectNames, currentElement, associationFromFieldName, null);
                        CollectAssociatedNames(resultantObjects, currentLinkIds, associatedElement, associationToFieldName, resultantRegistryById, null);
                    }
                }

                // The rest of the path is followed only if something was found. The names were
                // created with the associated element's group as parent, which is what that
                // group's input check expects.
                if (!String.IsNullOrEmpty(tail) && resultantObjects.Count > 0)
                    return associatedElement.FogObjectGroup.GetAssociatedNames(resultantObjects, tail);
            }

            return resultantObjects;
        }
        /// <summary>
        /// Walks the path like GetAssociatedNames but returns, for each input name that reached
        /// anything, the final names reached from it. The out parameter receives the deduplicated
        /// flat list of all results.
        /// </summary>
        public IDictionary<IFOGObjectName, IFOGGroupObjectNamesList> GetAssociatedNamesByInput(IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName, out IFOGGroupObjectNamesList unsortedResultantObject)
        {
            var resultantObjectsByInput = new Dictionary<IFOGObjectName, IFOGGroupObjectNamesList>();
            unsortedResultantObject = new FogGroupObjectNamesList();
            var resultantRegistryById = new Dictionary<int, int>();
            if (!ValidateInputNameList(inputObjectNames))
                return resultantObjectsByInput;

            var associationPath = new NamesPathIterator(".") {PathString = associatedGroupName};
            var nextName = associationPath.GetNextPart();
            var tail = associationPath.GetTail();

            if (GroupName == nextName)
            {
                // Identity case: each input maps to a one-element list holding itself.
                if (tail.Length == 0)
                {
                    foreach (var objectName in inputObjectNames)
                        resultantObjectsByInput[objectName] = new FogGroupObjectNamesList { objectName };
                    unsortedResultantObject = inputObjectNames;
                }
                else
                {
                    // The recursive result is copied into new per-input lists, and its flat list
                    // becomes this method's flat list.
                    var resultantObjectsByInputSorted = GetAssociatedNamesByInput(inputObjectNames, tail, out var resultantObjectSorted);
                    foreach (var kvp in resultantObjectsByInputSorted)
                    {
                        if (!resultantObjectsByInput.TryGetValue(kvp.Key, out var inputObjectAssociations))
                            resultantObjectsByInput[kvp.Key] = inputObjectAssociations = new FogGroupObjectNamesList();
                        inputObjectAssociations.Add(kvp.Value);
                    }

                    unsortedResultantObject.Add(resultantObjectSorted);
                }
            }
            else if (ObjectGroup.AssociatedGroupDescriptions.ContainsKey(nextName))
            {
                var association = ObjectGroup.AssociatedGroupDescriptions[nextName];
                var associatedElement = Structure[nextName];
                var currentElement = Structure[GroupName];
                if (associatedElement == null)
                    return resultantObjectsByInput;

                // fromIdsByNames maps each input name to its distinct from-field values.
                // associatedNamesByLinkId maps each to-field value to the distinct names holding
                // it. The two are joined below.
                var fromIdsByNames = new Dictionary<IFOGObjectName, List<string>>();
                var associatedNamesByLinkId = new Dictionary<string, IFOGGroupObjectNamesList>();
                for (int associationIndex = 0; associationIndex < association.FieldAssociationsCount; associationIndex++)
                {
                    var associationFromFieldName = association.GetField(associationIndex);
                    var associationToFieldName = association.GetAssociatedField(associationIndex);
                    if (!string.IsNullOrEmpty(associationFromFieldName) && !string.IsNullOrEmpty(associationToFieldName))
                    {
                        IEnumerable<string> currentLinkIds = CollectFromIdsForAssociation(inputObjectNames, currentElement, associationFromFieldName, fromIdsByNames);
                        CollectAssociatedNames(unsortedResultantObject, currentLinkIds, associatedElement, associationToFieldName, resultantRegistryById, associatedNamesByLinkId);
                    }
                }

                var associatedObjectsByInput = new Dictionary<IFOGObjectName, IFOGGroupObjectNamesList>();
                // Example: input X has from-value "7", and rows R1 and R2 have to-field value "7",
                // so X maps to [R1, R2]. Inputs that match nothing are left out of the dictionary.
                foreach (IFOGObjectName inputName in fromIdsByNames.Keys)
                {
                    IFOGGroupObjectNamesList associatedNames = new FogGroupObjectNamesList();
                    foreach (string fromId in fromIdsByNames[inputName])
                    {
                        IFOGGroupObjectNamesList idAssociatedNames;
                        if (associatedNamesByLinkId.TryGetValue(fromId, out idAssociatedNames))
                            associatedNames.Add(idAssociatedNames);
                    }
                    if (associatedNames.Count > 0)
                        associatedObjectsByInput[inputName] = associatedNames;
                }

                // The remaining path is resolved once on the whole intermediate list. Each input's
                // intermediate names are then mapped to their final names through the returned
                // dictionary, and the flat out list is replaced by the final one.
                if (!String.IsNullOrEmpty(tail) && unsortedResultantObject.Count > 0)
                {
                    var sortedAssociatedObjectsByInput = associatedElement.FogObjectGroup.GetAssociatedNamesByInput(unsortedResultantObject, tail, out var sortedAssociatedObjects);
                    unsortedResultantObject = sortedAssociatedObjects;

                    foreach (var kvp in associatedObjectsByInput)
                    {
                        var inputAssociations = new FogGroupObjectNamesList();
                        IFOGGroupObjectNamesList unsortedAssociations = kvp.Value;
                        foreach (var unsortedObject in unsortedAssociations)
                        {
                            if (sortedAssociatedObjectsByInput.TryGetValue(unsortedObject, out var sortedAssociations))
                                inputAssociations.Add(sortedAssociations);
                        }

                        // Unlike the single-step case, an input is kept here even if none of its
                        // intermediate names reached anything, giving it an empty list.
                        resultantObjectsByInput[kvp.Key] = inputAssociations;
                    }
                }
                else
                {
                    resultantObjectsByInput = associatedObjectsByInput;
                }
            }
            return resultantObjectsByInput;
        }

        /// <summary>
        /// An empty input list makes callers return empty results. Any name whose parent group name
        /// differs from this group throws ArgumentException instead.
        /// </summary>
        bool ValidateInputNameList(IFOGGroupObjectNamesList inputObjectNames)
        {
            if (inputObjectNames.Count == 0)
                return false;

            if (inputObjectNames.Any(objectName => objectName.ParentGroup.GroupName != GroupName))
                throw new ArgumentException("Input object names must belong to the group request is sent to");
            return true;
        }

        static void CollectAssociatedNames(IFOGGroupObjectNamesList resultantObjects, IEnumerable<string> currentLinkIds, IFogElement associatedElement,
                                                      string associationToFieldName, IDictionary<int, int> resultantRegistryById, IDictionary<string, IFOGGroupObjectNamesList> associatedNamesByLinkId)
        {
            // Materialised once so the emptiness check and the where clause do not enumerate the
            // source twice; no IDs means no query.
            var idList = currentLinkIds as string[] ?? currentLinkIds.ToArray();
            if (!idList.Any()) return;

            var idFieldName = associatedElement.Fields.IDFieldName;
            var associationEsriField = associatedElement.Fields.FindESRIField(associationToFieldName);
            // A string to-field is matched with IdFieldInList. An integer or small-integer field
            // is matched on values parsed with int.Parse, which throws for a non-numeric or null
            // from-value. Any other field type throws ArgumentOutOfRangeException.
            var isIdAssociation = associationEsriField.Type == esriFieldType.esriFieldTypeString;
            if (associationEsriField.Type != esriFieldType.esriFieldTypeString &&
                associationEsriField.Type != esriFieldType.esriFieldTypeInteger &&
                associationEsriField.Type != esriFieldType.esriFieldTypeSmallInteger)
                throw new ArgumentOutOfRangeException("associationToFieldName");

            // Lists the ID field only once when it is also the to-field.
            string associatedFields = idFieldName != associationToFieldName ?
                FogQueryConstructor.MakeFieldsList(associatedElement, true, false, idFieldName, associationToFieldName) :
                FogQueryConstructor.MakeFieldsList(associatedElement, true, false, idFieldName);
            string whereClause = isIdAssociation ?
                FogQueryConstructor.IdFieldInList(associationEsriField.Name, idList) :
                FogQueryConstructor.FieldInList(associationEsriField.Name, idList.Select(int.Parse));


            var filter = GdbUtils.CreateQueryFilter(associatedFields, whereClause);
            using (var cursor = FOGCursor.MakeSearchCursor(associatedElement.ESRITable, filter, true))
            {
                foreach (IRow row in cursor.Rows)
                {
                    var name = associatedElement.GetRowValue<string>(row, idFieldName);
                    var associationLinkId = associatedElement.GetRowValue<string>(row, associationToFieldName);
                    var associatedName = new FOGObjectName(name, row.OID, associatedElement.FogObjectGroup);
                    // The flat list is deduplicated by OID across all field pairs. The per-link
                    // map below is still filled for every row, so a row reached under several link
                    // values appears under each of them.
                    if (!resultantRegistryById.ContainsKey(row.OID))
                    {
                        resultantObjects.Add(associatedName);
                        resultantRegistryById.Add(row.OID, row.OID);
                    }

                    if (associatedNamesByLinkId != null)
                    {
                        IFOGGroupObjectNamesList associatedByLinkId;
                        if (!associatedNamesByLinkId.TryGetValue(associationLinkId, out associatedByLinkId))
                            associatedNamesByLinkId[associationLinkId] = associatedByLinkId = new FogGroupObjectNamesList();
                        // Duplicate suppression within one link value depends on the name list's
                        // Contains.
                        if (!associatedByLinkId.Contains(associatedName))
                            associatedByLinkId.Add(associatedName);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the from-field values of the input objects, possibly with duplicates and nulls,
        /// and fills fromIdsByNames when it is given. When the from-field is the ID field, IDs come
        /// straight from the names and only names without an ID are read from the table by OID.
        /// Otherwise every input row is read through the names' own where clause.
        /// </summary>
        static IEnumerable<string> CollectFromIdsForAssociation(IFOGGroupObjectNamesList inputObjectNames, IFogElement currentElement, string associationFromFieldName, IDictionary<IFOGObjectName, List<string>> fromIdsByNames)
        {
            IList<string> result = new List<string>();
            var idFieldIndex = currentElement.Fields.FindESRIIndex(associationFromFieldName);
            var oidFieldName = currentElement.ESRITable.OIDFieldName;
            var idFieldName = currentElement.Fields.IDFieldName;
            var currentFields = idFieldName != associationFromFieldName ?
                FOGCursor.MakeFieldsList(currentElement, true, false, idFieldName, associationFromFieldName) :
                FOGCursor.MakeFieldsList(currentElement, true, false, idFieldName);
            string where = String.Empty;
            if (idFieldName != associationFromFieldName)
                where = inputObjectNames.MakeWhereClauseForObjectNames();
            else
            {
                foreach (var objectName in inputObjectNames)
                {
                    if (!string.IsNullOrEmpty(objectName.ID))
                    {
                        result.Add(objectName.ID);

                        // Collect fromIds By Name
                        if (fromIdsByNames != null)
                        {
                            List<string> idList;
                            if (!fromIdsByNames.TryGetValue(objectName, out idList))
                                fromIdsByNames[objectName] = idList = new List<string>();
                            if (!idList.Contains(objectName.ID))
                                idList.Add(objectName.ID);
                        }
                    }
                    else
                        where += String.IsNullOrEmpty(where) ? objectName.OID.ToString(System.Globalization.CultureInfo.InvariantCulture) : "," + objectName.OID;
                }

                if (!string.IsNullOrEmpty(where))
                    where = oidFieldName + " IN (" + where + ")";
            }

            if (!string.IsNullOrEmpty(where))
            {
                var filter = GdbUtils.CreateQueryFilter(currentFields, where);
                using (var cursor = FOGCursor.MakeSearchCursor(currentElement.ESRITable, filter, true))
                {
                    foreach (IRow row in cursor.Rows)
                    {
                        var name = GdbUtils.GetRowValue(row, currentElement, idFieldName) as string;
                        var idValue = GdbUtils.GetRowValue(row, idFieldIndex);
                        // Converted with the invariant culture, so an integer value 42 becomes
                        // "42", which int.Parse in CollectAssociatedNames reads back.
                        var id = idValue == null ? null : Convert.ToString(idValue, System.Globalization.CultureInfo.InvariantCulture);
                        result.Add(id);

                        // Collect fromIds By Name
                        if (fromIdsByNames != null)
                        {
                            // A row is matched back to its input first by ID name, then by OID; a
                            // row matching neither still adds its value to the result but not to
                            // the map.
                            var inputElementName = inputObjectNames.Get(name) ?? inputObjectNames.Get(row.OID);
                            if (inputElementName != null)
                            {
                                List<string> idList;
                                if (!fromIdsByNames.TryGetValue(inputElementName, out idList))
                                    fromIdsByNames[inputElementName] = idList = new List<string>();
                                if (!idList.Contains(id))
                                    idList.Add(id);
                            }

                        }
                    }
                }
                // The filter is released only after the cursor's using block has disposed the
                // cursor.
                CommonUtils.ReleaseComObject(filter);
            }

            return result;
        }
    }
}
