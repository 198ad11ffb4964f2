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

        protected override FogAreaSplitTaskConstructor CreateSplitTaskConstructor()
        {
            return new DemandZoneSplitTaskConstructor
            {
                Structure = Structure,
                AreaDescriptionFactory = AreaDescriptionFactory
            };
        }

        /// <summary>
        /// A demand zone holds no connections to pass on to its parts: the parts take the nodes and
        /// pipes lying in them when they are created.
        /// </summary>
        private sealed class DemandZoneSplitTaskConstructor : FogAreaSplitTaskConstructor
        {
            protected override void ReadExistingConnectionsToArea(FOG.Interfaces.IFogElement areaElement,
                System.Collections.Generic.IEnumerable<string> splittedCatchmentIds, SplitCatchmentContext splitCatchmentContext)
            {
            }
        }
    }
}
