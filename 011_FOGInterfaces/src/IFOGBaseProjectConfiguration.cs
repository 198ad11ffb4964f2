/*
 * Reports a configuration's project type and loads the configuration from XML, returning a bool.
 */
namespace FOG.Interfaces
{
    public interface IFOGBaseProjectConfiguration
    {
        ProjectTypes ConfigurationType { get; }
        bool LoadXMLConfiguration();
    }
}
