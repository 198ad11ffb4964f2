namespace FOG.Interfaces
{
    /// <summary>
    /// An axis of a graph area.
    /// </summary>
    public interface IAxisArea : IResizableArea, IVerticalArea
    {
    }
}
