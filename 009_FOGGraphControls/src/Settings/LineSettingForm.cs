/*
 * Dialog for editing one line style (width, dash style, colour) with a live preview. Assigning
 * Settings keeps the given object as backup and loads a copy into the three controls; each control
 * change writes into that copy and repaints the preview panel. OK calls AssignTo between the
 * backup and the copy before closing, while Cancel closes without that call.
 */
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FOG.GraphControls.Settings
{
    internal partial class LineSettingForm : BaseSettingForm
    {
        /// <summary>
        /// The copy being edited; the getter of Settings returns this, not the object that was
        /// assigned.
        /// </summary>
        private IFOGLineSetting m_settings;

        #region Constructors

        public LineSettingForm()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IFOGLineSetting Settings
        {
            get
            {
                return m_settings;
            }

            // A null value is replaced by FOGLineSetting.GetRandomLineSetting() before the backup
            // and copy are made. Exceptions are caught and dropped, so a failed Copy or cast
            // leaves whatever fields were already set.
            set
            {
                try
                {
                    if (value == null)
                    {
                        value = FOGLineSetting.GetRandomLineSetting();
                    }
                    if (value != null)
                    {
                        m_backupSettings = value;
                        m_settings = (IFOGLineSetting)((IFOGSettingAssign)m_backupSettings).Copy();
                        if (m_settings != null)
                        {
                            // Width is stored as an int and shown as the WidthStyle member with
                            // the same numeric value; the handler below casts it back.
                            WidthStyleControl.WidthStyle = (WidthStyle)m_settings.Width;
                            DashStyleControl.DashStyle = m_settings.DashStyle;
                            ColorControl.Color = m_settings.Color;
                        }
                    }
                    else
                    {
                        m_backupSettings = null;
                        m_settings = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion Properties

        #region EventHandlers

        /// <summary>
        /// Ignored until Settings has produced a copy; afterwards each change updates the copy and
        /// repaints the preview.
        /// </summary>
        private void WidthStyleControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.Width = (int)WidthStyleControl.WidthStyle;
                panelExample.Refresh();
            }
        }

        private void DashStyleControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.DashStyle = DashStyleControl.DashStyle;
                panelExample.Refresh();
            }
        }

        private void ColorControl_ValueChanged(object sender, EventArgs e)
        {
            if (m_settings != null)
            {
                m_settings.Color = ColorControl.Color;
                panelExample.Refresh();
            }
        }

        /// <summary>
        /// AssignTo is skipped when no backup exists; the dialog still closes with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (m_backupSettings != null)
            {
                ((IFOGSettingAssign)m_backupSettings).AssignTo(m_settings);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Draws a horizontal sample line through the vertical middle of the rectangle from
        /// PrepareSettingDemoPanel, inset one pixel on each side. Example: a rectangle at (0,0) of
        /// size 100x20 gives a line from (1,10) to (99,10). Any drawing exception is swallowed.
        /// </summary>
        private void panelExample_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Reads the edited copy, so the preview reflects unsaved changes.
                if (Settings != null)
                {
                    Rectangle ThisDemoRect = PrepareSettingDemoPanel(panelExample);

                    Point LinePoint1 = new Point(ThisDemoRect.Left + 1, ThisDemoRect.Top + ThisDemoRect.Height / 2);
                    Point LinePoint2 = new Point(ThisDemoRect.Right - 1, ThisDemoRect.Top + ThisDemoRect.Height / 2);
                    ISimpleDrawer Demon = new SimpleGraphicsDrawer(e.Graphics);
                    Demon.DrawLine(LinePoint1, LinePoint2, Settings);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion EventHandlers
    }
}
