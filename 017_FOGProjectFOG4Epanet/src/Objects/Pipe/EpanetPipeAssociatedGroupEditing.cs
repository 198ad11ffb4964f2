/*
 * After the base saves a group edit, builds a pipe conversion task from those edited objects whose
 * parameters request a linear structure type, and runs it. Subclasses override
 * CreateConversionTask to adjust the task before OnSaved converts it.
 */
using System.Linq;
using FOG.Interfaces;
using FOG.Project.Objects;

namespace FOG.Project.FOG4Epanet.Objects.Pipe
{
    internal abstract class EpanetPipeAssociatedGroupEditing : FogObjectGroupEditing
    {
        public override void OnSaved(IFogElementGroupEditing groupDescription)
        {
            base.OnSaved(groupDescription);

            var task = this.CreateConversionTask(groupDescription);
            task.Convert();
        }

        protected virtual PipeConversionTask CreateConversionTask(IFogElementGroupEditing groupDescription)
        {
            var objectDescriptions = groupDescription.Objects.Cast<IEpanetGroupEditedObject>()
                .Where(o => o.Parameters.ConvertToLinearStructureType.HasValue);

            var constructor = new PipeConversionTaskConstructor { Structure = this.Structure };
            return constructor.Construct(objectDescriptions);
        }
    }
}
