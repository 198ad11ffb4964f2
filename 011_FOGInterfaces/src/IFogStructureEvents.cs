/*
 * Callbacks for structure objects being created or deleted, one method per event.
 */
namespace FOG.Interfaces
{
    public interface IFogStructureEvents
    {
        void OnStructureObjectCreate(IFogObject structureObject);
        void OnStructureObjectDelete(IFogObject structureObject);
    }
}
