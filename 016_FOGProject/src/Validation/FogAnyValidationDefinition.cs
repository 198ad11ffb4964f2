/*
 * Names each definition after its runtime concrete type by default, so subclasses get a readable
 * Name without setting it.
 */
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    public abstract class FogAnyValidationDefinition : IFogAnyValidationDefinition
    {
        protected FogAnyValidationDefinition()
        {
            Name = this.GetType().Name;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool IsConfigurable { get; set; }
    }
}
