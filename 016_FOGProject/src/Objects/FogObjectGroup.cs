/*
 * Abstract base for a group of objects backed by one geodatabase table or feature class: it loads
 * objects from rows on demand, caches them, and keeps the map layer and graphics in step as
 * objects are stored, reset or deleted. Init must run before almost anything else, because it
 * resolves the project, the element whose table every query uses, the editing manager and the
 * association selector. Lookups by OID, feature, row or string ID check the cache first; otherwise
 * they read the row and build the object through the abstract CreateObjectAsExisting, then
 * register it. Derived classes declare associations to other groups, which drive name lookups and
 * recursive parent or dependent collection through GroupFactory. The group also writes attributes
 * or geometry straight to many rows with update cursors, and derives a child geometry from a
 * parent geometry.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;
using Fog.LegacySupport;
using FOG.Project.Objects.Links;

namespace FOG.Project.Objects
{
    /// <summary>
    /// Represents parametrs and an object <b>set</b> of, probably, the same type (<seealso cref="FogObject"/>).
    /// <para>Each instance of object group (i.e. not an object group descendand, which is a class in our COM part, that never fully created because of distinct COM implementation) always 
    /// refers to certain element (i.e. it's just <see cref="IFogElement"/> plus a list of objects).</para>
    /// Is a class rather than interface because allows for <see langword="protected"/> members to use
    /// </summary>
    public abstract class FogObjectGroup : IFogObjectGroup, IFogObjectBroadcastableEvents, IComparable, IComparable<IFogObjectGroup>
    {
        /// <summary>
        /// Set by Init; supplies Structure, which is used to resolve elements by name, and
        /// OwnerHWnd, which is used for warning dialogs.
        /// </summary>
        protected ICalveNia m_project;
        /// <summary>
        /// Element for GroupName, resolved once in Init; its ESRITable, feature class and Fields
        /// back every query this class runs, so it stays null until Init has run.
        /// </summary>
        private IFogElement m_element;
        /// <summary>
        /// Created last in Init with this group; GetAssociatedNames and GetAssociatedNamesByInput
        /// only forward to it.
        /// </summary>
        private FogObjectsAssociationSelector m_associationSelector;

        #region Objects
        // Objects instances requested from corresponding data row for this group in the database
        // i.e. all objects in group should be loaded explicitly, e.g. by request to certain object
        // or by calling GetObjects for all
        private readonly List<IFogObject> m_objects = new List<IFogObject>();
        #endregion

        #region Associations

        /// <summary>
        /// Returned as is by AssociatedGroups, so changes made through that property act on this
        /// list.
        /// </summary>
        private readonly List<IFogObjectGroup> m_associatedGroups = new List<IFogObjectGroup>();

        /// <summary>
        /// Kept free of duplicates by both AddAssociatedGroup overloads; derived classes can also
        /// reach it directly because it is protected.
        /// </summary>
        protected List<string> m_associatedGroupNames = new List<string>(); // this groups' objects can be associated with names of, this is to generate them
        // Key - group name, description - which fields are associated
        private readonly IDictionary<string, IAssociatedGroupDescription>
            m_associatedData =
                new SortedDictionary<string, IAssociatedGroupDescription>();

        /// <summary>
        /// Keyed by parent element name and filled by LinkGeometry; CreateGeometryFromParentObject
        /// returns null for any parent name missing here.
        /// </summary>
        protected Dictionary<string, fogGeometricallyLinkType> m_geometricallyLinkTypes = new Dictionary
            <string, fogGeometricallyLinkType>();

        #region Nested type: AssociatedData

        /// <summary>
        /// Describes how one other group is joined to this one: the field at index i in this group
        /// matches the associated field at the same index in the named group.
        /// </summary>
        protected sealed class AssociatedData : IAssociatedGroupDescription
        {
            /// <summary>
            /// Both lists grow together in each constructor, so they always have the same length
            /// and one index addresses one field pair.
            /// </summary>
            private readonly List<string> m_fields = new List<string>();
            private readonly List<string> m_associatedFields = new List<string>();

            public AssociatedData(string groupName, string field, string associatedField, fogGroupAssociationType associationType)
            {
                GroupName = groupName;

                m_fields.Add(field);
                m_associatedFields.Add(associatedField);

                AssociatedType = associationType;
            }

            /// <summary>
            /// Chains to the single-pair constructor first, so index 0 is the first pair and index
            /// 1 is the second.
            /// </summary>
            public AssociatedData(string groupName,
                string field, string associatedField,
                string field2, string associatedField2, fogGroupAssociationType associationType) :
                    this(groupName, field, associatedField, associationType)
            {
                m_fields.Add(field2);
                m_associatedFields.Add(associatedField2);
            }

            #region IAssociatedGroupDescription Members

            public string GroupName { get; private set; }

            /// <summary>
            /// With these constructors this is 1 or 2, and it is the exclusive upper bound for
            /// GetField and GetAssociatedField.
            /// </summary>
            public int FieldAssociationsCount
            {
                get { return m_fields.Count; }
            }

            /// <summary>
            /// An index outside 0..FieldAssociationsCount-1 throws ArgumentOutOfRangeException from
            /// the list.
            /// </summary>
            public string GetField(int index)
            {
                return m_fields[index];
            }

            public string GetAssociatedField(int index)
            {
                return m_associatedFields[index];
            }

            public fogGroupAssociationType AssociatedType { get; private set; }

            #endregion
        }

        #endregion

        #endregion

        /// <summary>
        /// Gives the string properties empty values so that an uninitialised group still compares
        /// and prints without nulls; Init later overwrites them, and sets KeyParentField to null
        /// when that argument is omitted.
        /// </summary>
        protected FogObjectGroup()
        {
            GroupName = string.Empty;
            ParentGroupName = string.Empty;
            KeyField = string.Empty;
            KeyParentField = string.Empty;
            FormTitle = string.Empty;
            TabTitle = string.Empty;
            NeedTabs = true;
        }

        /// <summary>
        /// The order matters: m_project must be set before the element lookup, and the editing
        /// manager is created through the virtual factory before it receives the structure and
        /// GroupName. The selector comes last because it is handed this group.
        /// </summary>
        protected void Init(ICalveNia project, IFogObjectGroupFactory groupFactory, IFogObjectGroup objectGroup,
            string groupName, string groupDisplayName, string editorDisplayName, string keyField, string keyParentField = null)
        {
            m_project = project;
            GroupFactory = groupFactory;
            GroupName = groupName;
            KeyField = keyField;
            KeyParentField = keyParentField;
            m_element = m_project.Structure[groupName];
            FormTitle = editorDisplayName;
            TabTitle = groupDisplayName;

            // Virtual, so a derived group can supply its own editing manager.
            GroupEditing = InstantiateGroupEditingManager();

            GroupEditing.Structure = m_project.Structure;
            GroupEditing.GroupName = GroupName;
            m_associationSelector = new FogObjectsAssociationSelector(m_project.Structure, this);
        }

        /// <summary>
        /// Drops cached objects whose rows are gone from the table. Each non-null cached object is
        /// checked with a row count on its OID. Missing rows and failed queries both mark the
        /// object for removal. Removal then reverses its visible effect by status: a New object's
        /// OID leaves the layer definition filter, an OK object's graphic leaves the map, and any
        /// other status is only dropped from the cache.
        /// </summary>
        public void CheckObjects()
        {
            // list of objects that needs to be deleted
            List<IFogObject> objectsToDel = new List<IFogObject>();

            // A single query filter is reused for every object, with only its where clause
            // replaced, and it is released once after the loop.
            string oidFieldName = m_element.ESRITable.OIDFieldName;
            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(oidFieldName, string.Empty);
            int rowCount = 0;

            // A row count above zero means the row still exists. Such objects stay cached; objects
            // whose row is gone, and any whose query fails, are dropped from the cache below.
            foreach (IFogObject obj in m_objects)
            {
                try
                {
                    if (null == obj)
                    {
                        continue;
                    }

                    // For OID 42 and an OID field named OBJECTID this gives "OBJECTID=42".
                    queryFilter.WhereClause = string.Format("{0}={1}", oidFieldName, obj.OID);
                    rowCount = GdbUtils.GetRowCount(m_element.ESRITable, queryFilter);

                    if (rowCount > 0)
                    {
                        continue;
                    }

                    objectsToDel.Add(
                        obj);
                }
                catch
                {
                    objectsToDel.Add(
                        obj);
                }
            }

            CommonUtils.ReleaseComObject(queryFilter);

            // Removal happens in a second loop because removing from m_objects inside the first
            // foreach would throw InvalidOperationException.
            foreach (IFogObject obj in objectsToDel)
            {
                if (obj.Status == FogObjectStatus.New)
                {
                    DeleteInDefQuery(obj.OID, false);
                }
                else if (obj.Status == FogObjectStatus.OK)
                {
                    DeleteGraphic(obj);
                }

                m_objects.Remove(obj);
            }
        }

        #region IFogObjectGroup Members

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same group name is linked twice.
        /// </summary>
        protected void LinkGeometry(string groupName, fogGeometricallyLinkType linkType)
        {
            m_geometricallyLinkTypes.Add(groupName, linkType);
        }

        /// <summary>
        /// Used to get element names that will be parents for current group's elements
        /// </summary>
        public IFogObjectGroupFactory GroupFactory { get; private set; }

        /// <summary>
        /// Used for ordinal ordering in CompareTo and for looking up the element again in
        /// DeleteInDefQuery and AddInDefQuery.
        /// </summary>
        public string GroupName { get; private set; }

        /// <summary>
        /// Passed to every CreateObjectAsExisting call, and read by SetParentsPropertyToValue and
        /// AreParentsOfGroup; it is empty unless a derived class sets it.
        /// </summary>
        public string ParentGroupName { get; protected set; }

        /// <summary>
        /// Logical field name of the string ID; the code translates it to an ESRI field name or
        /// index through m_element.Fields before querying.
        /// </summary>
        public string KeyField { get; private set; }

        public string KeyParentField { get; private set; }

        #region Associations

        /// <summary>
        /// SortedDictionary.Add throws ArgumentException on a repeated group name, so each
        /// associated group has exactly one description; the Contains check keeps the name list
        /// unique even when a derived class has already added the name.
        /// </summary>
        protected void AddAssociatedGroup(string groupName, string field, string associatedField, fogGroupAssociationType associationType)
        {
            m_associatedData.Add(groupName, new AssociatedData(groupName, field, associatedField, associationType));

            if (!m_associatedGroupNames.Contains(groupName))
            {
                m_associatedGroupNames.Add(groupName);
            }
        }

        /// <summary>
        /// Same rules as the single-pair overload, but the description holds two field pairs.
        /// </summary>
        protected void AddAssociatedGroup(string groupName,
            string field1, string associatedField1,
            string field2, string associatedField2, fogGroupAssociationType associationType)
        {
            m_associatedData.Add(groupName, new AssociatedData(groupName, field1, associatedField1, field2, associatedField2, associationType));

            if (!m_associatedGroupNames.Contains(groupName))
            {
                m_associatedGroupNames.Add(groupName);
            }
        }

        /// <summary>
        /// Returns the live sorted dictionary, so enumeration follows group names under the default
        /// string comparer.
        /// </summary>
        public IDictionary<string, IAssociatedGroupDescription> AssociatedGroupDescriptions
        {
            get { return m_associatedData; }
        }

        public IList<IFogObjectGroup> AssociatedGroups
        {
            get { return m_associatedGroups; }
        }

        public IList<string> AssociatedGroupNames
        {
            get { return m_associatedGroupNames; }
        }

        public IFOGGroupObjectNamesList GetAssociatedNames(IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName)
        {
            return m_associationSelector.GetAssociatedNames(inputObjectNames, associatedGroupName);
        }

        public IDictionary<IFOGObjectName, IFOGGroupObjectNamesList> GetAssociatedNamesByInput(IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName,
            out IFOGGroupObjectNamesList unsortedResultantObject)
        {
            return m_associationSelector.GetAssociatedNamesByInput(inputObjectNames, associatedGroupName, out unsortedResultantObject);
        }

        /// <summary>
        /// Gathers names from ParentType associations. Without recursion it returns that first
        /// level as is. With recursion each parent group, fetched from GroupFactory, repeats the
        /// search on its own names and the results are merged; recursion ends only where a group
        /// yields no further parents, so parent associations must not form a cycle.
        /// </summary>
        public IFOGObjectNameSelection GetAllParentNames(IFOGGroupObjectNamesList inputObjectNames, bool recursive)
        {
            IFOGObjectNameSelection theResult = new FOGObjectNameSelection();
            IFOGObjectNameSelection currentParents = GetAllAssociatedNamesOfType(inputObjectNames, fogGroupAssociationType.ParentType);
            theResult.Include(currentParents);

            if (!recursive)
            {
                return currentParents;
            }

            foreach (string groupName in currentParents.GroupNames)
            {
                IFOGGroupObjectNamesList currentList = currentParents.GetAllFromGroup(groupName);
                IFOGObjectNameSelection nextResult = GroupFactory.GetGroup(groupName).GetAllParentNames(currentList, true);
                theResult.Include(nextResult);
            }

            return theResult;
        }

        /// <summary>
        /// Loops over every association description of the requested type, in sorted group-name
        /// order, asks the selector for the matching names in that group, and adds them one by one
        /// to a single selection.
        /// </summary>
        public IFOGObjectNameSelection GetAllAssociatedNamesOfType(IFOGGroupObjectNamesList inputObjectNames,
            fogGroupAssociationType associationType)
        {
            IFOGObjectNameSelection result = new FOGObjectNameSelection();

            foreach (var associationDesc in AssociatedGroupDescriptions.Values)
            {
                if(associationDesc.AssociatedType == associationType)
                {
                    IFOGGroupObjectNamesList currentResult = GetAssociatedNames(inputObjectNames, associationDesc.GroupName);

                    foreach (var objectName in currentResult)
                    {
                        result.Add(objectName);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors GetAllParentNames for DependentType associations, including the same recursion
        /// and the same need for the chain to end.
        /// </summary>
        public IFOGObjectNameSelection GetAllDependentNames(IFOGGroupObjectNamesList inputObjectNames, bool recursive)
        {
            IFOGObjectNameSelection result = new FOGObjectNameSelection();

            // get all associated children
            IFOGObjectNameSelection currentDependents = GetAllAssociatedNamesOfType(inputObjectNames, fogGroupAssociationType.DependentType);
            result.Include(currentDependents);

            if (!recursive)
            {
                return currentDependents;
            }

            foreach (string groupName in currentDependents.GroupNames)
            {
                IFOGGroupObjectNamesList currentList = currentDependents.GetAllFromGroup(groupName);
                IFOGObjectNameSelection nextResult = GroupFactory.GetGroup(groupName).GetAllDependentNames(currentList, true);
                result.Include(nextResult);
            }

            return result;
        }

        #endregion

        public IDictionary<string, fogGeometricallyLinkType> GeometricallyLinkTypes
        {
            get { return m_geometricallyLinkTypes; }
        }

        /// <summary>
        /// Matches the list against the table's OID field; for example, if the list came back as
        /// "3,7" the private overload would query "OBJECTID IN (3,7)".
        /// </summary>
        public void PreloadObjects(IEnumerable<int> oids)
        {
            ITable table = m_element.ESRITable;
            string commaSeparatedList = FOGCursor.CreateCommaSeparatedList(oids, false);
            PreloadObjects(table, table.OIDFieldName, commaSeparatedList);
        }

        /// <summary>
        /// Matches against the ESRI name of KeyField, and passes the opposite flag to the list
        /// builder from the OID overload.
        /// </summary>
        public void PreloadObjects(IEnumerable<string> ids)
        {
            ITable table = m_element.ESRITable;
            string commaSeparatedList = FOGCursor.CreateCommaSeparatedList(ids, true);
            string fieldName = m_element.Fields.FindESRIName(KeyField);
            PreloadObjects(table, fieldName, commaSeparatedList);
        }

        /// <summary>
        /// Returns without a query when the list is empty or only whitespace, since an empty IN ()
        /// clause would be invalid SQL. Otherwise each returned row goes through GetObject(IRow),
        /// so rows already cached are reused and only new ones are created and registered.
        /// </summary>
        private void PreloadObjects(ITable elementTable, string fieldName, string fieldValueCommaSeparatedList)
        {
            if (string.IsNullOrEmpty(fieldValueCommaSeparatedList)
                || string.IsNullOrEmpty(fieldValueCommaSeparatedList.Trim()))
            {
                return;
            }

            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(string.Empty,
                string.Format("{0} IN ({1})", fieldName, fieldValueCommaSeparatedList));

            // The using block disposes the cursor even if object creation throws part way through.
            using (FOGCursor rows = FOGCursor.MakeSearchCursor(
                elementTable, queryFilter,true))
            {
                foreach (IRow row in rows.Rows)
                {
                    GetObject(row);
                }
            }
        }

        /// <summary>
        /// "This" means, this group object will be holded by corresponding field of returned object,
        /// group refers to table
        /// </summary>
        /// <returns>Doesn't create new records in the database, null if no such record in the database</returns>
        public IFogObject GetObject(int oid)
        {
            // On a cache miss the row is fetched by OID; a null row makes
            // RequestObjectFromDatabase return null, so an OID with no record yields null and
            // nothing is cached.
            return FindObjectAmongAlreadyRequested(oid) ?? // searching in objects that has already requested
                   RequestObjectFromDatabase(
                       GdbUtils.GetRow(m_element.ESRITable, oid));
        }

        /// <summary>
        /// "This" means, this group object will be holded by corresponding field of returned object,
        /// group refers to table
        /// </summary>
        public IFogObject GetObject(IFeature feature)
        {
            // Checked first because the cache lookup reads feature.OID.
            if (null == feature)
            {
                return null;
            }

            // An IFeature is an IRow in ArcObjects, so it goes through the row overload of
            // RequestObjectFromDatabase.
            return FindObjectAmongAlreadyRequested(feature.OID) ?? //searching in objects that has already requested
                   RequestObjectFromDatabase(feature);
        }

        /// <summary>
        /// Gets the object from a <see cref="IRow"/>
        /// </summary>
        public IFogObject GetObject(IRow row)
        {
            if (null == row)
            {
                return null;
            }

            return FindObjectAmongAlreadyRequested(row.OID) ?? //searching in objects that has already requested
                   RequestObjectFromDatabase(row);
        }

        /// <summary>
        /// "This" means, this group object will be holded by corresponding field of returned object,
        /// group refers to table
        /// </summary>
        public IFogObject GetObject(string id)
        {
            // A null id returns null before any cache scan or query.
            if (null == id)
            {
                return null;
            }

            // The cache match uses string ==, an exact, case-sensitive comparison of ID values.
            return
            //Searching in objects that has already requested
            FindObjectAmongAlreadyRequested(id) ?? RequestObjectFromDatabase(id);
        }

        /// <summary>
        /// Registers whatever CreateObject returns without a null check, so m_objects can hold null
        /// entries; this is why the cache lookups and broadcasts skip nulls.
        /// </summary>
        private IFogObject RequestObjectFromDatabase(IRow row)
        {
            if (null == row)
            {
                return null;
            }

            // is everything to do with old features?
            IFogObject retvalObj = CreateObject(row);

            RegisterRequestedObject(retvalObj);

            return retvalObj;
        }

        /// <summary>
        /// Unlike the row overload, this registers the object only when it is not null.
        /// </summary>
        private IFogObject RequestObjectFromDatabase(string id)
        {
            IFogObject createdObject = CreateObject(id);

            if (null != createdObject)
            {
                RegisterRequestedObject(createdObject);
            }

            return createdObject;
        }

        /// <summary>
        /// The object is added before the hook runs, so the hook, and anything it triggers, can
        /// already find it in the cache.
        /// </summary>
        private void RegisterRequestedObject(IFogObject requestedObject)
        {
            m_objects.Add(requestedObject);
            OnRequestedObjectRegistered(requestedObject);
        }

        /// <summary>
        /// The default hook casts to IFogObjectInitialize, which throws InvalidCastException for an
        /// object that does not implement it; derived groups can override it.
        /// </summary>
        protected virtual void OnRequestedObjectRegistered(IFogObject newlyIncludedObject)
        {
            ((IFogObjectInitialize)(newlyIncludedObject)).UpdateExternalDataOwnedByNotParent();
        }

        /// <summary>
        /// Linear scan that returns the first match; it is the only guard against caching a second
        /// instance for the same OID.
        /// </summary>
        public IFogObject FindObjectAmongAlreadyRequested(int oid)
        {
            return m_objects.FirstOrDefault(t => null != t && t.OID == oid);
        }

        /// <summary>
        /// feature must not be null; its OID is read without a check.
        /// </summary>
        public IFogObject FindObjectAmongAlreadyRequested(IFeature feature)
        {
            return FindObjectAmongAlreadyRequested(feature.OID);
        }

        public IFogObject FindObjectAmongAlreadyRequested(string id)
        {
            if (null == id)
            {
                return null;
            }

            return m_objects.FirstOrDefault(t => null != t && t.ID == id);
        }

        /// <summary>
        /// The new name is bound to this group, so its ParentGroup refers back here.
        /// </summary>
        public IFOGObjectName CreateObjectName(string id, int oid)
        {
            return new FOGObjectName(id, oid, this);
        }

        /// <summary>
        /// Creates an object using a <see cref="IRow"/>
        /// </summary>
        /// <param name="row">row object contains object's data </param>
        /// <returns>Returns object or NULL if object not created</returns>
        private IFogObject CreateObject(IRow row)
        {
            // Feature-class elements cast the row to IFeature and call the abstract overload;
            // table elements use the IRow overload, which throws NotSupportedException unless a
            // derived class overrides it.
            if (null == row)
            {
                return null;
            }

            if (m_element.IsFeatureClass)
            {
                return CreateObjectAsExisting(ParentGroupName, (IFeature)row, this, m_project);
            }

            return CreateObjectAsExisting(ParentGroupName, row, this, m_project);
        }


        /// <summary>
        /// Creates an object using a <see cref="IRow"/>
        /// </summary>
        /// <param name="id">String id used by IFogObject to find the table row and get the object's data </param>
        /// <returns>Returns object or NULL if object not created</returns>
        private IFogObject CreateObject(string id)
        {
            if (null == id)
            {
                return null;
            }

            // Finds the row whose KeyField value equals id; no matching row gives null and nothing
            // is created.
            IRow row = GdbUtils.GetRowByFieldValue(m_element.ESRITable, m_element.Fields.FindESRIIndex(KeyField), id);

            if (null == row)
            {
                return null;
            }

            if (m_element.IsFeatureClass)
            {
                return CreateObjectAsExisting(ParentGroupName, (IFeature)row, this, m_project);
            }

            return CreateObjectAsExisting(ParentGroupName, row, this, m_project);
        }

        /// <summary>
        /// Creates Object from Feature
        /// <para>When implementing, can simply renew this <seealso cref="CreateObjectAsExisting(string,ESRI.ArcGIS.Geodatabase.IRow,FOG.Interfaces.IFogObjectGroup,FOG.Interfaces.ICalveNia)"/> 
        /// because this call will be redirected via type hierarchy to actual one.</para>
        /// </summary>
        protected abstract IFogObject CreateObjectAsExisting(string parentGroup, IFeature feature,
            IFogObjectGroup objectGroup, ICalveNia project);

        /// <summary>
        /// Creates Object from <see cref="IRow"/> - comes from derived class, casting to feature if needed
        /// </summary>
        protected virtual IFogObject CreateObjectAsExisting(string parentGroup, IRow feature,
            IFogObjectGroup objectGroup, ICalveNia project)
        {
            // Groups over plain tables must override this, or any lookup of their rows fails with
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The default returns null, which makes the public CreateNewDependentObject a no-op that
        /// returns null.
        /// </summary>
        protected virtual IFogObject CreateNewDependentObject(IFogObject parentObject, IFogObjectGroup objectGroup, ICalveNia project)
        {
            return null;
        }

        /// <summary>
        /// The Where is lazy and runs over the live list, so changing m_objects while the result is
        /// enumerated throws InvalidOperationException.
        /// </summary>
        public IEnumerable<IFogObject> GetObjects(FogObjectStatus objStatus)
        {
            return m_objects.Where(fogObject => null != fogObject && fogObject.Status == objStatus);
        }

        public bool CanSimpleCreate { get; protected set; }

        public bool IsPartOfParent { get; protected set; }

        public int MaxCountObjects { get; protected set; }

        public int ExtraObjectCount { get; protected set; }
        #endregion

        #region IFogObjectGroupManager Members

        public string FormTitle { get; private set; }

        public string TabTitle { get; private set; }

        public bool NeedTabs { get; protected set; }

        #endregion

        /// <summary>
        /// Only drops references; unlike DisposeObject it does not call KillAsInvalid on the
        /// objects.
        /// </summary>
        public void DisposeAllFogObjects()
        {
            m_objects.Clear();
        }

        /// <summary>
        /// Removes the first cached object with this OID and marks it invalid; returning straight
        /// after RemoveAt also keeps the loop index from skipping an element.
        /// </summary>
        public void DisposeObject(int oid)
        {
            for (int nI = 0; nI < m_objects.Count; nI++)
            {
                IFogObject obj = m_objects[nI];

                if (null == obj || obj.OID != oid)
                {
                    continue;
                }

                m_objects.RemoveAt(nI);
                obj.KillAsInvalid();
                return; // since one oid max
            }
        }

        /// <summary>
        /// Status and OID are read before Store so that the branch acts on the state the object had
        /// before storing. A previously New object leaves the cache and its OID leaves the layer
        /// definition filter; a previously OK object stays cached and only its graphic is removed.
        /// </summary>
        public void StoreObject(IFogObject objectToStore)
        {
            if (false == m_objects.Contains(objectToStore))
            {
                m_objects.Add(objectToStore);
            }

            FogObjectStatus oldStatus = objectToStore.Status;
            int oid = objectToStore.OID;
            objectToStore.Store();

            if (oldStatus == FogObjectStatus.New)
            {
                m_objects.Remove(objectToStore);
                // DeleteInDefQuery ignores negative OIDs anyway, so this check only skips the
                // call.
                if (oid >= 0)
                {
                    DeleteInDefQuery(oid, true);
                }
            }
            else if (oldStatus == FogObjectStatus.OK)
            {
                DeleteGraphic(objectToStore);
            }
        }

        /// <summary>
        /// The effects are the reverse of StoreObject's: a previously New object stays cached but
        /// its OID leaves the filter, while a previously OK object is removed from the cache and
        /// the map graphics.
        /// </summary>
        public void ResetObject(IFogObject objectToReset)
        {
            if (false == m_objects.Contains(objectToReset))
            {
                m_objects.Add(objectToReset);
            }

            FogObjectStatus oldStatus = objectToReset.Status;
            int oid = objectToReset.OID;
            objectToReset.Reset();

            if (oldStatus == FogObjectStatus.New)
            {
                DeleteInDefQuery(oid, true);
            }
            else if(oldStatus == FogObjectStatus.OK)
            {
                m_objects.Remove(objectToReset);
                DeleteGraphic(objectToReset);
            }
        }

        /// <summary>
        /// The parent is told about the deletion before any cache or filter change. An object that
        /// was already Deleted gets its OID added back to the layer definition, with a refresh. A
        /// previously OK object leaves the cache and map, and the after-delete hook receives a
        /// one-name list.
        /// </summary>
        public void DeleteObject(IFogObject objectToDelete)
        {
            if (false == m_objects.Contains(objectToDelete))
            {
                m_objects.Add(objectToDelete);
            }

            FogObjectStatus oldStatus = objectToDelete.Status;
            int oid = objectToDelete.OID;
            objectToDelete.DeleteObject();

            IFogObject parent = objectToDelete.Parent;
            if (parent != null)
            {
                ((IFogStructureEvents)parent).OnStructureObjectDelete(objectToDelete);
            }

            if (oldStatus == FogObjectStatus.Deleted)
            {
                AddInDefQuery(oid, true);
            }
            else if (oldStatus == FogObjectStatus.OK)
            {
                m_objects.Remove(objectToDelete);
                DeleteGraphic(objectToDelete);

                IFOGGroupObjectNamesList names = new FogGroupObjectNamesList();
                names.Add(objectToDelete.FullName);
                OnAfterJustCreatedObjectDelete(names);
            }
        }

        /// <summary>
        /// After registration, the created object's own Parent, not necessarily the parentObject
        /// passed in, receives the create notification, and then its graphic is added to the map.
        /// </summary>
        public IFogObject CreateNewDependentObject(IFogObject parentObject)
        {
            IFogObject createdObject = CreateNewDependentObject(parentObject, this, m_project);

            if (null != createdObject)
            {
                RegisterRequestedObject(createdObject);

                parentObject = createdObject.Parent;
                if (parentObject != null)
                {
                    ((IFogStructureEvents)parentObject).OnStructureObjectCreate(createdObject);
                }

                AddGraphic(createdObject);
            }

            return createdObject;
        }

        /// <summary>
        /// Only objects already in the cache are reloaded; IDs that are not cached are skipped
        /// without a query.
        /// </summary>
        public void UpdateObjectsByFeatures(IEnumerable<string> ids)
        {
            foreach (string id in ids)
            {
                IFogObject obj = FindObjectAmongAlreadyRequested(id);
                if (null != obj)
                {
                    obj.ReloadValuesFromFeature();
                }
            }
        }

        /// <summary>
        /// If propertyName is a real field of the table, the value is written straight to the
        /// matching rows through an update cursor and cached objects are not consulted; an empty
        /// name list writes nothing. Otherwise each named object is fetched, set and stored one by
        /// one.
        /// </summary>
        public void AssignValuesTo(IFOGGroupObjectNamesList inputObjectNames, string propertyName, object propertyValue)
        {
            if (m_element.Fields.FindESRIIndex(propertyName) >= 0)
            {
                if (inputObjectNames.Count > 0)
                {
                    string whereClause = inputObjectNames.MakeWhereClauseForObjectNames();

                    // Only the ID field and the target field are requested, which is all the
                    // update needs.
                    IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                        FOGCursor.MakeFieldsList(m_element, true, false, m_element.Fields.IDFieldName, propertyName),
                        whereClause);

                    using (FOGCursor rows = FOGCursor.MakeUpdateCursor(m_element.ESRITable, queryFilter))
                    {
                        foreach (IRow row in rows.Rows)
                        {
                            row.set_Value(m_element.Fields.FindESRIIndex(propertyName), propertyValue);
                            rows.UpdateCurrent();
                        }
                    }

                    CommonUtils.ReleaseComObject(queryFilter);
                }
            }
            else
            {
                foreach (IFOGObjectName objectName in inputObjectNames)
                {
                    IFogObject obj = objectName.GetObject();
                    obj.SetValue(propertyName, propertyValue);
                    obj.Store();
                }
            }
        }

        /// <summary>
        /// Throws when the element has no feature class. Every row matched by the names gets its
        /// own copy of the geometry, so no two features share one geometry instance.
        /// </summary>
        public void AssignGeometryTo(IFOGGroupObjectNamesList inputObjectNames, IGeometry geometry)
        {
            if (null == m_element.ESRIFeatureClass)
            {
                throw new InvalidOperationException("Object group refers to a table having no geometry field");
            }

            string whereClause = inputObjectNames.MakeWhereClauseForObjectNames();

            IQueryFilter queryFilter = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(m_element, true, true, m_element.Fields.IDFieldName),
                whereClause);

            using (FOGCursor rows = FOGCursor.MakeUpdateCursor(m_element.ESRITable, queryFilter))
            {
                foreach (IFeature feature in rows.Features)
                {
                    feature.Shape = geometry.CreateCopy();

                    rows.UpdateCurrent();
                }
            }

            CommonUtils.ReleaseComObject(queryFilter);
        }

        /// <summary>
        /// Returns null unless this group is linked to parentElementName. Whole-geometry links
        /// project a same-type copy, or the boundary of a polygon parent for a polyline child.
        /// Start-point links take a polyline's FromPoint for a point child. Midpoint links take the
        /// point halfway along the line; for a 100 m line, the ratio 0.5 gives the point 50 m from
        /// the start. Every other combination of shape types returns null.
        /// </summary>
        public IGeometry CreateGeometryFromParentObject(IGeometry parentObjectGeometry, string parentElementName)
        {
            if (!GeometricallyLinkTypes.ContainsKey(parentElementName))
            {
                return null;
            }

            // The start-point and whole-geometry branches work on this copy rather than on the
            // caller's geometry.
            IGeometry geometry = parentObjectGeometry.CreateCopy();

            IFeatureClass thisFC = m_element.ESRIFeatureClass;
            esriGeometryType thisType = thisFC.ShapeType;

            // The parent's shape type is read from its own feature class, found by name in the
            // project structure.
            IFeatureClass parentFC = ((IFogElement)m_project.Structure[parentElementName]).ESRIFeatureClass;
            esriGeometryType parentType = parentFC.ShapeType;

            fogGeometricallyLinkType linkType = GeometricallyLinkTypes[parentElementName];
            if (linkType == fogGeometricallyLinkType.BasedOnWholeGeometry)
            {
                if (thisType == parentType)
                {
                    return geometry.Project(thisFC);
                }
                if (thisType == esriGeometryType.esriGeometryPolyline
                    && parentType == esriGeometryType.esriGeometryPolygon)
                {
                    IGeometry geometryBoundary = geometry.GetBoundary();
                    return geometryBoundary.Project(thisFC);
                }
            }
            else if (linkType == fogGeometricallyLinkType.PolylineStartpoint)
            {
                if ((thisType == esriGeometryType.esriGeometryPoint)
                    && (parentType == esriGeometryType.esriGeometryPolyline))
                {
                    IPolyline theline = (IPolyline)geometry;
                    IPoint pt = theline.FromPoint.CreateCopy();
                    return pt.Project(thisFC);
                }
            }
            else if (linkType == fogGeometricallyLinkType.PolylineMidpoint)
            {
                if ((thisType == esriGeometryType.esriGeometryPoint)
                    && (parentType == esriGeometryType.esriGeometryPolyline))
                {
                    IPolyline theline = (IPolyline)parentObjectGeometry;
                    // The point gets the line's spatial reference so that QueryPoint fills it in
                    // the same coordinate system before it is projected.
                    IPoint newpoint = GeometryUtils.CreatePoint(0d, 0d, theline.SpatialReference);

                    // using center of the "theLine", or theLine.Query point with 0.5 fraction
                    theline.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, newpoint);
                    return newpoint.Project(thisFC);
                }
            }

            return null;
        }

        /// <summary>
        /// A cached object is deleted, stored and dropped at once, and the method returns true
        /// straight away, which also makes removing inside the foreach harmless. An uncached name
        /// is expanded to all of its dependents, recursively, plus itself, and each group deletes
        /// its own rows. Any exception turns into false.
        /// </summary>
        public bool DeleteObject(IFOGObjectName objectName)
        {
            bool success;
            try
            {
                // find object among requested
                foreach (IFogObject obj in m_objects)
                {
                    if (obj.FullName == objectName) // if object was requested we just delete it directly
                    {
                        obj.DeleteObject();
                        obj.Store();
                        m_objects.Remove(obj);
                        return true;
                    }
                }

                // if the object wasn't requested, deleting it and all associated names

                IFOGGroupObjectNamesList names = new FogGroupObjectNamesList { objectName };
                var allObj = GetAllDependentNames(names, true);
                // The name itself is added so that its own group appears in GroupNames and its row
                // is deleted along with the dependents.
                allObj.Add(objectName);

                foreach (string name in allObj.GroupNames)
                {
                    var gr = allObj.GetAllFromGroup(name);
                    GroupFactory.GetGroup(name).DeleteObjectsWithoutAssociation(gr);
                }

                success = true;
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Runs the before hook, deletes every row matched by the names through an update cursor,
        /// notifying DatasetRowsUpdater before each delete, then runs the after hook. It always
        /// returns true, and cached objects for those rows stay cached until CheckObjects drops
        /// them.
        /// </summary>
        public bool DeleteObjectsWithoutAssociation(IFOGGroupObjectNamesList objectNamesToDelete)
        {
            OnBeforeDelete(objectNamesToDelete);

            string whereClause = objectNamesToDelete.MakeWhereClauseForObjectNames();

            ITable table = m_element.ESRITable;
            IQueryFilter qf = GdbUtils.CreateQueryFilter(string.Empty, whereClause);

            using (FOGCursor rows = FOGCursor.MakeUpdateCursor(table, qf))
            {
                if (null != rows)
                {
                    foreach (IRow row in rows.Rows)
                    {
                        GroupFactory.DatasetRowsUpdater.OnDeletingRow(row);
                        rows.DeleteCurrent();
                    }
                }
            }

            CommonUtils.ReleaseComObject(qf);

            OnAfterDelete(objectNamesToDelete);

            return true;
        }


        /// <summary>
        /// Called while the rows still exist, so an override can still read them or follow their
        /// associations.
        /// </summary>
        protected virtual void OnBeforeDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
        }

        protected virtual void OnAfterDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
        }

        protected virtual void OnAfterJustCreatedObjectDelete(IFOGGroupObjectNamesList objectNamesToDelete)
        {
        }

        protected virtual void OnObjectRowDelete(IRow row, IFOGObjectName objectName, bool deleteAssociated)
        {
        }

        /// <summary>
        /// Negative OIDs are ignored, and so is a group whose element the structure cannot find.
        /// </summary>
        public void DeleteInDefQuery(int oid, bool refresh)
        {
            if (oid < 0)
            {
                return;
            }

            IFogElement element = m_project.Structure[GroupName];

            if (null == element)
            {
                return;
            }

            element.LayerDefinition.RemoveOidFromFilter(oid);
        }

        /// <summary>
        /// Same guards as DeleteInDefQuery; refresh true makes the element refresh after its filter
        /// changes.
        /// </summary>
        public void AddInDefQuery(int oid, bool refresh)
        {
            if (oid < 0)
            {
                return;
            }

            IFogElement element = m_project.Structure[GroupName];

            if (null == element)
            {
                return;
            }

            element.LayerDefinition.AddOidForFilterIfRequired(oid);

            if (refresh)
            {
                element.Refresh();
            }
        }

        #region Created and added from AddInController
        /// <summary>
        /// Map graphics are handled by the structure's ObjectGroupFactory, not by the group itself.
        /// </summary>
        private void AddGraphic(IFogObject obj)
        {
            m_project.Structure.ObjectGroupFactory.AddGraphicsToMap(obj);
        }

        private void DeleteGraphic(IFogObject obj)
        {
            m_project.Structure.ObjectGroupFactory.RemoveGraphicsFromMap(obj);
        }
        #endregion

        /// <summary>
        /// Broadcasts to every non-null cached object; objects not loaded yet are not notified.
        /// </summary>
        public void OnObjectValueChanged(string propertyName, object newValue)
        {
            foreach (IFogObject item in m_objects)
            {
                if (item != null)
                {
                    item.OnObjectValueChanged(propertyName, newValue);
                }
            }
        }

        public void OnExternalObjectValueChanged(string objectGroupName, string externalPropertyName)
        {
            foreach (IFogObject item in m_objects)
            {
                if (item != null)
                {
                    item.OnExternalObjectValueChanged(objectGroupName, externalPropertyName);
                }
            }
        }

        /// <summary>
        /// An argument that is not an IFogObjectGroup becomes null through the as cast and so
        /// compares as 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo(obj as IFogObjectGroup);
        }

        public int CompareTo(IFogObjectGroup other)
        {
            // Ordinal comparison goes by character codes, so "Pipes" sorts before "pipes"; any
            // group sorts after null.
            return (null != other) ? string.CompareOrdinal(GroupName, other.GroupName) : 1;
        }

        /// <summary>
        /// A name that belongs to another group is passed on to that group. Otherwise the where
        /// clause prefers the OID and falls back to the ID, and only the first matching feature is
        /// considered. It is flashed when it has a shape and its layer is available; otherwise a
        /// warning says which of the two is missing.
        /// </summary>
        public void FlashObject(IFOGObjectName name)
        {
            if (name.ParentGroup != this)
            {
                name.ParentGroup.FlashObject(name);
                return;
            }

            // retrieves geometry
            string whereClause = MakeWhereClauseForObjectName(name,
                m_element.ESRITable.OIDFieldName,
                m_element.Fields.FindESRIName(KeyField),
                false);

            IQueryFilter qf = GdbUtils.CreateQueryFilter(
                FOGCursor.MakeFieldsList(m_element, true, true, KeyField), whereClause);

            // Opened outside the try, so the finally block only has to dispose the cursor,
            // whatever the flash or warning code throws; the filter is released afterwards.
            FOGCursor rows = FOGCursor.MakeSearchCursor(m_element.ESRIFeatureClass, qf, true);
            try
            {
                if (rows.GetNext())
                {
                    // flashes geometry
                    if (!rows.CurrentFeature.Shape.IsNullOrEmpty()
                        && null != m_element.ESRIFeatureLayer)
                    {
                        ApplicationContext.Current.DefaultMapContext.FlashFeature(
                            m_element.ESRIFeatureLayer, rows.CurrentFeature);
                    }
                    else if (rows.CurrentFeature.Shape.IsNullOrEmpty())
                    {
                        CommonUtils.ShowWarningMessage(m_project.OwnerHWnd, Resources.ITEM_TO_FLASH_HAS_EMPTY_GEOMETRY);
                    }
                    else if (null == m_element.ESRIFeatureLayer)
                    {
                        CommonUtils.ShowWarningMessage(m_project.OwnerHWnd,
                            string.Format(Resources.LAYER_FOR_FEATURE_CLASS_NOT_AVAILABLE,
                                m_element.ESRIFeatureClass.AliasName));
                    }
                }
            }
            finally
            {
                if (null != rows)
                {
                    rows.Dispose();
                }
            }

            CommonUtils.ReleaseComObject(qf);
        }

        /// <param name="objectNames">Collection of objectNames, should contain either OID (bigger than -1) or ID string (not null). Accepts hybrid ObjectNames as long as they are completed 
        /// just for either one or another.</param>
        /// <param name="completeOid">Prefetch OIDs for names that contain IDs in collection</param>
        /// <param name="completeID">Prefetch IDs for names that contain OIDs</param>
        public void ComplementObjectNames(IFOGGroupObjectNamesList objectNames, bool completeOid, bool completeID)
        {
            string oidFieldName = m_element.Fields.OIDFieldName;
            string idFieldName = m_element.Fields.FindESRIName(m_element.Fields.IDFieldName);
            int idFieldIndex = m_element.Fields.FindESRIIndex(m_element.Fields.IDFieldName);

            // Both fill-in passes read just the OID and ID columns.
            string fields = oidFieldName + "," + idFieldName;

            // Fills in OIDs for names that have an ID but no OID. Only the first name for each ID
            // value is queried and updated, so later duplicates stay incomplete. Each returned row
            // is matched back by its ID text, and the indexer throws KeyNotFoundException if that
            // text is not one of the collected keys.
            if (completeOid && !string.IsNullOrEmpty(oidFieldName))
            {
                FogGroupObjectNamesList objectNamesCorrect = new FogGroupObjectNamesList();
                Dictionary<string, IFOGObjectName> idValues = new Dictionary<string, IFOGObjectName>();

                foreach (IFOGObjectName objectName in objectNames)
                {
                    if(objectName.OID < 0 
                        && (!string.IsNullOrEmpty(objectName.ID))
                        && (!idValues.ContainsKey(objectName.ID)))
                    {
                        objectNamesCorrect.Add(objectName);
                        idValues.Add(objectName.ID, objectName);
                    }
                }

                if ((null != objectNamesCorrect.ListGroup)
                    && objectNamesCorrect.Count > 0)
                {
                    string whereClause = objectNamesCorrect.MakeWhereClauseForObjectNames();

                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        IQueryFilter qf = GdbUtils.CreateQueryFilter(fields, whereClause);

                        using (FOGCursor rows = FOGCursor.MakeSearchCursor(m_element.ESRITable, qf, true))
                        {
                            foreach (IRow row in rows.Rows)
                            {
                                object value = row.get_Value(idFieldIndex);
                                string strValue = (value == null) ? null : value.ToString();

                                idValues[strValue].OID = row.OID;
                            }
                        }

                        CommonUtils.ReleaseComObject(qf);
                    }
                }
            }

            // The reverse pass: it fills in IDs for names that have an OID but no ID, again only
            // for the first name per OID, matching rows back by row.OID.
            if (completeID && !string.IsNullOrEmpty(idFieldName))
            {
                FogGroupObjectNamesList objectNamesCorrect = new FogGroupObjectNamesList();
                Dictionary<int, IFOGObjectName> oidValues = new Dictionary<int, IFOGObjectName>();

                foreach (IFOGObjectName objectName in objectNames)
                {
                    if (objectName.OID >= 0
                        && (string.IsNullOrEmpty(objectName.ID))
                        && (!oidValues.ContainsKey(objectName.OID)))
                    {
                        objectNamesCorrect.Add(objectName);
                        oidValues.Add(objectName.OID, objectName);
                    }
                }

                if ((null != objectNamesCorrect.ListGroup)
                    && objectNamesCorrect.Count > 0)
                {
                    string whereClause = objectNamesCorrect.MakeWhereClauseForObjectNames();

                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        IQueryFilter qf = GdbUtils.CreateQueryFilter(fields, whereClause);

                        using (FOGCursor rows = FOGCursor.MakeSearchCursor(m_element.ESRITable, qf, true))
                        {
                            foreach (IRow row in rows.Rows)
                            {
                                object value = row.get_Value(idFieldIndex);
                                string strValue = (value == null) ? null : value.ToString();

                                oidValues[row.OID].ID = strValue;
                            }
                        }

                        CommonUtils.ReleaseComObject(qf);
                    }
                }
            }
        }

        #region Object names manipulation and attributes assignment methods

        /// <summary>
        /// The OID wins unless idSearchOnly is set; otherwise the ID is quoted with its single
        /// quotes doubled. OID 42 gives "OBJECTID IN (42)", and the ID O'Brien gives "KEY IN
        /// ('O''Brien')" with an ID field named KEY. A name with neither value throws
        /// ArgumentException.
        /// </summary>
        protected string MakeWhereClauseForObjectName(IFOGObjectName objectName,
            string oidFieldName, string idFieldName, bool idSearchOnly)
        {
            string oidValues = string.Empty;
            string idValues = string.Empty;

            if (objectName.OID >= 0 && (false == idSearchOnly))
            {
                oidValues += string.IsNullOrEmpty(oidValues)
                    ? objectName.OID.ToString(CultureInfo.InvariantCulture) : ("," + objectName.OID);
            }
            else if (false == string.IsNullOrEmpty(objectName.ID))
            {
                idValues += (string.IsNullOrEmpty(idValues) ? string.Empty : ",") + "'" + objectName.ID.Replace("'", "''") + "'";
            }

            else
            {
                // it can only happen, if at least one supplied objectname contains neither OID nor ID
                throw new ArgumentException("One of the object names contains no OID and ID values: name can't be used");
            }

            string whereClause = string.Empty;
            if (false == string.IsNullOrEmpty(oidValues))
            {
                whereClause = oidFieldName + " IN (" + oidValues + ")";
            }
            if (false == string.IsNullOrEmpty(idValues))
            {
                whereClause = idFieldName + " IN (" + idValues + ")";
            }

            return whereClause;
        }

        /// <summary>
        /// The list must not be empty and must belong to one group, because only the first name's
        /// group is used. The names are mapped to their associated names in the parent group, and
        /// the value is written there through AssignValuesTo.
        /// </summary>
        protected static void SetParentsPropertyToValue(IFOGGroupObjectNamesList objectNamesToDelete,
            string propertyName, object propertyValue)
        {
            IFogObjectGroup childGroup = objectNamesToDelete[0].ParentGroup;
            IFogObjectGroup parentGroup = childGroup.GroupFactory.GetGroup(childGroup.ParentGroupName);
            IFOGGroupObjectNamesList parentNames = childGroup.GetAssociatedNames(objectNamesToDelete, childGroup.ParentGroupName);

            parentGroup.AssignValuesTo(parentNames, propertyName, propertyValue);
        }

        /// <summary>
        /// Returns false for null or empty input; otherwise only the first name's group is checked,
        /// so a mixed list is judged by its first entry.
        /// </summary>
        protected bool AreParentsOfGroup(IFOGGroupObjectNamesList childrenObjectNames, string groupName)
        {
            if(childrenObjectNames == null || childrenObjectNames.Count == 0)
            {
                return false;
            }

            IFogObjectGroup childGroup = childrenObjectNames[0].ParentGroup;

            return (childGroup != null && childGroup.ParentGroupName == groupName);
        }
        #endregion

        /// <summary>
        /// Null until Init sets it.
        /// </summary>
        public IFogObjectGroupEditing GroupEditing { get; private set; }

        /// <summary>
        /// Called once, from Init; the default returns a plain FogObjectGroupEditing.
        /// </summary>
        protected virtual IFogObjectGroupEditing InstantiateGroupEditingManager()
        {
            return new FogObjectGroupEditing();
        }
    }
}
