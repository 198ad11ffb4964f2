/*
 * Plain holder for the two flags FogGroupEditedObjectFactory sets on each object.
 */
namespace FOG.Project.Objects.GroupEditing
{
    using FOG.Interfaces;

    public class FogGroupEditedObjectParameters : IFogGroupEditedObjectParameters
    {
        public bool IsFromSelection { get; set; }
        public bool IsUsed { get; set; }
    }
}
