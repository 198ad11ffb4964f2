/*
 * Converts between time strings and seconds, and can render only the date part or only the time
 * part of a seconds value.
 */
namespace FOG.Interfaces
{
    public interface IFogTimeInfoConverter
    {
        double GetTimeInSecodsFromString(string timeAsString);
        string GetTimeAsStringFromSeconds(double timeInSeconds);
        string GetDatePartAsStringFromSeconds(double timeInSeconds);
        string GetTimePartAsStringFromSeconds(double timeInSeconds);
    }
}
