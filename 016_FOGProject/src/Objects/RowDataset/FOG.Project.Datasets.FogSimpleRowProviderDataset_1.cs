using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Objects.RowDataset
{
    /// <summary>
    /// Dataset of row providers without unique ids: the rows of the whole table, or of one
    /// subtype, kept by OID.
    /// </summary>
    public abstract class FogSimpleRowProviderDataset<T> : FogRowProviderCollectionBasedDataset<T>, IFogSimpleRowProviderDataset<T>
        where T : IFogRowProvider
    {
        protected FogSimpleRowProviderDataset(IFogStructure structure) : base(structure)
        {
        }

        public IFogRowProviderCollection<T> Items
        {
            get { return AbstractItems; }
            protected set { AbstractItems = value; }
        }

        /// <summary>
        /// The loaded items without those removed and waiting to be deleted on save.
        /// </summary>
        public IEnumerable<T> ActualItems
        {
            get { return Items.Where(item => item.Row.RowStatus != FogRowStatuses.Deleted); }
        }

        protected override void InitializeItemsForWholeClass()
        {
            Items = new SimpleRowProviderCollection<T>(Element);
            DatasetFilter = new WholeDatasetFilter { Element = Element };
        }

        protected override void InitializeItemsForSubtype(string fieldName, object value)
        {
            // The subtype collection and its filter are set together so that loading and saving
            // work on the same subtype.
            var items = new SimpleSubtypeRowProviderCollection<T>(Element);
            items.BindToSubtype(fieldName, value);
            Items = items;
            DatasetFilter = new SimpleSubtypeDatasetFilter { Element = Element, SubtypeFieldName = fieldName, SubtypeValue = value };
        }
    }
}
