/*
 * Row identity that is compared with another identity through IsEqual.
 */
namespace FOG.Interfaces
{
    public interface IFogUniqueRowId
    {
        bool IsEqual(IFogUniqueRowId other);
    }
}
