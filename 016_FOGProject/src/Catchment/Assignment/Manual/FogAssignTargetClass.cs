/*
 * Abstract type that joins the manual assignment base class with the assign-target interface.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    public abstract class FogAssignTargetClass : FogManualAssignmentClass, IFogAssignTargetClass
    {
    }
}
