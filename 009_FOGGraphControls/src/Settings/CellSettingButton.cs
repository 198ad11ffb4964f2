/*
 * Paints a preview of a cell setting inside the button and opens the cell settings dialog for it.
 * The preview uses the same cell drawer type as the form and draws the cell frame plus a sample
 * word.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
    /// <summary>
    /// Taste die eine Einstellungsform einer Zelle anzeigt.
    /// </summary>
    internal class CellSettingButton : BaseSettingButton
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public CellSettingButton()
        {
        }

        /// <summary>
        /// Schnittstelle
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGCellSetting Settings { get; set; }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CellSettingButton));
            this.SuspendLayout();
            // 
            // CellSettingButton
            // 
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        override protected void DrawSample(PaintEventArgs e)
        {
            // Any exception while drawing, including one raised when Settings is null, is caught,
            // so the button shows no sample instead of failing its paint.
            try
            {
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);

                // Insets the sample 4 pixels on every side, e.g. a 40×20 sample area at (10,10)
                // becomes 32×12 at (14,14).
                int sizeMargin = 4;

                Rectangle rectSample = new Rectangle(
                    m_rectSample.Left + sizeMargin, m_rectSample.Top + sizeMargin,
                    m_rectSample.Width - sizeMargin * 2, m_rectSample.Height - sizeMargin * 2);

                IProfileCellDrawer cellDrawer = new Drawers.BaseProfileCellDrawer("");
                cellDrawer.DrawCellFrame(drawer, rectSample, Settings);
                cellDrawer.DrawCellText(drawer, rectSample, "text", Settings.Text);
            }
            catch (Exception)
            {
            }
        }

        override protected BaseSettingForm InstantiateSettingDialog()
        {
            CellSettingForm frmCellSettings = new CellSettingForm();
            frmCellSettings.Settings = Settings;
            return frmCellSettings;
        }
    }
}
