/*
 * Direction queries keyed by pipe ID string. The orientation comes back as a short database value.
 */
namespace FOG.Interfaces
{
    public interface IFogPipeDirections
    {
        bool HasPipeDirection(string id);
        bool IsOrientedAlongGeometry(string id);
        short GetOrientationAsDatabaseValue(string id);
    }
}
