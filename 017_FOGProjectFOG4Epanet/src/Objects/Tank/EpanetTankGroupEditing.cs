/*
 * Group editing for the tanks element follows the reservoir pattern. It takes its group name from
 * EpanetStructureConstants and sets IsManholeTypeUpdateRequired to true on each manhole conversion
 * task from the base.
 */
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Objects.Manhole;

namespace FOG.Project.FOG4Epanet.Objects.Tank
{
    internal class EpanetTankGroupEditing : EpanetManholeAssociatedGroupEditing
    {
        public EpanetTankGroupEditing()
        {
            GroupName = EpanetStructureConstants.Tanks.ELEMENT_NAME;
        }

        protected override ManholeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            var conversionTask = base.CreateConversionTask(groupDescription);
            conversionTask.IsManholeTypeUpdateRequired = true;
            return conversionTask;
        }
    }
}
