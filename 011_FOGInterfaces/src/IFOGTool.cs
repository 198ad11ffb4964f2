namespace FOG.Interfaces
{
    /// <summary>
    /// A command that becomes the current tool.
    /// </summary>
    public interface IFOGTool : IFogCommand
    {
    }
}
