namespace FOG.Interfaces
{
    /// <summary>
    /// Time series whose times are absolute points in time.
    /// </summary>
    public interface IFOGAbsoluteTimeSeries : IFOGTimeSeries
    {
    }
}
