/*
 * Base for setting dialogs. It sets a help code and gives subclasses a helper that clears a sample
 * panel and returns the inset area to draw in.
 */
using System.Drawing;
using System.Windows.Forms;
using FOG.Interfaces.Settings;
using FOG.Interfaces;

namespace FOG.GraphControls.Settings
{
    public partial class BaseSettingForm : StandardGraphDialog
    {
        private const int EXAMPLE_OFFSET_IN_PANEL = 4;
        public BaseSettingForm()
        {
            ExampleOffsetInDemoPanel = EXAMPLE_OFFSET_IN_PANEL;
            InitializeComponent();
            DialogHelpCode = FogHelpCodes.UserSetting_GraphSetting_BaseGraphSettingsForm;
        }
        protected IBaseSetting m_backupSettings;
        protected int ExampleOffsetInDemoPanel
        {
            get;
            set;
        }
        /// <summary>
        /// Paints the panel white with a dark outline through its own Graphics, then shrinks
        /// DisplayRectangle by the offset on every side. For example, a 100×60 area at 0,0 with
        /// offset 4 gives 4,4,92,52.
        /// </summary>
        protected Rectangle PrepareSettingDemoPanel(Panel demoPanel)
        {
            int exampleOffsetInPanel = ExampleOffsetInDemoPanel;
            Rectangle rect = demoPanel.DisplayRectangle;
            using (Graphics g = demoPanel.CreateGraphics())
            {
                g.FillRectangle(Brushes.White, rect);
                g.DrawRectangle(SystemPens.ControlDark, rect);
            }
            Rectangle demoRect = new Rectangle(
                rect.Left + exampleOffsetInPanel,
                rect.Top + exampleOffsetInPanel,
                rect.Width - (exampleOffsetInPanel * 2), rect.Height - (exampleOffsetInPanel * 2));
            return demoRect;
        }
    }
}
