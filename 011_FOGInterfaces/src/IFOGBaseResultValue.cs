/*
 * Pairs a result address with its content; both properties are settable.
 */
namespace FOG.Interfaces
{
    public interface IFOGBaseResultValue
    {
        IFOGBaseResultAddress Address { set; get; }
        IFOGBaseResultContent Content { set; get; }
    }
}
