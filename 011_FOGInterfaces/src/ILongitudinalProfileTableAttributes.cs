namespace FOG.Interfaces
{
    /// <summary>
    /// Row descriptions of the longitudinal profile table.
    /// </summary>
    public interface ILongitudinalProfileTableAttributes : System.Collections.Generic.IEnumerable<IProfileTableRowInfo>
    {
    }
}
