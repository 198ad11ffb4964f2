namespace FOG.Interfaces
{
    /// <summary>
    /// Sets some actions before saving description of changes for group editing.
    /// </summary>
    public delegate void GroupEditingGroupSaving(IFogElementGroupEditing groupDescription);
}
