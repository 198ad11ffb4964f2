namespace FOG.Interfaces
{
    /// <summary>
    /// Table body area of the longitudinal profile.
    /// </summary>
    public interface IProfileTableBodyArea : IProfileTableArea
    {
    }
}
