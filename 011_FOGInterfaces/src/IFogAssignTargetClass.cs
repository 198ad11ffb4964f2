namespace FOG.Interfaces
{
    /// <summary>
    /// A manual assignment class that can be the target of an assignment.
    /// </summary>
    public interface IFogAssignTargetClass : IFogManualAssignmentClass
    {
    }
}
