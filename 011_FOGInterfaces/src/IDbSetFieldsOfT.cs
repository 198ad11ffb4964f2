/*
 * Typed view of IDbSetFields whose `new` indexers and id fields return the covariant T.
 */
using ESRI.ArcGIS.Geodatabase;

namespace FOG.Interfaces
{
    public interface IDbSetFields<out T> : IDbSetFields where T : IDbSetField 
    {
        new T this[string fogName] { get; }
        new T this[int esriIndex] { get; }

        T IDField { get; }
        T FaceIDField { get; }
    }
}
