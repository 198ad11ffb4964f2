/*
 * Maps a double to a value the implementer treats as valid.
 */
namespace FOG.Interfaces
{
    public interface IFogDoubleFormater
    {
        double ConvertToValidValue(double value);
    }
}
