namespace FOG.Interfaces
{
    /// <summary>
    /// Set-up side of a dataset rows updater, used by the object group factory that owns it.
    /// </summary>
    public interface IFogDatasetRowsUpdaterImpl
    {
        void Initialize(ICalveNia project);

        IFogDatasetRowUpdateSession CreateRowUpdateSession();
    }
}
