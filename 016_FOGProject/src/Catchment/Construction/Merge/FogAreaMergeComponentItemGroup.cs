/*
 * Holds the merge components of one area type, keyed by OID. Add rejects null, items of another
 * area type and a second item with an OID already present. GetByOid returns null for an OID that
 * is not present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction.Merge
{
    public class FogAreaMergeComponentItemGroup : IEnumerable<FogAreaMergeComponentItem>
    {
        public FogAreaMergeComponentItemGroup(IFogRunoffSourceAreaType areaType)
        {
            AreaType = areaType;
            ComponentsByOid = new Dictionary<int, FogAreaMergeComponentItem>();
        }

        public IFogRunoffSourceAreaType AreaType { get; private set; }
        private IDictionary<int, FogAreaMergeComponentItem> ComponentsByOid { get; set; }

        public void Add(FogAreaMergeComponentItem component)
        {
            if (component == null) throw new ArgumentNullException("component");
            // The comparison is by reference, because == on interface types does not call Equals.
            if (component.AreaType != AreaType)
                throw new ArgumentOutOfRangeException("component", Resources.AREA_MERGE_ITEM_IS_INCOMPATIBLE_WITH_COLLECTION);
            // A null Name throws NullReferenceException here, and a repeated OID throws
            // ArgumentException from Dictionary.Add.
            ComponentsByOid.Add(component.Name.OID, component);
        }

        public FogAreaMergeComponentItem GetByOid(int oid)
        {
            FogAreaMergeComponentItem component;
            ComponentsByOid.TryGetValue(oid, out component);
            return component;
        }

        #region Implementation of IEnumerable

        public IEnumerator<FogAreaMergeComponentItem> GetEnumerator()
        {
            return ComponentsByOid.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
