using FOG.Interfaces;
using FOG.Project.Network.Assign;

namespace FOG.Project.FOG4Epanet.Network
{
    /// <summary>
    /// Level assignments of an EPANET network: the shared workflows, run on the network whose bottom
    /// level is the node elevation (see <see cref="FOGEpanetNetwork"/>).
    /// </summary>
    internal sealed class EpanetLevelAssignerWithGui : FogLevelAssignerWithGui
    {
        public EpanetLevelAssignerWithGui(IFogExtension extension)
            : base(extension)
        {
        }
    }
}
