/*
 * Named group of manual assignment strategies. ToString returns the display name, so the group
 * shows by name wherever it is rendered as text.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public class FogManualAssignmentGroupBySource : IFogManualAssignmentGroupBySource
    {
        public FogManualAssignmentGroupBySource(string displayName, params IFogManualAssignmentStrategy[] assignments)
        {
            DisplayName = displayName;
            // The params array is stored as the list itself, so its size is fixed and Add throws
            // NotSupportedException.
            AssignmentStrategies = assignments;
        }
        
        public string DisplayName { get; private set; }    
        public IList<IFogManualAssignmentStrategy> AssignmentStrategies { get; private set; }
        
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
