/*
 * Declares how warnings are added, cleared and how their display control is reset.
 */
namespace FOG.Project.Catchment.Assignment.Manual
{
    public interface IWarningReportingStrategy
    {
        void ResetWarningControlIfEmpty();
        void ResetWarningControl();
        void AddWarning( string warning );
        void ClearWarnings();
    }
}
