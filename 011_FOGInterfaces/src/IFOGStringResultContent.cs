/*
 * Declares a value result content that carries a settable string.
 */
namespace FOG.Interfaces
{
    public interface IFOGStringResultContent : IFOGValueResultContent
    {
        string Value { get; set; }
    }
}
