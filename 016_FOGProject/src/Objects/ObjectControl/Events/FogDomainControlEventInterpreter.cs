/*
 * Reports a domain control data change each time its SelectedIndexChanged event fires, through the
 * shared simple handler.
 */
using FOG.Common;

namespace FOG.Project.Objects.ObjectControl.Events
{
    class FogDomainControlEventInterpreter : SimpleControlEventInterpreter<FOGDomainControl>
    {
        protected override void SubscribeToControlChangeEvent(FOGDomainControl control)
        {
            control.SelectedIndexChanged += OnInternalControlChanged;
        }
    }
}
