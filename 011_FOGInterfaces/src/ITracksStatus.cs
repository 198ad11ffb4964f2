namespace FOG.Interfaces
{
    /// <summary>
    /// An editable record that carries its own row status (new, changed, deleted, unchanged).
    /// </summary>
    public interface ITracksStatus
    {
        FogRowStatuses Status { get; set; }
    }
}
