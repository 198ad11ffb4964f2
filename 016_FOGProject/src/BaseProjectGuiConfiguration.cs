/*
 * Holds the project a GUI configuration belongs to and exposes the time-series viewer control kept
 * in a protected field. The profile drawer factories and the profile elements updater property
 * return null here unless a derived class overrides them. A derived class that creates an updater
 * should call PostInitialize afterwards so the updater receives the project.
 */
using FOG.Interfaces;

namespace FOG.Project
{
    public class BaseProjectGuiConfiguration : ICalveNiaGuiConfiguration
    {
        protected readonly ICalveNia m_currentProject;
        protected ITimeSerieViewerControl m_tsViewerControl;
        protected ILongitudinalProfileElementsUpdater m_profileElementsUpdater;

        public BaseProjectGuiConfiguration(ICalveNia currentProject)
        {
            m_currentProject = currentProject;
        }

        /// <summary>
        /// Derived classes must call this after assigning m_profileElementsUpdater; if it is called
        /// before, or not at all, the updater never has its CurrentProject set.
        /// </summary>
        protected void PostInitialize()
        {
            // pass the current project to the profile elements updater
            if (m_profileElementsUpdater != null)
                m_profileElementsUpdater.CurrentProject = m_currentProject;
        }

        #region ICalveNiaGuiConfiguration Members

        public virtual ITimeSerieViewerControl TimeSeriesViewerControl => m_tsViewerControl;

        public virtual IProfileDrawersFactory ProfileDrawersFactory => null;

        public virtual IProfileDrawersFactory LayoutProfileDrawersFactory => null;

        public virtual ILongitudinalProfileElementsUpdater ProfileElementsUpdater => null;

        #endregion
    }
}
