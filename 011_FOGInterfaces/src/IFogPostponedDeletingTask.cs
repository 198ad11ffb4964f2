/*
 * Collects element and ID pairs. DeleteAll receives the structure only when the deletion runs.
 */
namespace FOG.Interfaces
{
    public interface IFogPostponedDeletingTask
    {
        void RegisterForDelete(string element, string id);

        void DeleteAll(IFogStructure structure);
    }
}
