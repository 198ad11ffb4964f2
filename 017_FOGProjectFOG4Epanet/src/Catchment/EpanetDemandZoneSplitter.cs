using FOG.Project.Catchment.Split;

namespace FOG.Project.FOG4Epanet.Catchment
{
    /// <summary>
    /// Splitter descendant which creates demand zone descriptions.
    /// </summary>
    internal sealed class EpanetDemandZoneSplitter : FogCatchmentSplitter
    {
        #region Construction / Destruction
        public EpanetDemandZoneSplitter()
            : base()
        {
            // Makes the base splitter create demand zone descriptions for the parts it produces.
            this.AreaDescriptionFactory = new EpanetDemandZoneDescriptionFactory();
        }
        #endregion
    }
}
