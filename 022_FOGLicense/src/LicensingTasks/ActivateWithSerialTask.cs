using FOG.Interfaces;
using FOG.License.Properties;
using System.Text.RegularExpressions;

namespace FOG.License.LicensingTasks
{
  /// <summary>
  /// Performs activation with single serial number
  /// </summary>
  public class ActivateWithSerialTask : LicensingTask, IActivateWithSerialTask
  {
    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="licenseChecker">License checker to perform task with</param>
    public ActivateWithSerialTask(IIndividualLicenseChecker licenseChecker)
      : base(licenseChecker)
    {
      // The licensing dialog stays visible after an activation attempt.
      KeepsDialogOpened = true;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Activation parameters to perform activation with.
    /// </summary>
    public IActivationParameters ActivationParameters
    {
      get;
      set;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Applies the activation parameters
    /// </summary>
    /// <returns>Result of the operation</returns>
    public override ITaskResult Perform()
    {
      try
      {
        // The order is: apply the key, set the user name, then request activation. A
        // LicenseException stops the remaining steps, and steps already done are not rolled back.
        var checker = CurrentIndividualLicenseChecker;
        checker.ApplyKey(ActivationParameters.SerialNumber);
        checker.UserName = ActivationParameters.UserName;

        checker.RequestActivation(ActivationParameters);

        return SucceededResult();
      }
      catch (LicenseException e)
      {
        // Only LicenseException is turned into a failed result; any other exception propagates.
        return FailedResult(e.Message);
      }
    }

    /// <summary>
    /// Performs valiadtion of activation data.
    /// </summary>
    public override void Validate()
    {
      // Checks run in order and the first failure throws, so the user sees one message at a time.
      // A null ActivationParameters throws NullReferenceException.
      if (string.IsNullOrEmpty(ActivationParameters.UserName))
      {
        throw new LicenseException(Resources.PLEASE_SPECIFY_YOUR_COMPANY_NAME);
      }

      if (string.IsNullOrEmpty(ActivationParameters.UserEmail))
      {
        throw new LicenseException(Resources.PLEASE_SPECIFY_YOUR_EMAIL);
      }

      if (string.IsNullOrEmpty(ActivationParameters.SerialNumber))
      {
        throw new LicenseException(Resources.SERIAL_MUST_BE_SPECIFIED);
      }

      var emailValidator = new Regex(@"^([^@]+)@([^@]+)\.([^@]+)$");
      if (!emailValidator.IsMatch(ActivationParameters.UserEmail))
      {
        throw new LicenseException(Resources.EMAIL_FORMAT_IS_INVALID);
      }

      // Requires six groups of exactly five non-hyphen characters, e.g.
      // "ABCDE-FGHIJ-KLMNO-PQRST-UVWXY-Z1234", 35 characters in total.
      var serialValidator = new Regex(@"^([^-]{5})-([^-]{5})-([^-]{5})-([^-]{5})-([^-]{5})-([^-]{5})$");
      if (!serialValidator.IsMatch(ActivationParameters.SerialNumber))
      {
        throw new LicenseException(Resources.SERIAL_FORMAT_IS_INVALID);
      }

      // The engine check comes last so it only sees input that is already well-formed.
      if (!CurrentIndividualLicenseChecker.IsKeyValid(ActivationParameters.SerialNumber))
      {
        throw new LicenseException(Resources.SERIAL_NUMBER_IS_NOT_VALIDATED);
      }
    }

    /// <summary>
    /// Gets message to show to the user when task is performmed.
    /// </summary>
    public string PerformMessage
    {
      get;
      set;
    }

    #endregion
  }
}
