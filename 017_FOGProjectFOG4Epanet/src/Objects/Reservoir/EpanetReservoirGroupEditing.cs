/*
 * Group editing for the reservoirs element builds on the manhole-associated group editing. Each
 * manhole conversion task that the base creates has IsManholeTypeUpdateRequired set to true before
 * it is returned.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Manhole;

namespace FOG.Project.FOG4Epanet.Objects.Reservoir
{
    internal class EpanetReservoirGroupEditing : EpanetManholeAssociatedGroupEditing
    {
        public EpanetReservoirGroupEditing()
        {
            GroupName = StructureConstants.Reservoirs.ELEMENT_NAME;
        }

        protected override ManholeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            var conversionTask = base.CreateConversionTask(groupDescription);
            conversionTask.IsManholeTypeUpdateRequired = true;
            return conversionTask;
        }
    }
}
