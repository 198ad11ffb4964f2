/*
 * Keeps a consumer's DEMAND field in step with its inputs while a row is edited. When the group is
 * saved, it clears the allocations of consumers whose allocation type changed.
 */
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet.Catchment.Consumers
{
	internal sealed class EpanetConsumerGroupEditing : FogObjectGroupEditing
	{
		public override void PerformCalculation(string fieldName,
												IDictionary<int, object> rowValues,
												IList<int> changedFieldIndices)
		{
			if (string.IsNullOrEmpty(fieldName) ||
				rowValues == null ||
				rowValues.Count <= 0 ||
				changedFieldIndices == null)
				return;

			var elementCategory = ObjectGroupFactory.Project.Structure[GroupName];
			// Only edits to AMOUNT, FACTOR, COEFFICIENT or LOCK_DEMAND trigger a recalculation;
			// other field names return without changes.
			if (fieldName == EpanetStructureConstants.Consumer.AMOUNT ||
				fieldName == EpanetStructureConstants.Consumer.FACTOR ||
				fieldName == EpanetStructureConstants.Consumer.COEFFICIENT ||
				fieldName == EpanetStructureConstants.Consumer.LOCK_DEMAND)
			{
				var amountIndex = elementCategory.Fields.FindESRIIndex(EpanetStructureConstants.Consumer.AMOUNT);
				var populationIndex = elementCategory.Fields.FindESRIIndex(EpanetStructureConstants.Consumer.FACTOR);
				var coefficientIndex = elementCategory.Fields.FindESRIIndex(EpanetStructureConstants.Consumer.COEFFICIENT);

				var lockSizingIndex = elementCategory.Fields.FindESRIIndex(EpanetStructureConstants.Consumer.LOCK_DEMAND);
				var demandIndex = elementCategory.Fields.FindESRIIndex(EpanetStructureConstants.Consumer.DEMAND);

				// A row without a lock value, or with the lock set, keeps its current DEMAND.
				if (!rowValues.ContainsKey(lockSizingIndex))
					return;

				var shouldLockSizing = System.Convert.ToBoolean(rowValues[lockSizingIndex]);
				if (shouldLockSizing)
					return;

				object amnt, factor, coefficient;
				// If any of the three inputs is absent from rowValues, DEMAND is left as it is.
				if (!rowValues.TryGetValue(amountIndex, out amnt) ||
					!rowValues.TryGetValue(populationIndex, out factor) ||
					!rowValues.TryGetValue(coefficientIndex, out coefficient))
					return;

				// DEMAND is the product of the three inputs, e.g. 10 × 2 × 0.5 = 10; if any input
				// is null, DEMAND is cleared to null.
				if (amnt != null &&
					factor != null &&
					coefficient != null)
					rowValues[demandIndex] = System.Convert.ToDouble(amnt) * System.Convert.ToDouble(factor) *
											 System.Convert.ToDouble(coefficient);
				else
					rowValues[demandIndex] = null;
				// The DEMAND index is reported in both branches so the caller knows that field
				// changed.
				changedFieldIndices.Add(demandIndex);
			}
		}

		public override void OnSaving(IFogElementGroupEditing groupDescription)
		{
			// Removal of allocations for changed allocation types is delegated to the reallocator
			// with the whole group description.
			var eaCnsmReAllocator = new EpanetConsumerGroupReallocator();

			eaCnsmReAllocator.RemoveAllocationsForChangedAllocationTypes(groupDescription);
		}

	}
}
