/*
 * Abstract object validator that adds nothing to its base and only forwards the project.
 */
namespace FOG.Project.Validation
{
    using FOG.Interfaces;
    using FOG.Common;

    public abstract class FogCustomDependencyValidator : FogObjectValidator
    {
        protected FogCustomDependencyValidator(ICalveNia project)
            : base(project)
        {
        }
    }
}
