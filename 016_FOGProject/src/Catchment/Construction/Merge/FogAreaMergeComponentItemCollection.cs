/*
 * Groups merge components by area type. Each area type key owns a FogAreaMergeComponentItemGroup,
 * which is created on the first Add for that type. Lookups by area type and OID pass through that
 * group. Enumerating the whole collection flattens all groups in the dictionary's value order.
 * That order is not guaranteed to follow insertion, so callers should not rely on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogAreaMergeComponentItemCollection : IEnumerable<FogAreaMergeComponentItem>
    {
        public FogAreaMergeComponentItemCollection()
        {
            ComponentsByAreaType = new Dictionary<IFogRunoffSourceAreaType, FogAreaMergeComponentItemGroup>();
        }

        private IDictionary<IFogRunoffSourceAreaType, FogAreaMergeComponentItemGroup> ComponentsByAreaType { get; set; }

        public void Add(FogAreaMergeComponentItem component)
        {
            if (component == null) throw new ArgumentNullException("component");
            FogAreaMergeComponentItemGroup componentsByAreaTypeGroup;
            // A null AreaType makes TryGetValue throw ArgumentNullException.
            if (!ComponentsByAreaType.TryGetValue(component.AreaType, out componentsByAreaTypeGroup))
            {
                componentsByAreaTypeGroup = new FogAreaMergeComponentItemGroup(component.AreaType);
                ComponentsByAreaType.Add(component.AreaType, componentsByAreaTypeGroup);
            }
            // The group's Add throws for an item with the same OID as an earlier one of the same
            // area type.
            componentsByAreaTypeGroup.Add(component);
        }

        public FogAreaMergeComponentItem GetItemByOid(IFogRunoffSourceAreaType areaType, int oid)
        {
            var componentGroup = GetComponentGroupForAreaType(areaType);
            // Returns null both for an unknown area type and for an unknown OID.
            return componentGroup != null ? componentGroup.GetByOid(oid) : null;
        }

        public IEnumerable<FogAreaMergeComponentItem> GetEnumeratorForAreaType(IFogRunoffSourceAreaType areaType)
        {
            // An unknown area type yields an empty sequence instead of null, so callers can
            // iterate without checking.
            return (IEnumerable<FogAreaMergeComponentItem>)GetComponentGroupForAreaType(areaType)
                   ?? Enumerable.Empty<FogAreaMergeComponentItem>();
        }

        private FogAreaMergeComponentItemGroup GetComponentGroupForAreaType(IFogRunoffSourceAreaType areaType)
        {
            FogAreaMergeComponentItemGroup componentGroup;
            ComponentsByAreaType.TryGetValue(areaType, out componentGroup);
            return componentGroup;
        }

        #region Implementation of IEnumerable

        public IEnumerator<FogAreaMergeComponentItem> GetEnumerator()
        {
            // Example: groups {1, 2} for one type and {5} for another give three items, each
            // group's items together.
            return ComponentsByAreaType.Values.
                SelectMany(componentGroup => (IEnumerable<FogAreaMergeComponentItem>)componentGroup).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public IEnumerable<IFogRunoffSourceAreaType> AreaTypes
        {
            // Exposes the live key set, which holds each area type that Add was called with.
            get { return ComponentsByAreaType.Keys; }
        }
    }
}
