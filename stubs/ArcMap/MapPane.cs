// Plain stand-in for the ArcMap host: the blank map pane. It draws nothing but a white page; its size sets the
// display transformation, its painting raises the map's AfterDraw, and its mouse and key events go to the
// current tool (ITool).
using System;
using System.Drawing;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>The map view's window.</summary>
    public class MapPane : Panel
    {
        private readonly MxApplication m_application;

        public MapPane(MxApplication application)
        {
            m_application = application;
            BackColor = Color.White;
            BorderStyle = BorderStyle.FixedSingle;
            SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TabStop = true;
        }

        /// <summary>Raised with the map point under the mouse.</summary>
        public event Action<double, double> MapPointMoved;

        private ITool Tool => m_application.CurrentTool?.Command as ITool;

        private ScreenDisplay Display => m_application.MxDocument.ScreenDisplay;

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Display.Transformation.SetDeviceSize(ClientSize.Width, ClientSize.Height);
        }

        /// <summary>Paints the blank page, then raises AfterDraw for the phases the refresh asked for.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            esriViewDrawPhase phases = Display.PendingPhases == esriViewDrawPhase.esriViewNone ? esriViewDrawPhase.esriViewAll : Display.PendingPhases;
            Display.PendingPhases = esriViewDrawPhase.esriViewNone;
            Guard(() => m_application.MxDocument.Map.RaiseAfterDraw(phases));
            Guard(() => Tool?.Refresh(0));
        }

        private static int Button(MouseButtons button)
        {
            return button == MouseButtons.Left ? 1 : button == MouseButtons.Right ? 2 : button == MouseButtons.Middle ? 4 : 0;
        }

        private static int Shift()
        {
            Keys keys = ModifierKeys;
            return ((keys & Keys.Shift) != 0 ? 1 : 0) | ((keys & Keys.Control) != 0 ? 2 : 0) | ((keys & Keys.Alt) != 0 ? 4 : 0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Guard(() => Tool?.OnMouseDown(Button(e.Button), Shift(), e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var point = Display.Transformation.ToMapPoint(e.X, e.Y);
            MapPointMoved?.Invoke(point.X, point.Y);
            Guard(() => Tool?.OnMouseMove(Button(e.Button), Shift(), e.X, e.Y));
        }

        /// <summary>Passes the release on; a right-button release then asks the tool for its context menu.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Guard(() => Tool?.OnMouseUp(Button(e.Button), Shift(), e.X, e.Y));
            if (e.Button == MouseButtons.Right)
            {
                Point screen = PointToScreen(e.Location);
                Guard(() => Tool?.OnContextMenu(screen.X, screen.Y));
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Guard(() => Tool?.OnDblClick());
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Guard(() => Tool?.OnKeyDown((int)e.KeyCode, Shift()));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            Guard(() => Tool?.OnKeyUp((int)e.KeyCode, Shift()));
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Registrar.Log("map pane: " + e);
            }
        }
    }
}
