/*
 * Only a Clear method, which IFogResultLayerCollection itself lacks.
 */
namespace FOG.Interfaces
{
    public interface IFogResetableResultLayerCollection
    {
        void Clear();
    }
}
