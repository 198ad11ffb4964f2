/*
 * Event argument types that carry the provider and the ids involved when a row provider collection
 * deletes, renames, copies or changes an item; each holds only settable properties and has no
 * behaviour.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project.Objects.Row
{
    public class RowProviderItemDeleteEventArgs<T> : EventArgs
        where T : IFogRowProvider
    {
        public T Item { get; set; }
    }

    public class RowProviderItemRenameEventArgs<T> : EventArgs
        where T : IFogRowProvider
    {
        public T Item { get; set; }

        public string OldId { get; set; }
    }


    /// <summary>
    /// Holds only the two ids and no provider.
    /// </summary>
    public class RowProviderItemCopiedEventArgs<T> : EventArgs
        where T : IFogRowProvider
    {
        public string OldId { get; set; }
        public string NewId { get; set; }
    }

    public class RowProviderItemChangedEventArgs<T> : EventArgs
        where T : IFogRowProvider
    {
        public T Item { get; set; }
    }

    /// <summary>
    /// Rename variant whose old id is a typed row id instead of text.
    /// </summary>
    public class RowProviderItemRenameEventArgs<TRowId, TRow> : EventArgs
        where TRowId : IFogUniqueRowId
        where TRow : IFogRowProvider
    {
        public TRow Item { get; set; }

        public TRowId OldId { get; set; }
    }
}
