/*
 * Plugin method provider that returns a group object control for a given group name.
 */
namespace FOG.Interfaces
{
    public interface IGroupObjectControlProvider : IPluginMethodProvider
    {
        IFogGroupObjectControl GetObjectControl(string groupName);
    }
}
