/*
 * Abstract base class that exposes four map-view events to subscribers: drawing finished, view
 * refreshed, focus map changed and selection changed. Subclasses raise these events through the
 * protected On… methods. Each raiser checks for subscribers and invokes the whole delegate. Any
 * exception thrown by a handler is caught and written to Trace, so it never reaches the code that
 * raised the event.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Common.ArcGisSystem.Events
{
    public abstract class FogActiveViewEvents
    {
        public event IFOGActiveViewEvents_AfterDrawEventHandler AfterDraw;
        public event IFOGActiveViewEvents_ViewRefreshedEventHandler ViewRefreshed;
        public event IFOGActiveViewEvents_FocusMapChangedEventHandler FocusMapChanged;
        public event IFOGActiveViewEvents_SelectionChangedEventHandler SelectionChanged;

        protected virtual void OnViewRefreshed(IActiveView view, esriViewDrawPhase phase, object data, IEnvelope envelope)
        {
            try
            {
                // A handler that throws stops any handlers after it in the invocation list from
                // running, because the multicast delegate aborts at the first exception.
                if (ViewRefreshed != null)
                {
                    ViewRefreshed(view, phase, data, envelope);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller cannot tell that a handler failed.
                Trace.WriteLine(ex.ToString());
            }
        }

        protected virtual void OnAfterDraw(IDisplay display, esriViewDrawPhase phase)
        {
            try
            {
                if (AfterDraw != null)
                {
                    AfterDraw(display, phase);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Takes no arguments, so subscribers must query the application themselves to find the new
        /// focus map.
        /// </summary>
        protected virtual void OnFocusMapChanged()
        {
            try
            {
                if (FocusMapChanged != null)
                {
                    FocusMapChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        protected virtual void OnActiveViewSelectionChanged()
        {
            try
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
