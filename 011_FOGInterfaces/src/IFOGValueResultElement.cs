/*
 * A base result element that additionally holds one settable content object.
 */
namespace FOG.Interfaces
{
    public interface IFOGValueResultElement : IFOGBaseResultElement
    {
        IFOGBaseResultContent Content { get; set; }
    }
}
