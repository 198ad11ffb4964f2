namespace FOG.Interfaces
{
    /// <summary>
    /// A target component of a manual assignment: the assignment linking it to its source.
    /// </summary>
    public interface IManualAssignmentTarget : IManualAssignmentComponent
    {
        IManualAssignmentComponent AssignmentSource { get; set; }

        IFogRunoffSourceAssignment Assignment { get; }
    }
}
