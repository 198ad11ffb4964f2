namespace FOG.Interfaces
{
    /// <summary>
    /// Sets some actions after saving description of changes for group editing.
    /// </summary>
    public delegate void GroupEditingGroupSaved(IFogElementGroupEditing groupDescription);
}
