using ESRI.ArcGIS.Carto;

namespace FOG.Common.ArcGisSystem.Events
{
    public sealed partial class FogContextActiveViewEvents
    {
        /// <summary>
        /// Follows the given view: its events go to the raising methods of the base class.
        /// </summary>
        private void AddEvents(IActiveView activeView)
        {
            m_activeView = activeView;
            if (m_activeView == null)
            {
                return;
            }

            var events = (IActiveViewEvents_Event)m_activeView;
            events.ViewRefreshed += OnViewRefreshed;
            events.AfterDraw += OnAfterDraw;
            events.FocusMapChanged += OnFocusMapChanged;
            events.SelectionChanged += OnActiveViewSelectionChanged;
        }

        /// <summary>
        /// Unhooks the followed view, if any, and forgets it.
        /// </summary>
        public void Release()
        {
            if (m_activeView == null)
            {
                return;
            }

            var events = (IActiveViewEvents_Event)m_activeView;
            events.ViewRefreshed -= OnViewRefreshed;
            events.AfterDraw -= OnAfterDraw;
            events.FocusMapChanged -= OnFocusMapChanged;
            events.SelectionChanged -= OnActiveViewSelectionChanged;
            m_activeView = null;
        }
    }
}
