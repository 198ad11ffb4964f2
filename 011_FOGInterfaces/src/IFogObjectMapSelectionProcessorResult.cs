/*
 * Outcome of processing a map selection: a message and a flag saying whether to show it.
 */
namespace FOG.Interfaces
{
    public interface IFogObjectMapSelectionProcessorResult
    {
        string Message { get; }
        bool ShowMessage { get; } 
    }
}
