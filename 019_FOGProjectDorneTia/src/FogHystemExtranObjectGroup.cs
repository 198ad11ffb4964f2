/*
 * Abstract base for object groups with one helper: when the objects named for deletion are parents
 * in the pipe group, it sets their structure-type property to the pipe value and ignores any
 * exception from the check or the update.
 */
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.DorneTia
{
    public abstract class FOGHystemExtranObjectGroup : FogObjectGroup
    {
        protected FOGHystemExtranObjectGroup()
        {
        }

        protected void SetStructureTypeToPipe(IFOGGroupObjectNamesList objectNamesToDelete)
        {
            try
            {
                if (AreParentsOfGroup(objectNamesToDelete, StructureConstants.Pipes.ELEMENT_NAME))
                {
                    SetParentsPropertyToValue(objectNamesToDelete,
                                              HeStructureConstants.Pipes.STRUCTURE_TYPE, (short)HePipeStructureType.Pipe);
                }
            }
            catch { }
        }
    }
}
