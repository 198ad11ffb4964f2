/*
 * Adds inner diameter and catchment id to the parameters for a new manhole.
 */
namespace FOG.Project.FOG4Epanet 
{
    public interface INewEpanetManholeParameters : INewManholeParameters
    {
        double InnerDiameter { get; set; }

        string CatchmentId { get; set; }
    }
}
