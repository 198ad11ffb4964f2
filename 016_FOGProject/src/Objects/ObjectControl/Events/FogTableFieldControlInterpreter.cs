/*
 * Interprets a table field control: a selection index change reports a data change. When the
 * strategy has a lookup with an invoking button, a click on that button requests an additional
 * editor instead.
 */
using System;
using System.Windows.Forms;
using FOG.Common;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class FogTableFieldControlInterpreter : ControlEventInterpreter<FOGTableFieldControl>
    {
        public override void SubscribeToChangeEvent(FogDataControlStrategy controlStrategy)
        {
            var control = controlStrategy.Control;

            ((FOGTableFieldControl) control).SelectedIndexChanged +=
                ((object sender, EventArgs args) => OnDataChanged((Control) sender));
            
            if (controlStrategy.Lookup != null)
            {
                var button = controlStrategy.Lookup.InvokingButton;
                if (button != null)
                    button.Click += OnTableDataEdit;
            }
        }

        protected void OnTableDataEdit(object sender, EventArgs e)
        {
            // Clicks are dropped while IgnoreAllChangeEvents is set, and the button, not the table
            // field control, is passed on as the sender.
            if (IgnoreAllChangeEvents)
                return;

            OnAdditionalEditorRequested((Control)sender);
        }
    }
}
