namespace FOG.Interfaces
{
    /// <summary>
    /// Editing side of a runoff source assignment: its row status may be set.
    /// </summary>
    public interface IFogRunoffSourceAssignmentImplEditing
    {
        FogRowStatuses Status { get; set; }
    }
}
