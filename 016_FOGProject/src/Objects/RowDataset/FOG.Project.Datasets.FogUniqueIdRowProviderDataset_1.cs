/*
 * Specializes the id dataset for renamable items whose ids must be unique. The constructor
 * installs a unique-id collection and a whole-table filter; InitializeItemsForSubtype replaces
 * both with subtype-bound versions so loads and Items stay consistent. New items get an id
 * generated against the ids currently in memory, and copies take a caller-supplied id that must
 * not already exist.
 */
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    public abstract class FogUniqueIdRowProviderDataset<T> : FogIdBasedRowProviderDataset<T>, IFogUniqueIdRowProviderDataset<T>
        where T : IFogRowProvider, IRenamable
    {
        protected FogUniqueIdRowProviderDataset(IFogStructure structure) : base(structure)
        {
            // This is a virtual call from a constructor, so an override runs before the deriving
            // class's constructor body.
            InitializeItemsForWholeClass();
        }

        public IFogRowUniqueIdProviderCollection<T> Items
        {
            // The as cast yields null when AbstractItems is not a unique-id collection.
            get { return AbstractItems as IFogRowUniqueIdProviderCollection<T>; }
            protected set { AbstractItems = value; }
        }

        public bool Exists(string id)
        {
            // Missing ids are detected by comparing with default(T), which is null when T is a
            // reference type.
            return !Equals(Items.GetById(id), default(T));
        }

        protected string GetUniqueItemName()
        {
            // The repository is refreshed with the current items on every call, so the generated
            // id avoids ids already in memory but cannot see stored rows that are not loaded.
            UniqueIdRepository.Items = Items.AsDistinguishable();
            return UniqueIdRepository.GenerateNewUniqueId();
        }

        protected override void InitializeItemsForWholeClass()
        {
            Items = new FogUniqueIdRowProviderCollection<T>(Element);
            DatasetFilter = new WholeDatasetWithIdFieldFilter { Element = Element };
        }

        protected override void InitializeItemsForSubtype(string fieldName, object value)
        {
            Items = new FogUniqueSubtypeIdRowProviderCollection<T>(Element);
            ((FogUniqueSubtypeIdRowProviderCollection<T>)Items).BindToSubtype(fieldName, value);
            DatasetFilter = new IdSubtypeBasedDatasetFilter { Element = Element, SubtypeFieldName = fieldName, SubtypeValue = value };
        }

        public override T CreateNewItem()
        {
            var newItem = base.CreateNewItem();
            newItem.AssignId(GetUniqueItemName());
            return newItem;
        }

        public virtual T CopyAndInsertItem(T item, string newId)
        {
            // Cloning without the OID makes the copy a new row when it is saved. The id check
            // comes after creation, so on a duplicate the built copy is discarded and never added.
            IFogRow newRow = item.Row.CloneWithoutOid();
            var copyItem = CreateNewItem(newRow);

            if (Exists(newId))
                throw new FogValidationException(Resources.ITEM_EXISTS);

            copyItem.AssignId(newId);
            // The copy is only added to the collection; it reaches the table on the next SaveData.
            Items.Add(copyItem);
            return copyItem;
        }

        IFogRowUniqueIdProviderCollection<T> IFogUniqueIdRowProviderDataset<T>.Items => Items;
    }
}
