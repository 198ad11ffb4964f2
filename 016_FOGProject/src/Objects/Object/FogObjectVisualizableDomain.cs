using System;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.Project.Objects.Object
{
    /// <summary>
    /// Logical part of the full finalized object visualizable domain
    /// </summary>
    public class FogObjectVisualizableDomain
    {
        public FogObjectVisualizableDomain()
        {
            OriginObjects = new List<IFogObject>(); 
            AllObjects = new List<IFogObject>();
            // Holds only objects added through AddObject. IsControlInstantiatedForObject throws
            // for any other object.
            ControlInstantiantionStatus = new Dictionary<IFogObject, bool>();
        }

        /// <summary>
        /// Origin objects that are used in editing
        /// </summary>
        public List<IFogObject> OriginObjects { get; private set; }

        /// <summary>
        /// All objects that will be visualized i.e. origin objects plus objects involved via associations
        /// </summary>
        private List<IFogObject> AllObjects { get; set; }

        /// <summary>
        /// Keeps fact of instantiation for direct access. The method
        /// InstantiateControlForObject sets the value to the dictionary in this
        /// property
        /// </summary>
        private Dictionary<IFogObject, bool> ControlInstantiantionStatus { get; set; }

        /// <summary>
        /// Removes objects from domain
        /// </summary>
        public void Clear()
        {
            OriginObjects.Clear();
            AllObjects.Clear();
            ControlInstantiantionStatus.Clear();
        }

        public void AddOrigin(IFogObject fogObject)
        {
            OriginObjects.Add(fogObject);
        }

        /// <summary>
        /// Gets the first origin object. To be used for retrieving of other information
        /// </summary>
        public IFogObject MainOriginObject
        {
            get
            {
                // Null when there are no origins.
                if (OriginObjects.Count <= 0)
                {
                    return null;
                }

                return OriginObjects[0];
            }
        }

        public bool IsSingleOrigin
        {
            get
            {
                return this.OriginObjects.Count == 1;
            }
        }

        /// <summary>
        /// Adds only the origin of the collection
        /// </summary>
        public void InitializeForOriginOnly()
        {
            // Requires at least one origin, otherwise the indexer throws.
            IFogObject origin = this.OriginObjects[0];
            this.AddObject(origin);
        }

        /// <summary>
        /// Initializes with extended objects via association
        /// </summary>
        public void InitializeWithDependecies()
        {
            // Adds the objects reached through each origin's associated groups, skipping ones
            // already present. An origin is added here only if it is found as an associated
            // object.
            foreach (var obj in this.OriginObjects)
            {
                foreach (var relatedGroup in obj.Group.AssociatedGroupNames)
                {
                    var linked = obj.GetAssociatedObjects(relatedGroup);
                    foreach (var found in linked)
                    {
                        if (!AllObjects.Contains(found))
                        {
                            AddObject(found);
                        } 
                    }
                }
            }
        }

        private void AddObject(IFogObject fogObject)
        {
            AllObjects.Add(fogObject);
            ControlInstantiantionStatus[fogObject] = false;
        }

        /// <summary>
        /// The count is taken once before the loop, so parents appended during the loop are not
        /// visited. One call adds one level of parents.
        /// </summary>
        public void AddParentsIfNotIncludedBefore()
        {
            int count = AllObjects.Count;
            for (int i = 0; i < count; i++)
            {
                if (AllObjects[i].Parent != null)
                {
                    AllObjects[i].Parent.Group.GetObject(AllObjects[i].Parent.ID); //To ensure that parent is loaded
                    if (!AllObjects.Contains(AllObjects[i].Parent))
                    {
                        AddObject(AllObjects[i].Parent);
                    }
                }
            }
        }

        /// <summary>
        /// Validates all objects inside
        /// </summary>
        /// <returns>Found warnings</returns>
        public List<IFogObjectValidationResult> ValidateAllObjects()
        {
            // Null and unmodified objects are skipped. A null validation result counts as passing.
            var result = new List<IFogObjectValidationResult>();
            foreach (var obj in AllObjects)
            {
                if (obj != null && obj.IsModified)
                {
                    var validation = obj.ValidateObject();
                    if (validation != null && !validation.Validated)
                    {
                        result.Add(validation);
                    }
                }
            }
            return result;
        }

        public void RepairAllWarnings()
        {
            foreach (var obj in AllObjects)
            {
                if (obj != null && obj.IsModified)
                {
                    obj.RepairWarnings();
                }
            }
        }

        /// <summary>
        /// Only modified objects are stored and returned, in AllObjects order. The first failure
        /// ends the loop, so objects after it are not stored.
        /// </summary>
        public List<IFogObject> StoreAllObjectsAndReturnChanged()
        {
            var result = new List<IFogObject>();
            foreach (var obj in AllObjects)
            {
                if (obj != null && obj.IsModified)
                {

                    // Objects with a negative OID skip the check that the row exists.
                    if (obj.OID >= 0)
                    {
                        try
                        {
                            var element = ((IFogRowProvider)obj).Row.Element;
                            var row = element.ESRITable.GetRow(obj.OID);
                            if (element.IsFeatureClass)
                            {
                                var val = row.Value[0];//try to get geometry value
                            }
                        }
                        catch(Exception ex)
                        {
                            // Any failure while reading the row is reported as the row not
                            // existing in its table. The original exception is kept as the inner
                            // exception.
                            throw new FogObjectRowDoesNotExistException(
                                string.Format(Common.Properties.Resources.ROW_DOES_NOT_EXIST_IN_TABLE, obj.OID, ((IFogRowProvider)obj).Row.Element.DBName), ex);
                        }
                    }
                    obj.Group.StoreObject(obj);
                    result.Add(obj);
                }
            }
            return result;
        }

        public void ResetAllObjects()
        {
            foreach (var obj in AllObjects)
            {
                if (obj != null)
                {
                    obj.Group.ResetObject(obj);
                }
            }
        }

        /// <summary>
        /// Deletes orphan controls if any
        /// </summary>
        public void DeleteAllOrphanControls()
        {
            foreach (var obj in AllObjects)
            {
                if (obj != null)
                {
                    obj.DeleteOrphanControls();
                }
            }
        }

        /// <summary>
        /// Creates a new dependent user object
        /// </summary>
        /// <param name="objectGroup">Object group to use</param>
        /// <returns>The result user object</returns>
        public IFogObject AddNewDependentObject(IFogObjectGroup objectGroup)
        {
            // Requires at least one origin. The new object depends on the first origin.
            IFogObject newObject = objectGroup.CreateNewDependentObject(OriginObjects[0]);
            if (newObject != null)
            {
                AddObject(newObject);
            }
            else
            {
                return null;// there is no point to go further
            }
            return newObject;
        }

        /// <summary>
        /// Throws for objects that are not in the instantiation map, rather than returning false.
        /// </summary>
        public bool IsControlInstantiatedForObject(IFogObject fogObject)
        {
            bool wasCreated;
            if (!ControlInstantiantionStatus.TryGetValue(fogObject, out wasCreated))
            {
                throw new ArgumentOutOfRangeException("fogObject", "Object is not inside vizulation domain");
            }
            return wasCreated;
        }

        /// <summary>
        /// Create control using oid as the name. The result control can be taken by FogObject.Control method
        /// </summary>
        /// <param name="fogObject">The object from the group to use for control instantiation</param>
        /// <returns>The result of fogObject.CreateAndStoreNewControl</returns>
        public Control InstantiateControlForObject(IFogObject fogObject)
        {
            if (IsControlInstantiatedForObject(fogObject))
            {
                throw new InvalidOperationException("Control is instntiated for this object already");
            }
            // The flag is set before creation, so if CreateAndStoreNewControl throws, the object
            // still counts as instantiated.
            ControlInstantiantionStatus[fogObject] = true;
            return fogObject.CreateAndStoreNewControl();
        }

        /// <summary>
        /// The number of involved objects
        /// </summary>
        public int Count
        {
            get 
            {
                return AllObjects.Count;
            }
        }

        /// <summary>
        /// Checks wether the object is origin object
        /// </summary>
        public bool IsOriginObject(IFogObject fogObject)
        {
            return OriginObjects.Contains(fogObject);
        }

        /// <summary>
        /// Collects only the origins' associated groups, each listed once in order of first
        /// appearance. The origins' own groups are not added unless they are associated.
        /// </summary>
        public IList<IFogObjectGroup> GetObjectGroupsInvolved()
        {
            var result = new List<IFogObjectGroup>();
            foreach (var obj in OriginObjects)
            {
                foreach (var group in obj.Group.AssociatedGroups)
                {
                    if (!result.Contains(group))
                    {
                        result.Add(group);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups are matched by GroupName rather than by reference. The query is deferred, so
        /// objects added before it is enumerated are included.
        /// </summary>
        public IEnumerable<IFogObject> GetInvolvedObjectsForGroup(IFogObjectGroup group)
        {
            return AllObjects.Where(obj => obj.Group.GroupName == group.GroupName);
        }
    }
}
