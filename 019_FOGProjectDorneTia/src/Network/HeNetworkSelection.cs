/*
 * Abstract network selection whose only change is to supply HeAboveBelowSelector as its
 * above-below selector.
 */
using FOG.Interfaces;
using FOG.Project.Network.Selection;

namespace FOG.Project.DorneTia.Network
{
    public abstract class HeNetworkSelection : FogNetworkSelection
    {
        protected HeNetworkSelection(IFogExtension extension) : base(extension)
        {
        }

        public override FogAboveBelowSelector CreateAboveBelowSelector()
        {
            return new HeAboveBelowSelector();
        }
    }
}
