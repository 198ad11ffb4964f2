using System.Drawing;
using System.Windows.Forms;

namespace FOG.Common
{
    /// <summary>
    /// Combo box whose drop-down shows a control of the caller's choice (a tree view, for example)
    /// instead of the item list. The items stay in the combo box, so the selected item is shown as
    /// usual.
    /// </summary>
    public class CustomComboBox : FOGBaseCombobox
    {
        /// <summary>
        /// How the size of the drop-down is found.
        /// </summary>
        public enum SizeMode
        {
            /// <summary>
            /// The drop-down takes <see cref="DropSize"/>, widened to the combo box if narrower.
            /// </summary>
            SizeToFit
        }

        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        private readonly ToolStripDropDown m_dropDown;
        private Control m_dropDownControl;
        private ToolStripControlHost m_host;

        public CustomComboBox()
        {
            m_dropDown = new ToolStripDropDown();
            m_dropDown.AutoSize = false;
            m_dropDown.Padding = Padding.Empty;
            DropSize = new Size(121, 106);
            ControlSize = new Size(1, 1);
            DropDownSizeMode = SizeMode.SizeToFit;
        }

        /// <summary>
        /// The control shown in the drop-down; null shows an empty drop-down.
        /// </summary>
        public Control DropDownControl
        {
            get { return m_dropDownControl; }
            set
            {
                if (m_dropDownControl == value)
                    return;

                m_dropDown.Items.Clear();
                m_host = null;
                m_dropDownControl = value;
                if (value != null)
                {
                    m_host = new ToolStripControlHost(value) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
                    m_dropDown.Items.Add(m_host);
                }
            }
        }

        /// <summary>
        /// True lets the user's sizing of the drop-down stand; false keeps it at the computed size.
        /// </summary>
        public bool AllowResizeDropDown { get; set; }

        /// <summary>
        /// The smallest size the drop-down control is given.
        /// </summary>
        public Size ControlSize { get; set; }

        public SizeMode DropDownSizeMode { get; set; }

        /// <summary>
        /// The size of the drop-down.
        /// </summary>
        public Size DropSize { get; set; }

        public bool IsDroppedDown
        {
            get { return m_dropDown.Visible; }
        }

        public void ShowDropDown()
        {
            if (m_dropDownControl == null || !Enabled)
                return;

            Size size = DropSize;
            if (DropDownSizeMode == SizeMode.SizeToFit && size.Width < Width)
            {
                size.Width = Width;
            }
            size = new Size(System.Math.Max(size.Width, ControlSize.Width), System.Math.Max(size.Height, ControlSize.Height));

            m_host.Size = size;
            m_dropDown.Size = size;
            m_dropDown.MinimumSize = size;
            m_dropDown.MaximumSize = AllowResizeDropDown ? Size.Empty : size;
            m_dropDown.Show(this, new Point(0, Height));
            m_dropDownControl.Focus();
        }

        public void HideDropDown()
        {
            if (m_dropDown.Visible)
            {
                m_dropDown.Close();
            }
        }

        protected override void WndProc(ref Message m)
        {
            // A click opens (or closes) the custom drop-down in place of the item list.
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                Focus();
                if (IsDroppedDown)
                    HideDropDown();
                else
                    ShowDropDown();
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down))
            {
                ShowDropDown();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_dropDown.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
