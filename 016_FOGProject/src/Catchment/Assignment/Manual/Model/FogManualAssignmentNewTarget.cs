/*
 * Plain holder pairing a target row name with its target class, as CreateNewAssignmentToInsert
 * takes.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model
{
    public class FogManualAssignmentNewTarget : IFogManualAssignmentNewTarget
    {
        public ISimplifiedRowName TargetName { get; set; }
        public IFogAssignTargetClass TargetClass { get; set; }
    }
}
