namespace FOG.Project.SpecificObjects
{
    /// <summary>
    /// Loading and saving of the workspace: every dataset in the order it was added.
    /// </summary>
    public abstract partial class FogTableBasedSpecialWorkspace<TTypeCode, TDatasetType>
    {
        public void LoadData()
        {
            foreach (TDatasetType dataset in m_datasets)
            {
                dataset.LoadData();
            }
        }

        public void SaveData()
        {
            foreach (TDatasetType dataset in m_datasets)
            {
                dataset.SaveData();
            }
        }
    }
}
