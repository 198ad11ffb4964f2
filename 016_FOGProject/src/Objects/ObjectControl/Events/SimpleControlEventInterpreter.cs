/*
 * Base for interpreters that need one change event. The subclass wires that event to
 * OnInternalControlChanged, which casts the sender to T and reports the data change.
 */
using System;
using System.Windows.Forms;

namespace FOG.Project.Objects.ObjectControl.Events
{
    abstract class SimpleControlEventInterpreter<T> : ControlEventInterpreter<T>
        where T : Control
    {
        protected abstract void SubscribeToControlChangeEvent(T control);

        public override void SubscribeToChangeEvent(FogDataControlStrategy controlStrategy)
        {
            SubscribeToControlChangeEvent((T)controlStrategy.Control);
        }

        protected void OnInternalControlChanged(object sender, EventArgs args)
        {
            OnDataChanged((T)sender);
        }
    }
}
