/*
 * Gives access to the current help system instance.
 */
namespace FOG.Interfaces
{
    public interface IHelpFactory
    {
        IHelpSystem Current { get; }
    }
}
