/*
 * Reports a check box data change each time CheckStateChanged fires, through the shared simple
 * handler.
 */
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class CheckBoxControlEventInterpreter : SimpleControlEventInterpreter<CheckBox>
    {
        protected override void SubscribeToControlChangeEvent(CheckBox control)
        {
            control.CheckStateChanged += OnInternalControlChanged;
        }
    }
}
