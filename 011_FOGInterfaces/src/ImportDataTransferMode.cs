namespace FOG.Interfaces
{
    /// <summary>
    /// How imported data is merged with the data already there.
    /// </summary>
    public enum ImportDataTransferMode
    {
        All,
        AddNew,
        UpdateExisting,
        Replace
    }    
}
