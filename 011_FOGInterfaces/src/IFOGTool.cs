namespace FOG.Interfaces
{
    /// <summary>
    /// A command that becomes the current tool and receives map selection events.
    /// </summary>
    public interface IFOGTool : IFogCommand, IFOGMapSelectionTool
    {
    }
}
