namespace FOG.Interfaces
{
    /// <summary>
    /// Events of a project object.
    /// </summary>
    public interface IFogObjectEvents
    {
    }
}
