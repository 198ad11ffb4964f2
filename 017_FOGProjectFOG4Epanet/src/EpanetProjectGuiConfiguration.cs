/*
 * Builds the project's GUI configuration. It keeps one profile drawer factory and one layout
 * drawer factory for its whole lifetime. The constructor sets the profile element updater to an
 * EpanetLongitudinalProfileElementUpdater. The time-series viewer property returns a new control
 * on every read.
 */
using FOG.GraphControls;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.SpecificObjects.Profile;

namespace FOG.Project.FOG4Epanet
{
    /// <summary>
    /// Contains control specific when you're designing.
    /// </summary>
    internal sealed class EpanetProjectGuiConfiguration : BaseProjectGuiConfiguration
    {
        private readonly ProfileDrawerFactory m_drawerFactory = new ProfileDrawerFactory();
        private readonly LayoutProfileDrawerFactory m_layoutDrawerFactory = new LayoutProfileDrawerFactory();

        public EpanetProjectGuiConfiguration(ICalveNia currentProject)
            : base(currentProject)
        {
            // The updater is assigned before PostInitialize is called, so anything PostInitialize
            // reads through ProfileElementsUpdater already finds it set.
            m_profileElementsUpdater = new EpanetLongitudinalProfileElementUpdater();
            PostInitialize();
        }

        public override ITimeSerieViewerControl TimeSeriesViewerControl
        {
            get 
            {
                // A fresh viewer is created on each get and is not cached, so every caller owns
                // the control it receives.
                FOGEpanetTSViewerControl epTSVC = new FOGEpanetTSViewerControl();
                epTSVC.SetHelpFactory(DefaultHelpFactory.Instance);
                return epTSVC;
            }
        }

        public override IProfileDrawersFactory ProfileDrawersFactory
        {
            get { return m_drawerFactory; }
        }

        public override IProfileDrawersFactory LayoutProfileDrawersFactory
        {
            get { return m_layoutDrawerFactory; }
        }

        public override ILongitudinalProfileElementsUpdater ProfileElementsUpdater
        {
            get { return m_profileElementsUpdater; }
        }
    }
}
