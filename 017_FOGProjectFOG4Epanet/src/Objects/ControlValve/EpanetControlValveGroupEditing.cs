/*
 * Group editing for control valves: it uses the control-valve element's name as the group name,
 * and it marks the conversion task built by the base as requiring a pipe type update before
 * returning it.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Pipe;

namespace FOG.Project.FOG4Epanet.Objects.ControlValve
{
    internal class EpanetControlValveGroupEditing : EpanetPipeAssociatedGroupEditing
    {
        public EpanetControlValveGroupEditing()
        {
            this.GroupName = EpanetStructureConstants.ControlValves.ELEMENT_NAME;
        }

        protected override PipeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            var task = base.CreateConversionTask(groupDescription);
            task.IsPipeTypeUpdateRequired = true;
            return task;
        }
    }
}
