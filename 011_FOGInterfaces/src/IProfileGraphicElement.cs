namespace FOG.Interfaces
{
    /// <summary>
    /// A longitudinal profile shown as a graphic element of the layout.
    /// </summary>
    public interface IProfileGraphicElement
    {
    }
}
