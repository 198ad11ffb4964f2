/*
 * Collects string messages through Add and exposes them as Messages.
 */
namespace FOG.Interfaces
{
    public interface ISimpleMessageLogger
    {
        IFogSimpleMessages Messages { get; }
        void Add(string message);
    }
}
