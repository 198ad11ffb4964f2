/*
 * A user control that hosts the chart's draw surface panel and draws a GraphArea through it. A
 * redraw takes two steps. First, ResizeContent lets the work area lay itself out for the current
 * client size, using the surface's graphics. Then DrawContent clears the panel's buffer to white,
 * has the work area draw into it, and invalidates the panel so the buffer reaches the screen.
 * Resizing the control triggers both steps; derived charts set WorkArea and supply DrawAreaBound.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using FOG.Common;
using FOG.GraphControls.Controls.CommonControls;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// Контейнер для контрола графа
    /// </summary>
    public class FogChart : UserControl
    {
        public FogChart()
        {
            // Sets the current thread's UI culture before InitializeComponent, so that the
            // resources it applies are looked up for that culture.
            Thread.CurrentThread.CurrentUICulture = FogCultureProvider.GetUiCulture();
            InitializeComponent();

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Forwards leave and hover from the surface as this control's own events, because the
            // surface receives the mouse input.
            DrawSurface.MouseLeave += DrawSurface_MouseLeave;
            DrawSurface.MouseHover += DrawSurface_MouseHover;
        }

        public ObrerexChartPanel DrawSurface { get; set; }

        protected Rectangle GetWorkArea()
        {
            return DrawSurface.GetWorkArea();
        }

        private void InitBufferBitmap()
        {
            DrawSurface.DrawIntoControl(DrawWorkAreaWithDrawer);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal GraphArea WorkArea { get; set; }

        private void DrawWorkAreaWithDrawer(Graphics graphics)
        {
            ISimpleDrawer drawer = new SimpleGraphicsDrawer(graphics);
            // Clearing to white first covers the transparent bitmap that DrawIntoControl has just
            // created.
            graphics.Clear(Color.White);
            WorkArea.Draw(drawer);
        }

        internal void DrawBitmap()
        {
            DrawSurface.DrawBitmap();
        }

        public void DrawBitmap(int x, int y)
        {
            DrawSurface.DrawBitmap(x, y);
        }

        internal void DrawContent()
        {
            // Nothing is drawn until a derived chart assigns WorkArea, and nothing is drawn once
            // the surface is disposed.
            if (WorkArea == null || DrawSurface.IsDisposed)
                return;
            InitBufferBitmap();
            DrawBitmap();
        }

        public void ResizeAndRedrawContent()
        {
            // Any exception from layout or drawing is swallowed here, so callers such as the zoom
            // and pan handlers never see it.
            try
            {
                ResizeContent();
                DrawContent();
            }
            catch
            { }
        }

		private void ResizeContent()
		{
			if (WorkArea == null || DrawSurface.IsDisposed)
				return;
			using (Graphics graphics = DrawSurface.CreateGraphics())
			{
				ISimpleDrawer drawer = new SimpleGraphicsDrawer(graphics);
				// The work area gets the surface's client rectangle and a drawer on real screen
				// graphics, so it can lay itself out before anything is drawn into the buffer.
				WorkArea.Resize(GetWorkArea(), drawer);
			}
		}

        protected override void OnResize(EventArgs e)
        {
            try
            {
                base.OnResize(e);
                ResizeAndRedrawContent();
            }
            catch (Exception ex)
            {
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        protected virtual Rectangle DrawAreaBound
        {
            // Default 1x1 bound used when a derived chart does not override this.
            get { return new Rectangle(0, 0, 1, 1); }
        }

        public Rectangle ScreenDrawAreaBound
        {
            // The same bound converted from surface client coordinates to screen coordinates.
            get { return DrawSurface.RectangleToScreen(DrawAreaBound); }
        }

        internal Rectangle ScreenToLocalRect(Rectangle rect)
        {
            return DrawSurface.RectangleToClient(rect);
        }

        private void DrawSurface_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void DrawSurface_MouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FogChart));
            DrawSurface = new ObrerexChartPanel();
            SuspendLayout();
            resources.ApplyResources(DrawSurface, "DrawSurface");
            DrawSurface.BackColor = Color.Transparent;
            DrawSurface.Name = "DrawSurface";
            BackColor = Color.White;
            Controls.Add(DrawSurface);
            Name = "FogChart";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
