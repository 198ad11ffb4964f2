/*
 * Finds consumers in an edited group whose allocation method or snapping radius changed and whose
 * allocation method is not a user-selected node. It then resets their allocations through a
 * ConsumerAllocationResetter bound to the group element's structure. The work stops early when the
 * group or its object list is null, or when no consumer qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects;

namespace FOG.Project.FOG4Epanet.Catchment.Consumers
{
    internal class EpanetConsumerGroupReallocator
    {
        public void RemoveAllocationsForChangedAllocationTypes(
            IFogElementGroupEditing groupDescription)
        {
            if (groupDescription == null ||
                groupDescription.Objects == null)
            { return; }

            // The collected IDs are distinct, so a consumer edited in several rows is reset only
            // once.
            var consumeridsToReallocate = CollectConsumeridsWithModifiedAllocationType(groupDescription);

            if (!consumeridsToReallocate.Any())
            { return; }
            var resetter = new ConsumerAllocationResetter
            {
                Structure = groupDescription.Element.Structure,
            };
            resetter.ResetAllocatedConsumers(consumeridsToReallocate);
        }

        private static IEnumerable<string> CollectConsumeridsWithModifiedAllocationType(
            IFogElementGroupEditing groupDescription)
        {
            var element = groupDescription.Element;
            // Field positions are resolved once per call, because ChangedFields and Values are
            // both keyed by these indexes.
            var consumeridFieldIndex = element.Fields.IDField.ESRIIndex;
            var allocationMethodFieldIndex = element.Fields.FindESRIIndex(
                EpanetStructureConstants.Consumer.ALLOCATION_METHOD);
            var snappingRadiusFieldIndex = element.Fields.FindESRIIndex(
                EpanetStructureConstants.Consumer.SNAPPING_RADIUS);

            var consumeridsToReallocate =
                    new HashSet<string>();
            foreach (var objectDescription in groupDescription.Objects.Where(
                              od => od.Changed 
                              ))
            {
                // A change to either field qualifies the consumer, but only the allocation method
                // value decides below whether it is collected.
                if (objectDescription.ChangedFields.Contains(allocationMethodFieldIndex) ||
                    objectDescription.ChangedFields.Contains(snappingRadiusFieldIndex))
                {
                    object idObject, allocationTypeObject;
                    // Rows whose Values lack the ID or the allocation method are skipped, as are
                    // rows where either value is null.
                    if (objectDescription.Values.TryGetValue(consumeridFieldIndex, out idObject) &&
                        objectDescription.Values.TryGetValue(allocationMethodFieldIndex, out allocationTypeObject))
                    {
                        if (idObject != null && allocationTypeObject != null)
                        {
                            var consumerID = idObject.ToString();
                            // If the conversion gives null, the comparison below is true and the
                            // consumer is still collected.
                            var allocationType = FogValuesConverter.ToNullableEnum<DemandNodeAllocationMethod>(
                                allocationTypeObject);
                            // Consumers set to UserSelectedNode are left alone; every other
                            // method, for example a change to nearest-node allocation, sends the
                            // ID to the resetter.
                            if (allocationType != DemandNodeAllocationMethod.UserSelectedNode &&
                                !consumeridsToReallocate.Contains(consumerID))
                            { consumeridsToReallocate.Add(consumerID); }
                        }
                    }
                }
            }
            return consumeridsToReallocate;
        }
    }
}
