namespace FOG.Interfaces
{
    /// <summary>
    /// Where a project lies in the workspace: its city and model catalogues and its model name.
    /// </summary>
    public interface ICalveNiaWorkspaceLocation
    {
        string CityCatalogue { get; }
        string ModelCatalogue { get; }
        string ModelName { get; }
    }
}
