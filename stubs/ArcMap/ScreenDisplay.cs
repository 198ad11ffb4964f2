// Plain stand-in for the ArcMap host: the screen display of the map pane (IScreenDisplay2, IDisplay, IAppDisplay).
// It accepts the drawing calls and draws nothing; its display transformation does the real pixel/map conversion.
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;

namespace ArcMap
{
    /// <summary>The map pane's display: drawing is accepted and not done.</summary>
    public class ScreenDisplay : IScreenDisplay2, IScreenDisplay, IDisplay, IAppDisplay
    {
        private Control m_pane;

        public ScreenDisplay()
        {
            Transformation = new DisplayTransformation();
        }

        /// <summary>The host's display transformation.</summary>
        public DisplayTransformation Transformation { get; }

        /// <summary>The blank map pane the display shows in; null while no window exists.</summary>
        public Control Pane
        {
            get { return m_pane; }
            set
            {
                m_pane = value;
                if (m_pane != null)
                {
                    Transformation.SetDeviceSize(m_pane.ClientSize.Width, m_pane.ClientSize.Height);
                }
            }
        }

        /// <summary>The phases a refresh asked for that the pane has not painted yet.</summary>
        internal esriViewDrawPhase PendingPhases { get; set; }

        /// <summary>True when refreshes go through the pane's painting.</summary>
        internal bool Painting => m_pane != null && m_pane.IsHandleCreated && m_pane.Visible;

        public IDisplayTransformation DisplayTransformation
        {
            get { return Transformation; }
            set { }
        }

        public int hWnd => m_pane != null && m_pane.IsHandleCreated ? m_pane.Handle.ToInt32() : 0;

        public int hDC { get; private set; }

        public int WindowDC => 0;

        public short ActiveCache { get; set; }

        public IScreenDisplay FocusScreen => this;

        public void StartDrawing(int hDC, short cacheID)
        {
            this.hDC = hDC;
        }

        public void FinishDrawing()
        {
            hDC = 0;
        }

        public void SetSymbol(ISymbol sym)
        {
        }

        public void DrawPoint(IGeometry Point)
        {
        }

        public void DrawMultipoint(IGeometry Multipoint)
        {
        }

        public void DrawPolyline(IGeometry polyline)
        {
        }

        public void DrawPolygon(IGeometry polygon)
        {
        }

        public void DrawRectangle(IEnvelope rectangle)
        {
        }

        public void DrawText(IGeometry shape, string text)
        {
        }

        /// <summary>Repaints the pane (the stand-in keeps no drawing caches).</summary>
        public void Invalidate(IEnvelope rect, bool erase, short cacheID)
        {
            m_pane?.Invalidate();
        }

        public void Validate(IEnvelope rect, bool erase, short cacheID)
        {
        }

        public void UpdateWindow()
        {
            m_pane?.Update();
        }

        public void Validate(short cacheID)
        {
        }
    }
}
