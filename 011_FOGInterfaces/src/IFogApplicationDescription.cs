/*
 * Read-only strings that describe the application: names, description, product, the shared
 * program-data subpath and the registry key path.
 */
namespace FOG.Interfaces
{
    public interface IFogApplicationDescription
    {
        string ApplicationName { get; }
        string ApplicationDescription { get; }
        string ProductName { get; }
        string CommonProgramDataSubpath { get; }
        string RegistryKeyPath { get; }
    }
}
