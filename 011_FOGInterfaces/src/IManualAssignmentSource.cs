namespace FOG.Interfaces
{
    /// <summary>
    /// The source component of a manual assignment, holding its targets.
    /// </summary>
    public interface IManualAssignmentSource : IManualAssignmentComponent
    {
        IManualAssignmentTargetComponentCollection AssignmentTargets { get; }
    }
}
