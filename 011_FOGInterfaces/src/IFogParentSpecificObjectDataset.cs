using System;

namespace FOG.Interfaces
{
    /// <summary>
    /// Dataset whose items other datasets depend on: it reports removed, renamed and copied items.
    /// </summary>
    public interface IFogParentSpecificObjectDataset<T> : IFogUniqueIdRowProviderDataset<T>, IItemsTrackingObjectDataset
        where T : IFogRowProvider
    {
        event EventHandler ItemCopied;
    }
}
