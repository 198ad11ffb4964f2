using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual
{
    /// <inheritdoc cref="IFogManualAssignmentNewTarget" />
    /// <summary>
    /// Implements a <see cref="T:FOG.Interfaces.IFogManualAssignmentNewTarget" />.
    /// </summary>
    /// <seealso cref="T:FOG.Interfaces.IFogManualAssignmentNewTarget" />
    public class FogManualAssignmentNewTarget : IFogManualAssignmentNewTarget
    {
        /// <inheritdoc cref="IFogManualAssignmentNewTarget" />
        /// <summary>
        /// Name of the new target... May not be unique.
        /// </summary>
        public ISimplifiedRowName TargetName { get; set; }

        /// <inheritdoc cref="IFogManualAssignmentNewTarget" />
        /// <summary>
        /// The new target class...
        /// </summary>
        public IFogAssignTargetClass TargetClass { get; set; }
    }
}
