/*
 * Entry generator tied to one WinForms control: Activate enables the control and Deactivate
 * disables it, so only the selected entry's input can be edited; with a null control both calls do
 * nothing.
 */
using System.Windows.Forms;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public abstract class ControlBasedEntryGenerator : LabellingEntryGenerator, IControlBasedEntryGenerator
    {
        #region public

        public Control Control {get; set;}

        #region overrides

        public override void Activate()
        {
            if (Control != null)
                Control.Enabled = true;
        }

        public override void Deactivate()
        {
            if (Control != null)
                Control.Enabled = false;
        }

        #endregion


        #endregion

        #region protected

        protected ControlBasedEntryGenerator(string caption, Control control)
            : base(caption)
        {
            Control = control;
        }
        #endregion
    }
}
