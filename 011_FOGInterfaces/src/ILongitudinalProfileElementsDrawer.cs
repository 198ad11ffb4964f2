namespace FOG.Interfaces
{
    /// <summary>
    /// Draws the elements of a longitudinal profile.
    /// </summary>
    public interface ILongitudinalProfileElementsDrawer
    {
    }
}
