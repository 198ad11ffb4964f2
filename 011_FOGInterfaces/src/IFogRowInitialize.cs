/*
 * Lets an object hand out a new IFogRowInitializer, which is IDisposable.
 */
namespace FOG.Interfaces
{
    public interface IFogRowInitialize
    {
        IFogRowInitializer CreateInitializer();
    }
}
