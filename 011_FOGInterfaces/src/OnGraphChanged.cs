/*
 * Parameterless handler signature for graph change notifications.
 */
namespace FOG.Interfaces
{
    public delegate void OnGraphChanged();
}
