namespace FOG.Interfaces
{
    /// <summary>
    /// Background area carrying the mark lines of the profile.
    /// </summary>
    public interface IProfileBackgroundMarkLinesArea : IResizableArea
    {
    }
}
