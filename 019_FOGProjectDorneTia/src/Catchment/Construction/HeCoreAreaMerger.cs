using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Catchment.Construction;
using FOG.Project.Catchment.Construction.Merge;

namespace FOG.Project.DorneTia.Catchment.Construction {
    /// <summary>
    /// Represents a merger of areas.
    /// </summary>
    public abstract class HeCoreAreaMerger : FogAreaMerger {
        /// <summary>
        /// Creates the area within the target area type. Uses the parameters of the component specified in the task definition.
        /// </summary>
        /// <param name="mergeDefinition">The task definition object which fully specifies the properties of the merge task.</param>
        protected override void CreateArea(FogAreaMergeTaskDefinition mergeDefinition) {
            ((HeCoreAreaCreator) AreaCreator).Create(mergeDefinition.TargetAreaType, mergeDefinition.CommonGeometry, mergeDefinition.ComponentToKeep.Parameters);
        }
    }
}
