/*
 * Concrete buffer collection that adds nothing to its base for element type T.
 */
using FOG.Interfaces;

namespace FOG.Project.Objects.PocoParameters
{
    public class FogSimplePocoBufferCollection<T> : FogPocoParameterBufferCollectionBase<T>
        where T : ITracksStatus, IPocoParameterBuffer
    { }
}
