/*
 * Read-only license state: the module, the license type and a text description.
 */
namespace FOG.Interfaces
{
  public interface ILicenseStatus
  {
    LicenseModuleType Module { get; }

    FogLicenseType LicenseType { get; }

    string LicenseDescription { get; }
  }
}
