using System.IO;
using FOG.Interfaces;
using FOG.License.Properties;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Performs changing concurrent license file for applicaion
  /// </summary>
  public class ChangeConcurrentLicense : LicensingTask
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker to perform task with</param>
    public ChangeConcurrentLicense(IIndividualLicenseChecker licenseChecker)
      : base(licenseChecker)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets and sets concurrent license file path
    /// </summary>
    public string ConcurrentLicensePath
    {
      get;
      set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Checks validity of the task's internal state
    /// </summary>
    /// <exception cref="LicenseException">Task internal state is invalid</exception>
    public override void Validate()
    {
      // Existence is only checked at this moment; the file can still vanish before Perform.
      if (string.IsNullOrEmpty(ConcurrentLicensePath))
      {
        throw new LicenseException(Resources.CONCURRENT_LICENSE_FILE_MUST_BE_SPECIFIED);
      }

      if (!File.Exists(ConcurrentLicensePath))
      {
        throw new LicenseException(Resources.CONCURRENT_LICENSE_FILE_MUST_EXIST);
      }
    }

    /// <summary>
    /// Performs task
    /// </summary>
    /// <returns>Result of performing the task</returns>
    public override ITaskResult Perform()
    {
      try
      {
        // Failures from the checker are reported through the result instead of being thrown.
        CurrentIndividualLicenseChecker.ChangeLicenseFile(ConcurrentLicensePath);
        return SucceededResult(Resources.CONCURRENT_FILE_HAS_BEEN_CHANGED);
      }
      catch (LicenseException e)
      {
        return FailedResult(Resources.CANT_SET_CONCURRENT_LICENSE_FILE + e.Message);
      }
    }
    #endregion
  }
}
