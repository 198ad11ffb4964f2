/*
 * Abstract configuration that holds a structure and the source groups. Derived classes implement
 * Load. The group list itself cannot be replaced, but its contents can change.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class FogManualAssignmentConfiguration : IFogManualAssignmentConfiguration
    {
        public IFogStructure Structure { get; set; }
        
        public IList<IFogManualAssignmentGroupBySource> AreaAssignmentGroups { get; private set; }
        
        protected FogManualAssignmentConfiguration()
        {
            AreaAssignmentGroups = new List<IFogManualAssignmentGroupBySource>();
        }
        
        public abstract void Load();
    }
}
