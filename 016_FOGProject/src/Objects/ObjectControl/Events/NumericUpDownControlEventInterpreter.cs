/*
 * Reports a numeric up-down data change each time its ValueChanged event fires, through the shared
 * simple handler.
 */
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class NumericUpDownControlEventInterpreter : SimpleControlEventInterpreter<NumericUpDown>
    {
        protected override void SubscribeToControlChangeEvent(NumericUpDown control)
        {
            control.ValueChanged += OnInternalControlChanged;
        }
    }
}
