namespace FOG.Interfaces
{
    /// <summary>
    /// Result content holding value(s).
    /// </summary>
    public interface IFOGValueResultContent : IFOGBaseResultContent
    {
    }
}
