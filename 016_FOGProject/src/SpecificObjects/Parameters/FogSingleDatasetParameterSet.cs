using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects.Parameters
{
    /// <summary>
    /// Parameter set kept in exactly one dataset of items identified by unique ID. Subclasses name
    /// the element, category and display name, create the dataset in CreateEssentialComponents and
    /// supply the editor control.
    /// </summary>
    public abstract class FogSingleDatasetParameterSet<T> : IFogIndependentParameterSet<T>
        where T : IFogRowProvider
    {
        public string ElementName { get; protected set; }

        public string Category { get; protected set; }

        public string DisplayName { get; protected set; }

        public IFogParameterSets Parent { get; set; }

        protected IFogStructure Structure { get; private set; }

        public IFogUniqueIdRowProviderDataset<T> Dataset { get; protected set; }

        /// <summary>
        /// Components are created first, then OnInitialized runs with the dataset in place.
        /// </summary>
        public void Initialize(IFogStructure structure)
        {
            Structure = structure;
            CreateEssentialComponents();
            OnInitialized();
        }

        /// <summary>
        /// Subclasses call the base first and then create their dataset.
        /// </summary>
        protected virtual void CreateEssentialComponents()
        {
        }

        protected virtual void OnInitialized()
        {
        }

        public virtual void Load()
        {
            Dataset.LoadData();
        }

        public virtual void Save()
        {
            Dataset.SaveData();
        }

        /// <summary>
        /// Dropping the changes means reading the stored items again.
        /// </summary>
        public virtual void Abort()
        {
            Dataset.LoadData();
        }

        public abstract IFogParameterControl CreateControl();

        public IEnumerable<string> Ids
        {
            get { return Dataset.Items.AsDistinguishable().Select(item => item.ID).ToList(); }
        }

        /// <summary>
        /// The length of the ID field of the element.
        /// </summary>
        public int MaxIdLength
        {
            get { return Structure[ElementName].Fields.IDField.ESRIField.Length; }
        }
    }
}
