/*
 * Declares a disposable row-provider dataset tied to parent items by string ID. Removal, renaming
 * and copying of parents arrive as calls. Editable items are reconciled, report changes through an
 * event, and can be initialized inside a scope returned as an IDisposable. The generic form
 * narrows Items and EditableItems to typed collections and loads the items of one parent,
 * optionally with an extra query.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogDependentSpecificObjectDataset : 
        IFogRowProviderDataset, IDisposable
    {
        IDisposable BeginEditableItemsInitialize();

        event EventHandler EditableItemsModified;

        string EditableParentId { get; }

        void ReconcileEditableItems();

        void OnAllParentItemsRemoved();
        void OnParentItemRemoved(string id);
        void OnParentItemRenamed(string oldId, string newId);

        /// <summary>
        /// Called when a parent item was copied under a new id.
        /// </summary>
        void OnParentItemCopied(string oldId, string newId);
    }

    public interface IFogDependentSpecificObjectDataset<T> : IFogDependentSpecificObjectDataset where T : IFogRowProvider
    {
        new IFogRowProviderCollection<T> EditableItems { get; }
        new IFogRowProviderCollection<T> Items { get; }

        void LoadForSingleParent(string parentId);

        void LoadForSingleParent(string parentId, string additionalQuery);
    }
}
