/*
 * Wraps a DashStylePicker: the DashStyle property reads and writes the picker's value, and the
 * picker's change event is re-raised as this control's ValueChanged.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    internal partial class DashStyleSettingControl : UserControl
    {
        public DashStyle DashStyle
        {
            get
            {
                return dashStylePicker1.Value;
            }
            set
            {
                dashStylePicker1.Value = value;
            }
        }

        public DashStyleSettingControl()
        {
            InitializeComponent();
        }

        public event EventHandler ValueChanged;

        private void dashStylePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Forwards the picker's sender and arguments unchanged, so handlers receive the
            // picker, not this control, as sender.
            if (ValueChanged != null)
            {
                ValueChanged(sender, e);
            }
        }
    }
}
