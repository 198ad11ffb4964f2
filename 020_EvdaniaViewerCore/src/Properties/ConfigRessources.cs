/*
 * Gives shared access to the ConfigRessources resource table embedded in this assembly. The
 * ResourceManager is created on first use and then reused.
 */
namespace Evdania.Viewer.Core.Properties
{
    /// <summary>Display texts the configuration files name as [[Key]] placeholders.</summary>
    internal class ConfigRessources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the embedded resource's namespace-qualified name,
                    // or lookups fail.
                    resourceMan = new global::System.Resources.ResourceManager("Evdania.Viewer.Core.Properties.ConfigRessources", typeof(ConfigRessources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
