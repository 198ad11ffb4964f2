using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The user interface configuration of a HystemExtran 7 project.
    /// </summary>
    public sealed class He7ProjectGuiConfiguration : HystemExtranProjectGuiConfiguration
    {
        private readonly He7ProfileDrawerFactory m_drawerFactory = new He7ProfileDrawerFactory();
        private readonly He7LayoutProfileDrawerFactory m_layoutDrawerFactory = new He7LayoutProfileDrawerFactory();

        public He7ProjectGuiConfiguration(ICalveNia currentProject)
            : base(currentProject)
        {
            m_profileElementsUpdater = new He7LongitudinalProfileElementsUpdater();
            PostInitialize();
        }

        /// <summary>
        /// Each window of the time series viewer gets a viewer of its own.
        /// </summary>
        public override ITimeSerieViewerControl TimeSeriesViewerControl
        {
            get { return new He7TimeSeriesViewerControl(); }
        }

        public override IProfileDrawersFactory ProfileDrawersFactory
        {
            get { return m_drawerFactory; }
        }

        public override IProfileDrawersFactory LayoutProfileDrawersFactory
        {
            get { return m_layoutDrawerFactory; }
        }
    }

    /// <summary>
    /// The values a longitudinal profile of a HystemExtran 7 network shows.
    /// </summary>
    public sealed class He7LongitudinalProfileValuesProvider : HystemExtranLongitudinalProfileValuesProvider
    {
        public He7LongitudinalProfileValuesProvider(IFogStructure fogStructure)
            : base(fogStructure)
        {
        }
    }
}
