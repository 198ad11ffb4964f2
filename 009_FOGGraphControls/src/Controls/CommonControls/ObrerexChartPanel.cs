/*
 * A double-buffered panel that holds an off-screen bitmap for the chart and paints that bitmap
 * onto itself. DrawIntoControl recreates the bitmap at the current client size and runs a drawing
 * callback on it. DrawBitmap() then only invalidates, so OnPaint copies the bitmap to the screen.
 * DrawBitmap(x, y) instead paints at once, shifting the bitmap by an offset over a white
 * background. Every drawing pass goes through DrawWithinContainer, which turns on anti-aliasing
 * and pixel units inside a saved graphics container.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.GraphControls.Controls.CommonControls
{
    public class ObrerexChartPanel : Panel
    {
        /// <summary>
        /// Starts as a 1x1 bitmap, so a paint that comes before the first DrawIntoControl still has
        /// a bitmap to draw.
        /// </summary>
        private readonly FogBitmap m_bitmap = new FogBitmap(new Bitmap(1, 1));

        public ObrerexChartPanel()
        {
            DoubleBuffered = true;
        }

        public Rectangle GetWorkArea()
        {
            return SubAreaUtils.CloneRectangle(ClientRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);
                // Skipped in the designer, so only running instances paint the buffered bitmap.
                if (!DesignMode)
                    DrawBitmap(e.Graphics);
            }
            catch (Exception ex)
            {
                // Exceptions during painting are shown as an error message instead of leaving the
                // paint handler.
                CommonUtils.ShowErrorMessage(this, ex.ToString());
            }
        }

        internal void DrawBitmap()
        {
            Invalidate();
        }

        public void DrawIntoControl(Action<Graphics> drawAction)
        {
            m_bitmap.CreateTransparentBitmap(GetWorkArea().Size);
            using (var bitmapGraphics = m_bitmap.MakeGraphics())
                DrawWithinContainer(bitmapGraphics, drawAction);
        }

        /// <summary>
        /// Resets the buffer to a transparent bitmap of the work-area size without drawing anything
        /// into it.
        /// </summary>
        public void DrawEmpty(Action<Graphics> drawAction)
        {
            m_bitmap.CreateTransparentBitmap(GetWorkArea().Size);
        }

        private void DrawBitmap(Graphics graphics)
        {
            try
            {
                DrawWithinContainer(graphics, g => DrawGp.Bitmaps.DrawBitmap(g, GetWorkArea(), m_bitmap.Bitmap));
            }
            catch (Exception ex)
            {
                CommonUtils.ShowInfoMessage(this, ex.ToString());
            }
        }

        private static void DrawWithinContainer(Graphics graphics, Action<Graphics> drawingAction)
        {
            // The container isolates the quality and unit settings below, and EndContainer in
            // finally restores the caller's graphics state even if the callback throws.
            var container = graphics.BeginContainer();
            try
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.CompositingQuality = CompositingQuality.GammaCorrected;
                graphics.PageUnit = GraphicsUnit.Pixel;
                drawingAction(graphics);
            }
            finally
            {
                graphics.EndContainer(container);
            }
        }

        public void DrawBitmap(int x, int y)
        {
            using (var graphics = CreateGraphics())
                DrawWithinContainer(graphics, g =>
                {
                    var workArea = GetWorkArea();
                    var resultBitmap = new Bitmap(workArea.Width, workArea.Height);
                    using (var bitmapGraphics = Graphics.FromImage(resultBitmap))
                    {
                        bitmapGraphics.Clear(Color.White);
                        // Offsetting the target rectangle by (x, y) shifts the buffered image. For
                        // example, x = 10 moves it 10 pixels right and leaves a white strip on the
                        // left.
                        var boundRect = new Rectangle(x, y, workArea.Width, workArea.Height);
                        DrawGp.Bitmaps.DrawBitmap(bitmapGraphics, boundRect, m_bitmap.Bitmap);
                    }
                    DrawGp.Bitmaps.DrawBitmap(g, workArea, resultBitmap);
                    resultBitmap.Dispose();
                });
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            m_bitmap.Dispose();
        }
    }
}
