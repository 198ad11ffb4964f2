using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// The profile manager's side of the profile dockable window: told of each new window
    /// implementation, whose user data is the profile dialog.
    /// </summary>
    public interface IFogProfileManagerImpl
    {
        void OnNewProfileWindowImplementation(IFogDockableWindowImpl implementation);
    }
}
