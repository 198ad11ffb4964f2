/*
 * Copy contract: Assign takes state from another object, and Clone returns a new one.
 */
namespace FOG.Interfaces
{
    public interface IFogClone
    {
        void Assign(IFogClone originalObject);
        IFogClone Clone();
    }
}
