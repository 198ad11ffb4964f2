/*
 * Wraps a font picker as a user control: Font4Edit reads and writes the picker's value directly,
 * and the picker's ValueChanged is raised again as this control's event, with the picker as
 * sender.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;


namespace FOG.GraphControls.Settings
{
    public partial class FontSettingControl : UserControl
    {
        public FontSettingControl()
        {
            InitializeComponent();
        }

        #region ValueChanged Event
        public event EventHandler ValueChanged;
        #endregion         

        public Font Font4Edit
        {
            set { fontControl.Value = value; }
            get { return fontControl.Value; }
        }

        private void fontControl_ValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(sender, e);
            }
        }
    }
}
