namespace FOG.Interfaces
{
    /// <summary>
    /// Marker of the content held by a result value.
    /// </summary>
    public interface IFOGBaseResultContent
    {
    }
}
