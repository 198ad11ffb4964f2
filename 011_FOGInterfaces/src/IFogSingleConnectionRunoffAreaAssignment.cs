/*
 * Runoff area assignment that holds one settable inlet ID.
 */
namespace FOG.Interfaces
{
    public interface IFogSingleConnectionRunoffAreaAssignment : IFogRunoffAreaAssignment
    {
        string InletId { get; set; }
    }
}
