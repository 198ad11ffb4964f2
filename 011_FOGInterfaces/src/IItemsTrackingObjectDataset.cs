/*
 * Raises events when one item is removed, when all items are removed, or when an item is renamed.
 */
using System;

namespace FOG.Interfaces
{
	public interface IItemsTrackingObjectDataset
	{
			event EventHandler AllItemsRemoved;
			event EventHandler ItemRemoved;
			event EventHandler ItemRenamed;
	}
}
