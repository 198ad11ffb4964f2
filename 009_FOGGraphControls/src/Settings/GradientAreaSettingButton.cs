/*
 * Button that previews a gradient area setting and opens GradientAreaSettingForm to edit it.
 * DrawSample and InstantiateSettingDialog both read the Settings property, which the constructor
 * starts at null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class GradientAreaSettingButton : BaseSettingButton
    {
        /// <summary>
        /// Pixels trimmed from each side of the sample area before the preview is drawn.
        /// </summary>
        private const int EXAMPLE_OFFSET_IN_PANEL = 4;

        public GradientAreaSettingButton()
        {
            Settings = null;
        }

        #region Eigenschaften

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGGradientAreaSetting Settings { get; set; }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradientAreaSettingButton));
            this.SuspendLayout();
            // 
            // GradientAreaSettingButton
            // 
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// A sample rectangle at (2,2) sized 80 by 24 gives a preview at (6,6) sized 72 by 16.
        /// Exceptions from building or drawing the rectangle are swallowed so painting carries on.
        /// </summary>
        protected override void DrawSample(PaintEventArgs e)
        {
            ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);

            try
            {
                Rectangle exampleRect = new Rectangle(
                    m_rectSample.Left + EXAMPLE_OFFSET_IN_PANEL,
                     m_rectSample.Top + EXAMPLE_OFFSET_IN_PANEL,
                    m_rectSample.Width - EXAMPLE_OFFSET_IN_PANEL * 2,
                    m_rectSample.Height - EXAMPLE_OFFSET_IN_PANEL * 2);

                drawer.DrawRectangle(exampleRect, Settings);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the current Settings reference to the dialog, whose setter works on a copy of it.
        /// </summary>
        protected override BaseSettingForm InstantiateSettingDialog()
        {
            return new GradientAreaSettingForm() { Settings = Settings };
        }
    }
}
