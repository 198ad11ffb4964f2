/*
 * Keeps a list of dependent datasets in step with a parent dataset. Once initialized, it
 * subscribes to the main dataset's remove, remove-all, rename and copy events. It forwards each
 * event to every registered dependent, passing the affected row IDs. Load and Abort run the base
 * step first and then reload every dependent. Save persists the base data first and then saves
 * each dependent. Dependents are notified, reloaded and saved in the order they were added.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Project.Objects.Row;

namespace FOG.Project.SpecificObjects.Parameters
{
    public abstract class FogParentDatasetParameterSet<T> : FogSingleDatasetParameterSet<T>
        where T : IFogRowProvider, IRenamable
    {
        /// <summary>
        /// Registered dependents. The list does not check for duplicates, so a dataset added twice
        /// is notified, reloaded and saved twice.
        /// </summary>
        readonly List<IFogDependentSpecificObjectDataset> m_dependentDatasets = new List<IFogDependentSpecificObjectDataset>();

        public IFogParentSpecificObjectDataset<T> MainDataset
        {
            // Yields null when Dataset does not implement the parent interface. OnInitialized
            // dereferences it without a check, so Dataset must be of this type before
            // initialization.
            get { return Dataset as IFogParentSpecificObjectDataset<T>; }
            protected set { Dataset = value; }
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            MainDataset.AllItemsRemoved += OnMainDatasetAllItemsRemoved;
            MainDataset.ItemRemoved += OnMainDatasetItemRemoved;
            MainDataset.ItemRenamed += OnMainDatasetItemRenamed;
            MainDataset.ItemCopied += OnMainDatasetItemCopied;
        }

        void OnMainDatasetItemRemoved(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the dataset raises this event with any other
            // argument type; the rename and copy handlers have the same requirement.
            var arg = (RowProviderItemDeleteEventArgs<T>)e;
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                d.OnParentItemRemoved(arg.Item.ID);
            }
        }

        void OnMainDatasetAllItemsRemoved(object sender, EventArgs e)
        {
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                d.OnAllParentItemsRemoved();
            }
        }

        void OnMainDatasetItemRenamed(object sender, EventArgs e)
        {
            var arg = (RowProviderItemRenameEventArgs<T>)e;
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                // Each dependent receives both the old and the new ID of the renamed row.
                d.OnParentItemRenamed(arg.OldId, arg.Item.ID);
            }
        }

        void OnMainDatasetItemCopied(object sender, EventArgs e)
        {
            var arg = (RowProviderItemCopiedEventArgs<T>)e;
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                d.OnParentItemCopied(arg.OldId, arg.NewId);
            }
        }

        public void AddDependentDataset<TDependent>(IFogDependentSpecificObjectDataset<TDependent> dependentDataset)
            where TDependent : IFogRowProvider
        {
            // Stored through its non-generic interface, so dependents of different row types share
            // one list.
            m_dependentDatasets.Add(dependentDataset);
        }

        public override void Load()
        {
            base.Load();
            ReloadDependentDatasets();
        }

        public override void Abort()
        {
            base.Abort();
            ReloadDependentDatasets();
        }

        void ReloadDependentDatasets()
        {
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                d.LoadData();
            }
        }

        public override void Save()
        {
            base.Save();
            foreach (IFogDependentSpecificObjectDataset d in m_dependentDatasets)
            {
                d.SaveData();
            }
        }
    }
}
