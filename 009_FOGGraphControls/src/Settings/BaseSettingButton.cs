/*
 * A WinForms button that paints its own face: a swatch filled with Color, a two-tone separator and
 * a small drop-down arrow. Subclasses can then draw a sample inside m_rectSample, which is inset
 * by m_padSample. A click opens a modal settings dialog that the subclass builds in
 * InstantiateSettingDialog. The button passes HelpFactory to that dialog and makes the parent form
 * its owner. Mouse down and up toggle a pushed flag, and painting uses it to draw a sunken face.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
    internal class BaseSettingButton : Button
    {
        /// <summary>
        /// Set on mouse down and cleared on mouse up; DrawSurface shows the sunken face only while
        /// this is set.
        /// </summary>
        bool m_buttonPushed = false;
        /// <summary>
        /// Inset in pixels from the swatch to the sample area, set by subclasses; at 0 the sample
        /// area equals the swatch.
        /// </summary>
        protected int m_padSample;
        /// <summary>
        /// Recomputed on every paint by DrawSurface before DrawSample runs, so subclasses read the
        /// current geometry.
        /// </summary>
        protected Rectangle m_rectSample;

        public BaseSettingButton()
        {
            SampleBackColor = Color.White;
            Color = Color.Transparent;
            InitializeComponent();
        }

        public Color Color { get; set; }

        public IHelpFactory HelpFactory
        {
            get;
            set;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_buttonPushed = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_buttonPushed = false;
            base.OnMouseUp(e);
        }

        public event EventHandler Changed;

        protected virtual void OnChanged(EventArgs e)
        {
            if (Changed != null)
                Changed(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            Refresh();
            try
            {
                // Any exception from building or showing the dialog is swallowed here, and the
                // button is repainted either way.
                RunEditForm();
            }
            catch (Exception) { }
            Refresh();
        }

        protected virtual BaseSettingForm InstantiateSettingDialog()
        {
            return null;
        }

        protected void RunEditForm()
        {
            // The using block disposes the dialog after the modal ShowDialog returns.
            using (BaseSettingForm frm = InstantiateSettingDialog())
            {
                frm.SetHelpFactory(HelpFactory);
                frm.ShowDialog(FindForm());
                Refresh();
            }
        }

        public Color SampleBackColor { get; set; }

        protected virtual void DrawSurface(PaintEventArgs e)
        {
            try
            {
                int adjust = 0;
                // The cursor test uses screen coordinates, so dragging off the button while held
                // redraws it raised.
                if ((m_buttonPushed) && (RectangleToScreen(ClientRectangle).Contains(Cursor.Position)))
                {
                    ControlPaint.DrawButton(e.Graphics, ClientRectangle, ButtonState.Pushed);
                    adjust = 1;
                }
                // For a 100x30 client area, not pushed, the swatch is at (5,5) and 76x19, so its
                // right edge is 81. The 24 pixels taken off the width leave room for the separator
                // at Right+4 and Right+5 and the arrow up to Right+13. A push shifts everything by
                // 1.
                Rectangle rectBase = new Rectangle(ClientRectangle.Left + 5 + adjust, ClientRectangle.Top + 5 + adjust, ClientRectangle.Width - 24,
                    ClientRectangle.Height - 11);
                // With m_padSample = 2 the 76x19 swatch above gives a sample area at (7,7) of
                // 72x15.
                m_rectSample = new Rectangle(rectBase.Left + m_padSample, rectBase.Top + m_padSample, rectBase.Width - 2 * m_padSample,
                    rectBase.Height - 2 * m_padSample);
                using (Pen p = new Pen(SystemColors.ControlDark))
                {
                    if (Enabled)
                    {
                        using (Brush br = new SolidBrush(Color))
                        {
                            e.Graphics.FillRectangle(br, rectBase);
                        }
                        e.Graphics.DrawRectangle(p, rectBase);
                    }
                    // The separator is drawn even when disabled; only the filled swatch and its
                    // border depend on Enabled.
                    e.Graphics.DrawLine(p, rectBase.Right + 4, rectBase.Top, rectBase.Right + 4, rectBase.Bottom);
                }
                using (Pen p = new Pen(SystemColors.ControlLightLight))
                {
                    e.Graphics.DrawLine(p, rectBase.Right + 5, rectBase.Top, rectBase.Right + 5, rectBase.Bottom);
                }
                using (Pen p = new Pen(Enabled ? SystemColors.ControlText : SystemColors.GrayText))
                {
                    // The arrow is drawn as rows 5, 3 and 1 pixels wide, centred on x = Right+11.
                    Point pt = new Point(rectBase.Right, (ClientRectangle.Height + adjust) / 2);
                    e.Graphics.DrawLine(p, pt.X + 9, pt.Y - 1, pt.X + 13, pt.Y - 1);
                    e.Graphics.DrawLine(p, pt.X + 10, pt.Y, pt.X + 12, pt.Y);
                    e.Graphics.DrawLine(p, pt.X + 11, pt.Y, pt.X + 11, pt.Y + 1);
                }
            }
            catch (Exception) { }
        }

        protected virtual void DrawSample(PaintEventArgs e)
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Base paint runs first, then the surface, then the sample, so the sample draws on top
            // of the swatch.
            base.OnPaint(e);
            DrawSurface(e);
            DrawSample(e);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseSettingButton
            // 
            this.ResumeLayout(false);

        }
    }
}
