/*
 * Group editing for the pumps element reuses the pipe-associated group editing and sets
 * IsPipeTypeUpdateRequired to true on each conversion task that the base creates.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Pipe;

namespace FOG.Project.FOG4Epanet.Objects.Pump
{
    internal class EpanetPumpGroupEditing : EpanetPipeAssociatedGroupEditing
    {
        public EpanetPumpGroupEditing()
        {
            GroupName = StructureConstants.Pumps.ELEMENT_NAME;
        }

        protected override PipeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            var conversionTask = base.CreateConversionTask(groupDescription);
            conversionTask.IsPipeTypeUpdateRequired = true;
            return conversionTask;
        }
    }
}
