/*
 * Locates a result value and renders that location as a formatted string.
 */
namespace FOG.Interfaces
{
    public interface IFOGBaseResultAddress
    {
        string ToFormatString();
    }
}
