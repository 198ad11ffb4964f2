using FOG.Interfaces;
using FOG.License.Properties;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Performs keys-applying for an activation key file with predefined activation keys
  /// </summary>
  public class ApplySingleActivationKeyTask : LicensingTask, IApplySingleActivationKeyTask
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker to perform task with</param>
    public ApplySingleActivationKeyTask(IIndividualLicenseChecker licenseChecker)
      : base(licenseChecker)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets activation key value
    /// </summary>
    public string ActivationKey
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
      // A key that is only whitespace passes this check.
      if (string.IsNullOrEmpty(ActivationKey))
      {
        throw new LicenseException(Resources.ACTIVATION_KEY_MUST_EXIST);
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
        CurrentIndividualLicenseChecker.ApplyKey(ActivationKey);
        return SucceededResult(Resources.KEY_HAS_BEEN_APPLIED);
      }
      catch (LicenseException e)
      {
        // The engine message is appended directly to the resource text.
        return FailedResult(Resources.CANT_APPLY_KEY + e.Message);
      }
    }
    #endregion
  }
}
