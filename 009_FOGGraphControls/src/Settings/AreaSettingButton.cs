/*
 * Button that previews an area setting and opens its editor. DrawSample paints a rectangle styled
 * by Settings inside the sample area. InstantiateSettingDialog builds an AreaSettingForm seeded
 * with the same Settings object. Because both members read the Settings property, whatever is
 * assigned there is what gets previewed and later edited.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.GraphControls.Settings
{
    internal class AreaSettingButton : BaseSettingButton
	{
		public AreaSettingButton() {}

#region Eigenschaften
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFOGAreaSetting Settings
        {
            get;
            set;
        }
#endregion

        #region Component Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent ()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaSettingButton));
			this.SuspendLayout();
			// 
			// AreaSettingButton
			// 
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion
        
        /// <summary>
        /// Shrinks the sample rectangle by 4 pixels on every side before drawing: a 60 by 20 sample
        /// at (0,0) becomes 52 by 12 at (4,4). Any exception while drawing is caught and discarded,
        /// so a failed preview never leaves the paint path.
        /// </summary>
        protected override void DrawSample(PaintEventArgs e)
        {
            try
            {
                ISimpleDrawer drawer = new SimpleGraphicsDrawer(e.Graphics);
                int offset = 4;

                Rectangle newRect = new Rectangle(
                    m_rectSample.Left + offset,
                    m_rectSample.Top + offset,
                    m_rectSample.Width - offset * 2,
                    m_rectSample.Height - offset * 2);

                drawer.DrawRectangle(newRect, Settings);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The form receives the Settings reference itself; what it keeps and writes back is
        /// decided by AreaSettingForm.
        /// </summary>
        protected override BaseSettingForm InstantiateSettingDialog()
        {
            return new AreaSettingForm() { Settings = Settings };
        }
	}
}
