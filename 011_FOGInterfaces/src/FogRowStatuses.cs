/*
 * Row edit states, with Unknown at 0 and Created, Deleted, Modified and Unchanged following as 1
 * to 4 by declaration order; the remaining members are aliases of these five.
 */
namespace FOG.Interfaces
{
    public enum FogRowStatuses : int
    {
        Unknown = 0,
        Created,
        Deleted,
        Modified,
        Unchanged,
        // other spellings the callers use
        New = Created,
        /// <summary>
        /// Aliases are duplicate constants, so a switch may list only one name per value, and
        /// ToString may return any alias.
        /// </summary>
        ToInsert = Created,
        rsNew = Created,
        StatusNew = Created,
        FogDetached = Created,
        Removed = Deleted,
        ToDelete = Deleted,
        rsDeleted = Deleted,
        FogDeleted = Deleted,
        Stale = Deleted,
        Changed = Modified,
        ToUpdate = Modified,
        rsModified = Modified,
        StatusChanged = Modified,
        FogModified = Modified,
        Venged = Modified,
        Persisted = Unchanged,
        Valid = Unchanged,
        rsNonEdited = Unchanged,
        FogPersistent = Unchanged,
        Stored = Unchanged,
        StatusNone = Unchanged,
        /// <summary>
        /// NotCalculated maps to Unknown (0), but Calculated maps to Unchanged (4), so these two
        /// names are not a simple pair.
        /// </summary>
        NotCalculated = Unknown,
        CreatedByUser = Created,
        ChangedByUser = Modified,
        Calculated = Unchanged,
    }
}
