namespace FOG.Interfaces
{
    /// <summary>
    /// Contains a method to insert a default data.
    /// </summary>
    public interface IDefaultDataCreator : IPluginMethodProvider
    {
        /// <summary>
        /// Inserts a default data for the current project.
        /// </summary>
        void InsertDefaultData();
    }
}
