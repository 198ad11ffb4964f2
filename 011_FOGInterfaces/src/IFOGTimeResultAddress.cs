/*
 * Extends a base result address with an integer time and a string form.
 */
namespace FOG.Interfaces
{
    public interface IFOGTimeResultAddress : IFOGBaseResultAddress
    {
        int Time { get; set; }

        string ToDataFormat();
    }
}
