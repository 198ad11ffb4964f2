namespace FOG.Interfaces
{
    /// <summary>
    /// Pipes crossing a longitudinal profile.
    /// </summary>
    public interface ICrossingPipeArray : IConstructPrimitiveArray<ICrossingPipeObject>
    {
    }
}
