/*
 * Contract for one named group of objects. It hands out IFogObject instances by OID, ID, feature
 * or row, and builds and completes IFOGObjectName lists. It walks parent, dependent and associated
 * groups, and stores, resets, deletes and disposes objects. Each group knows the
 * IFogObjectGroupFactory it came from and carries the broadcastable events of its base interface.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IFogObjectGroup : IFogObjectBroadcastableEvents
    {
        IFogObjectGroupFactory GroupFactory { get; }
        string GroupName { get; }
        string ParentGroupName { get; }
        string KeyField { get; }
        string KeyParentField { get; }

        IList<IFogObjectGroup> AssociatedGroups { get; }
        IList<string> AssociatedGroupNames { get; }
        IDictionary<string, fogGeometricallyLinkType> GeometricallyLinkTypes { get; }

        /// <summary>
        /// Two preload overloads, by int OIDs or by string IDs, matching the key types the lookups
        /// accept.
        /// </summary>
        void PreloadObjects(IEnumerable<int> oids);
        void PreloadObjects(IEnumerable<string> ids);

        IFogObject GetObject(int OID);
        IFogObject GetObject(IFeature Feature);
        IFogObject GetObject(IRow row);
        IFogObject GetObject(string ID);
        /// <summary>
        /// Lookups among objects already requested. Unlike GetObject, they have no IRow overload.
        /// </summary>
        IFogObject FindObjectAmongAlreadyRequested(int OID);
        IFogObject FindObjectAmongAlreadyRequested(IFeature Feature);
        IFogObject FindObjectAmongAlreadyRequested(string ID);

        IFOGObjectName CreateObjectName(string id, int oid);
        /// <summary>
        /// The two flags choose whether OIDs, IDs or both are completed. The method returns void,
        /// so the results go into the passed list.
        /// </summary>
        void ComplementObjectNames(IFOGGroupObjectNamesList objectNames, bool completeOID, bool completeID);

        bool CanSimpleCreate { get; }
        bool IsPartOfParent { get; }

        int MaxCountObjects { get; }
        int ExtraObjectCount { get; }

        string FormTitle { get; }
        string TabTitle { get; }
        bool NeedTabs { get; }

        IEnumerable<IFogObject> GetObjects(FogObjectStatus objStatus);

        /// <summary>
        /// Adds or removes one OID in the definition query, with the caller choosing per call
        /// whether to refresh.
        /// </summary>
        void AddInDefQuery(int oid, bool refresh);
        void DeleteInDefQuery(int oid, bool refresh);

        void CheckObjects();
        /// <summary>
        /// There are two DeleteObject overloads: this one, by IFOGObjectName, returns a bool; the
        /// one taking an IFogObject returns void.
        /// </summary>
        bool DeleteObject(IFOGObjectName objectName);
        bool DeleteObjectsWithoutAssociation(IFOGGroupObjectNamesList objectNamesToDelete);

        IDictionary<string, IAssociatedGroupDescription> AssociatedGroupDescriptions { get; }

        IFOGGroupObjectNamesList GetAssociatedNames(IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName);
        /// <summary>
        /// The returned dictionary groups the results per input name, while the out list receives
        /// the same results without that grouping.
        /// </summary>
        IDictionary<IFOGObjectName, IFOGGroupObjectNamesList> GetAssociatedNamesByInput(
            IFOGGroupObjectNamesList inputObjectNames, string associatedGroupName,
            out IFOGGroupObjectNamesList unsortedResultObjects);
        IFOGObjectNameSelection GetAllAssociatedNamesOfType(IFOGGroupObjectNamesList inputObjectNames, fogGroupAssociationType associationType);

        /// <summary>
        /// Gets the dependent names of input objects in this group.
        /// </summary>
        /// <param name="inputObjectNames">Input objects.</param>
        /// <returns>Dependent names of input objects. Dependent names includes name of input objects.</returns>
        IFOGObjectNameSelection GetAllDependentNames(IFOGGroupObjectNamesList inputObjectNames, bool recursive);
        
        /// <summary>
        /// Counterpart of GetAllDependentNames in the parent direction, with the same recursive
        /// flag.
        /// </summary>
        IFOGObjectNameSelection GetAllParentNames(IFOGGroupObjectNamesList inputObjectNames, bool recursive);
        
        /// <summary>
        /// Applies one property value, or one geometry, to every listed object; both methods return
        /// void.
        /// </summary>
        void AssignValuesTo(IFOGGroupObjectNamesList inputObjectNames, string propertyName, object propertyValue);
        void AssignGeometryTo(IFOGGroupObjectNamesList inputObjectNames, IGeometry geometry);
        IGeometry CreateGeometryFromParentObject(IGeometry parentObjectGeometry, string parentGroupName);

        void FlashObject(IFOGObjectName name);
        /// <summary>
        /// Two disposal scopes: all objects at once, or a single object by its int OID.
        /// </summary>
        void DisposeAllFogObjects();
        void DisposeObject(int oid);
        void StoreObject(IFogObject objectToStore);
        void ResetObject(IFogObject objectToReset);
        void DeleteObject(IFogObject structureObject);
        IFogObject CreateNewDependentObject(IFogObject parentObject);
        void UpdateObjectsByFeatures(IEnumerable<string> ids);

        /// <summary>
        /// Gets object representing editing appearance for this group.
        /// </summary>
        IFogObjectGroupEditing GroupEditing { get; }
    }
}
