using System.Collections.Generic;
using System;

namespace FOG.Interfaces
{
    public interface IFogRowUniqueIdProviderCollection<T> : IFogRowProviderCollection<T> where T: IFogRowProvider
    {
        /// <summary>
        /// Looks an item up by its readable id rather than its OID.
        /// </summary>
        T GetById(string id);
        bool ContainsId(string id);
        /// <summary>
        /// Method to rename the distinguishable items
        /// </summary>
        void Rename(string oldName, string newName);
        /// <summary>
        /// Method to return the items of the collection as distinguishables
        /// </summary>
        IEnumerable<IDistinguishable> AsDistinguishable();
        /// <summary>
        /// Event fired when an item has been renamed
        /// </summary>
        event EventHandler ItemRenamed;
    }
}
