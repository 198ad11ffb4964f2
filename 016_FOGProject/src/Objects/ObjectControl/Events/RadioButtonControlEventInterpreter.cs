/*
 * Reports a radio button data change on CheckedChanged, which fires on both checking and
 * unchecking.
 */
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class RadioButtonControlEventInterpreter : SimpleControlEventInterpreter<RadioButton>
    {
        protected override void SubscribeToControlChangeEvent(RadioButton control)
        {
            control.CheckedChanged += OnInternalControlChanged;
        }
    }
}
