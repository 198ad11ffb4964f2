/*
 * Keeps the table datasets of a special workspace, reachable both by type code and in insertion
 * order. Initialize stores the structure and then calls the derived AddDatasets, which registers
 * each dataset through AddDataset. The indexer and Datasets read back what was registered, and
 * derived code can read CurrentStructure while adding.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.SpecificObjects
{
    /// <summary>
    /// Абстрактный специальный объект, основанный на табличной (матричной)
    /// структуре данных.
    /// </summary>
    public abstract partial class FogTableBasedSpecialWorkspace<TTypeCode, TDatasetType> : IFogTableBasedSpecialWorkspace
            where TDatasetType : IFogUniqueIdRowProviderDataset
    {
        private readonly Dictionary<TTypeCode, TDatasetType> m_datasetByCode = new Dictionary<TTypeCode, TDatasetType>();
        private readonly List<TDatasetType> m_datasets = new List<TDatasetType>();

        protected abstract void AddDatasets();
        protected abstract TTypeCode GetDatasetTypeCode(TDatasetType dataset);

        protected IFogStructure CurrentStructure { get; private set; }

        public void Initialize(ICalveNia project)
        {
            // A null project passes a null structure on rather than failing here.
            Initialize(project == null ? null : project.Structure);
        }

        public void Initialize(IFogStructure structure)
        {
            CurrentStructure = structure;
            AddDatasets();
        }

        public void SaveAndReloadData()
        {
            // Saves before loading, so pending edits are written out before the data is read back.
            SaveData();
            LoadData();
        }

        protected void AddDataset(TDatasetType dataset)
        {
            // Dictionary.Add throws ArgumentException on a repeated type code, so each dataset
            // needs a distinct code. The list is updated only after the dictionary accepts the
            // entry.
            m_datasetByCode.Add(GetDatasetTypeCode(dataset), dataset);
            m_datasets.Add(dataset);
        }
        
        public TDatasetType this[TTypeCode typeCode]
        {
            // A code that was never registered throws KeyNotFoundException.
            get { return m_datasetByCode[typeCode]; }
        }

        /// <summary>
        /// Набор объектов-таблиц.
        /// </summary>
        public IList<TDatasetType> Datasets
        {
            get
            {
                // Returns the internal list itself, so callers see later additions.
                return m_datasets;
            }
        }
    }
}
