namespace FOG.Project
{
    /// <summary>
    /// UID subtypes of host command items that stand on the host's menus and toolbars: the file
    /// menu's document commands are one class told apart by subtype, Save being the third.
    /// </summary>
    public enum FogApplicationCommandPlacement
    {
        MenuOrToolbar = 3
    }
}
