using ESRI.ArcGIS.Carto;

namespace Fog.LegacySupport.Events
{
    internal sealed partial class FogContextActiveViewEventsEmitter
    {
        /// <summary>
        /// Follows the given view: its events go to the forwarding methods of the base class.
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
        private void Release()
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
