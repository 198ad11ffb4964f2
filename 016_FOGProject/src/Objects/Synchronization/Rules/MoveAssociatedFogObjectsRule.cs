/*
 * When a feature of a group with transient associations changes, rebuilds the geometry of the
 * associated child objects from the parent's shape and gives it to the child rows and to child
 * objects already requested. The single-row Apply wraps one parent in an array; the batch applier
 * collects parents, drops repeats and applies them grouped by element. Both paths read parents
 * with ReadParentObject and end in the private array-based Apply.
 */
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;

namespace FOG.Project.Objects.Synchronization.Rules
{
    internal class MoveAssociatedFogObjectsRule : FogDatasetRowUpdateRule
    {
        public override bool IsApplicableTo(IRowBuffer row, IFogElement element)
        {
            if (!(row is IFeature))
                return false;

            if (element.FogObjectGroup == null || ((IFogDataLayerSet)element).ESRIFeatureClass == null)
                return false;

            if (element.FogObjectGroup.AssociatedGroupDescriptions.Count == 0)
                return false;

            // At least one association must be TransientAssociated; the other kinds are skipped
            // later in Apply.
            if (element.FogObjectGroup.AssociatedGroupDescriptions.Values.All(d => d.AssociatedType != fogGroupAssociationType.TransientAssociated))
                return false;

            // Rows with no face id value are not treated as parents, since that id names the
            // parent when looking up its children.
            string parentId = ((IFogDataLayerSet)element).GetRowValue<string>(row, element.Fields.FaceIDFieldName);
            return !string.IsNullOrEmpty(parentId);
        }

        public override void Apply(IRowBuffer row, IFogElement element)
        {
            var parentObject = ReadParentObject((IFeature)row, element);
            if (parentObject == null)
                return;

            Apply(element, new[] { parentObject });
        }

        private ParentObject ReadParentObject(IFeature feature, IFogElement element)
        {
            // Features with a null or empty shape yield null, which both Apply and the batch
            // applier treat as nothing to do.
            if (GeometryUtils.IsNullOrEmpty(feature.Shape))
                return null;

            return new ParentObject
            {
                Oid = feature.OID,
                Id = ((IFogDataLayerSet)element).GetRowValue<string>(feature, element.Fields.FaceIDFieldName),
                Shape = feature.ShapeCopy,
                Element = element
            };
        }

        private void Apply(IFogElement element, params ParentObject[] parentObjects)
        {
            IFOGGroupObjectNamesList parentIds = new FogGroupObjectNamesList();
            foreach (var parentObject in parentObjects)
                parentIds.Add(new FOGObjectName(parentObject.Id, parentObject.Oid, element.FogObjectGroup));

            // Keyed by OID, so two parents with the same OID in one call would make ToDictionary
            // throw; the batch applier removes such repeats per element beforehand.
            var parentOidToParentObject = parentObjects.ToDictionary(o => o.Oid);

            foreach (IAssociatedGroupDescription description in element.FogObjectGroup.AssociatedGroupDescriptions.Values)
            {
                if (description.AssociatedType != fogGroupAssociationType.TransientAssociated)
                    continue;

                IFogObjectGroup group = element.Structure.ObjectGroupFactory.GetGroup(description.GroupName);

                IFOGGroupObjectNamesList childrenIds;
                // Gives, per parent name, its child names in the described group, and through
                // childrenIds all of them together; groups with no children are skipped.
                IDictionary<IFOGObjectName, IFOGGroupObjectNamesList> childrenByParents =
                    element.FogObjectGroup.GetAssociatedNamesByInput(parentIds, description.GroupName, out childrenIds);
                if (childrenIds.Count == 0)
                    continue;

                foreach (KeyValuePair<IFOGObjectName, IFOGGroupObjectNamesList> kvp in childrenByParents)
                {
                    IFOGObjectName parentName = kvp.Key;
                    IFOGGroupObjectNamesList children = kvp.Value;

                    // The returned name's OID must match one of the parentObjects, or this lookup
                    // throws.
                    ParentObject parent = parentOidToParentObject[parentName.OID];

                    // One geometry is built per parent and assigned to all its children; a null
                    // result leaves those children unchanged.
                    IGeometry newGeometry = group.CreateGeometryFromParentObject(parent.Shape, element.FogObjectGroup.GroupName);
                    if (newGeometry != null)
                    {
                        group.AssignGeometryTo(children, newGeometry);
                        foreach (var child in children)
                        {
                            // Besides AssignGeometryTo, child objects already requested from the
                            // group get the new geometry set directly.
                            var fogObject = group.FindObjectAmongAlreadyRequested(child.OID);
                            if (fogObject != null)
                                fogObject.Geometry = newGeometry;
                        }
                    }
                }
            }
        }


        public override FogDatasetRowUpdateRuleBatchApplier CreateBatchApplier()
        {
            return new BatchApplier(this);
        }

        class ParentObject
        {
            public int Oid { get; set; }
            public string Id { get; set; }
            public IGeometry Shape { get; set; }
            public IFogElement Element { get; set; }
        }

        private class BatchApplier : FogDatasetRowUpdateRuleBatchApplier
        {
            public BatchApplier(MoveAssociatedFogObjectsRule parentRule)
                : base(parentRule)
            {
                m_parentRule = parentRule;
            }

            public override void AddToProcessingList(IRowBuffer row, IFogElement element)
            {
                ParentObject parentObject = m_parentRule.ReadParentObject((IFeature)row, element);
                if (parentObject == null)
                    return;

                // A parent already queued with the same OID and element is replaced, so the latest
                // shape wins and Apply never sees repeated OIDs within an element.
                m_parentObjects.RemoveAll(o => o.Oid == parentObject.Oid && Equals(o.Element, parentObject.Element));
                m_parentObjects.Add(parentObject);

                // The list is flushed early once it exceeds 1000 entries, that is, on the 1001st
                // distinct parent.
                if (m_parentObjects.Count > MAX_ITEMS_TO_STORE)
                    Apply();
            }

            public override void Apply()
            {
                // Parents are grouped by element because the private Apply works on one element's
                // group and associations at a time.
                var parentObjectsByElement = m_parentObjects.ToLookup(o => o.Element);
                foreach (var grouping in parentObjectsByElement)
                {
                    var element = grouping.Key;
                    m_parentRule.Apply(element, grouping.ToArray());
                }

                // Clearing lets the applier be reused; a later Apply with nothing queued does
                // nothing.
                m_parentObjects.Clear();
            }

            private const int MAX_ITEMS_TO_STORE = 1000;
            private MoveAssociatedFogObjectsRule m_parentRule;
            private List<ParentObject> m_parentObjects = new List<ParentObject>();
        }
    }
}
