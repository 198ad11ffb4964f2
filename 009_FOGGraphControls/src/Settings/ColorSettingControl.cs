/*
 * Wraps a color picker as a user control. Color reads and writes the picker's value, and the
 * picker's value-change event is relayed to subscribers of ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Steuerelement zur Auswahl einer Farbe.
    /// </summary>
    public partial class ColorSettingControl : UserControl
    {
        /// <summary>
        /// Holds the subscribers registered through the custom add and remove accessors of
        /// ValueChanged.
        /// </summary>
        private EventHandler e_eventHandler;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ColorSettingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Schnittstelle
        /// </summary>
        public Color Color
        {
            get
            {
                return colorControl.Value;
            }
            set
            {
                colorControl.Value = value;
            }
        }

        /// <summary>
        /// Schnittstelle
        /// </summary>
        public event EventHandler ValueChanged
        {
            add { e_eventHandler += value; }
            remove { e_eventHandler -= value; }
        }

       
        /// <summary>
        /// Forwards the event with the picker as sender; with no subscribers, nothing is raised.
        /// </summary>
        private void ColorControlValueChanged(object sender, EventArgs e)
        {
            if (e_eventHandler != null)
                e_eventHandler(sender, e);
        }
    }
}
