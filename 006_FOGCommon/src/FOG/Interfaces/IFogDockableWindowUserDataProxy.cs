namespace FOG.Interfaces
{
    /// <summary>
    /// Stands in IDockableWindow.UserData for a window whose user data changes with its
    /// implementation; UserData is the data of the current one.
    /// </summary>
    public interface IFogDockableWindowUserDataProxy
    {
        object UserData { get; }
    }
}
