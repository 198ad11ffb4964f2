/*
 * Fallback interpreter that accepts any control and reports a data change only when the control
 * loses focus through Leave, not on each edit.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class DefaultControlEventInterpretor : ControlEventInterpreter
    {
        public override bool CanHandle(Control control)
        {
            return true;
        }

        public override void SubscribeToChangeEvent(FogDataControlStrategy controlStrategy)
        {
            controlStrategy.Control.Leave += OnInternalControlChanged;
        }

        private void OnInternalControlChanged(object sender, EventArgs args)
        {
            OnDataChanged((Control)sender);
        }
    }
}
