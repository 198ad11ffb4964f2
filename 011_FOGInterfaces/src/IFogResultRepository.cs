/*
 * Ties a project to a result root directory, with flags for an unspecified or an invalid
 * computation folder.
 */
namespace FOG.Interfaces
{
    public interface IFogResultRepository
    {
        ICalveNia Project { get; set;}
        string RootDirectory { get; }
        bool ComputationFolderUnspecified { get; }
        bool ComputationFolderInvalid { get; }
        void UpdateComputationRootLocation();
    }
}
