namespace FOG.Interfaces
{
    /// <summary>
    /// A stored result record kept as a row provider.
    /// </summary>
    public interface IFogResultName : IFogResultNameLight, IFogParameterBuffer
    {
    }
}
