/*
 * Answers a yes-or-no IsAddingUniqueId question for an ID within an element.
 */
namespace FOG.Interfaces
{
    public interface IFogUniqueIdCollector
    {
        bool IsAddingUniqueId(IFogElement element, string id);
    }
}
