/*
 * Answers license questions per project type (whether it is licensed, whether it is a demo, its
 * current status), requests an exclusive license, exposes the license version and opens the
 * license and license info dialogs.
 */
namespace FOG.Interfaces
{
  public interface ILicenseProxy
  {
    bool IsProjectTypeLicensed(ProjectTypes projectType);

    bool IsDemoLicense(ProjectTypes projectType);

    ILicenseStatus RequestExclusiveLicense(ProjectTypes projectType);

    void ShowLicenseDialog();

    void ShowLicenseInfoDialog();

    string LicenseVersion { get; }

    ILicenseStatus GetLicenseStatus(ProjectTypes projectType);
  }
}
