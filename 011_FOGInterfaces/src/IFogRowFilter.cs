namespace FOG.Interfaces
{
    /// <summary>
    /// Filter of rows.
    /// </summary>
    public interface IFogRowFilter
    {
    }
}
