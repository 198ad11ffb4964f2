using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using FOG.Interfaces;

using LicProtector;

namespace FOG.License
{
  /// <summary>
  /// Performs license validation and gets relevant information from LicenceProtector licensing engine
  /// </summary>
  [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1126:PrefixCallsCorrectly", Justification = "Reviewed. Suppression is OK here.")]
  internal class FogLicenseProtector : IFogLicenseProtector
  {
    #region Constants

    /// <summary>
    /// Language codes passed to SetLanguage. Any LicenseLanguage value without its own case falls
    /// back to English.
    /// </summary>
    private const string ENGLISH_LANGUAGE = "en";
    private const string NORWEGIAN_LANGUAGE = "no";
    private const string GERMAN_LANGUAGE = "de";
    /// <summary>
    /// These tokens are passed verbatim as value names to GetVal and SetVal, so changing one
    /// changes which stored value is read or written.
    /// </summary>
    private const string MODULE_TYPE_VALUE_TOKEN = "LTY";
    private const string MODULE_TOTAL_LICENSES_VALUE_TOKEN = "TLI";
    private const string MODULE_USER_NAME_VALUE_TOKEN = "CST";
    private const string MODULE_KEYS_VALUE_TOKEN = "KYS";

    #endregion

    #region Fields

    /// <summary>
    /// One engine instance per wrapper. Settings such as SecurityLevel and language stay on it
    /// between calls made through this object.
    /// </summary>
    private readonly ILicProtectorEXE312 m_licenseProtector;
    /// <summary>
    /// The requested tamper-detection state. It is kept here so it can be pushed again whenever the
    /// engine's own flag no longer matches it.
    /// </summary>
    private bool m_keepTrackOfTampering;

    #endregion

    #region Constructor & Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    public FogLicenseProtector()
    {
      m_licenseProtector = new LicProtectorEXE312Class();
    }

    #endregion

    #region Properties

    /// <summary>
    /// The error format template
    /// </summary>
    private static string ENGINE_ERROR_FORMAT
    {
      get { return Properties.Resources.ENGINE_ERROR_TEMPLATE; }
    }

    /// <summary>
    /// Describes whether library must keep track of tampering.
    /// </summary>
    public bool KeepTrackOfTampering
    {
      get
      {
        return m_keepTrackOfTampering;
      }

      set
      {
        m_keepTrackOfTampering = value;
        // Pushed to the engine at once. EnforceTamperingTracking pushes it again later if the
        // engine has dropped it.
        SetTamperDetectionToNativeProtector(value);
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets tampering detection to the native wrapper.
    /// </summary>
    /// <param name="allow">Whether to allow checking for tampering.</param>
    private void SetTamperDetectionToNativeProtector(bool allow)
    {
      // The three engine flags are always written together with the same value.
      m_licenseProtector.CheckSysdateChanged = allow;
      m_licenseProtector.TamperDetection = allow;
      m_licenseProtector.CheckLicChanged = allow;
    }

    /// <summary>
    /// Validates that native protector type and our type of security are same.
    /// </summary>
    private void EnforceTamperingTracking()
    {
      // Only TamperDetection is compared. The other two flags are assumed to match it because they
      // are only ever written alongside it.
      if (KeepTrackOfTampering != m_licenseProtector.TamperDetection)
      {
        // For some reason, these settings are reset on each protector manipulation.
        SetTamperDetectionToNativeProtector(KeepTrackOfTampering);
      }
    }

    /// <summary>
    /// Performs validation process.
    /// </summary>
    /// <param name="moduleName">Module to validate.</param>
    /// <returns>Validation result. LicenseNoError code means license is in order.</returns>
    public LPStatusEXE312 Validate(string moduleName)
    {
      // Reapplied before every validation so the check runs with the requested tamper settings.
      EnforceTamperingTracking();
      // The same empty string is passed as the read key and receives the ref output. The output is
      // ignored.
      var readKey = string.Empty;
      return m_licenseProtector.ValidateEx(moduleName, readKey, true, ref readKey);
    }

    /// <summary>
    /// Performs validation process. Assumes 'Yes' and 'Abort' buttons as possible options for message prompt fired by the protection.
    /// </summary>
    /// <param name="moduleName">Module to validate.</param>
    /// <returns>Validation result. LicenseNoError code means license is in order.</returns>
    public LPStatusEXE312 ValidateYes(string moduleName)
    {
      EnforceTamperingTracking();

      return m_licenseProtector.ValidatesYes(moduleName);
    }

    /// <summary>
    /// Performs initialization of the license protection engine.
    /// </summary>
    /// <param name="filePath">License file path to use for the protection process. Do not use empty path.</param>
    /// <param name="readKey">Read key/code to use during protection activities. Do not use empty read key.</param>
    /// <returns>Result of the preparation process.</returns>
    public LPStatusEXE312 Prepare(string filePath, string readKey)

    {
      // SecurityLevel must be set before Prepare for the engine to use it. PrepareAdvanced sets 1
      // instead.
      m_licenseProtector.SecurityLevel = 0;

      LPStatusEXE312 prepareResult = m_licenseProtector.Prepare(filePath, readKey);
      // Runs after Prepare because preparing can reset the tamper flags. The prepare result is
      // returned whether or not it succeeded.
      EnforceTamperingTracking();
      return prepareResult;
    }

    /// <summary>
    /// Performs additional initialization of the license protection engine.
    /// </summary>
    /// <param name="filePath">License file path to use for the protection process. Do not use empty path.</param>
    /// <param name="readKey">Read key/code to use during protection activities. Do not use empty read key.</param>
    /// <returns>Result of the preparation process.</returns>
    public LPStatusEXE312 PrepareAdvanced(string filePath, string readKey)
    {
      m_licenseProtector.SecurityLevel = 1;

      LPStatusEXE312 prepareResult = m_licenseProtector.PrepareAdvanced(filePath, readKey);
      EnforceTamperingTracking();
      return prepareResult;
    }

    /// <summary>
    /// Gets an error message by its code for the current locale language.
    /// </summary>
    /// <param name="errorCode">Error code to get message for.</param>
    /// <returns>Message explaining the code</returns>
    public string GetErrorMessage(LPStatusEXE312 errorCode)
    {
      return m_licenseProtector.GetErrorMessage(errorCode);
    }

    /// <summary>
    /// Kills the session related to the concurrent usage license.
    /// </summary>
    /// <param name="moduleName">Module tp kill.</param>
    public void StopConcurrentUsage(string moduleName)
    {
      // The empty string and true are fixed extra arguments to the engine call.
      m_licenseProtector.StopConcurrentUsage(moduleName, string.Empty, true);
    }

    /// <summary>
    /// Ends license validation session.
    /// </summary>
    public void TerminateAllLicenseSession()
    {
      m_licenseProtector.Quit();
    }

    /// <summary>
    /// Shows native license viewer.
    /// </summary>
    /// <returns>Process result.</returns>
    public LPStatusEXE312 ShowLicenseViewer()
    {
      return m_licenseProtector.ShowLicViewer();
    }

    /// <summary>
    /// Determines whether specified activation key is valid.
    /// </summary>
    /// <param name="activationKey">Activation key to test.</param>
    /// <returns>True if the key is valid. False otherwise.</returns>
    public bool IsKeyValid(string activationKey)
    {
      return m_licenseProtector.IsKeyValid(activationKey);
    }

    /// <summary>
    /// Determines whether the key must be hidden from user.
    /// </summary>
    /// <param name="activationKey">Key to check.</param>
    /// <returns>True if entry of the key in UI must be prevented. False otherwise.</returns>
    public bool IsKeyMustBeHidden(string activationKey)
    {
      // All four key attributes are read up front; the decision below uses only these values.
      var copyProtectionType = m_licenseProtector.GetKeyCopyProtectionType(activationKey);
      var keyType = m_licenseProtector.GetKeyType(activationKey);
      var keyActivation = m_licenseProtector.GetKeyActivation(activationKey);
      var customSetting = m_licenseProtector.GetKeyInstcode(activationKey);

      var hasCustomSetting = !string.IsNullOrEmpty(customSetting);
      // Example: copy-protection type -1, key type 0, activation 1 and no installation code
      // matches this pattern.
      var mustBeHidden = copyProtectionType == -1 && keyType == 0 && keyActivation == 1 && string.IsNullOrEmpty(customSetting);
      // Returns false when the key has an installation code or matches the pattern above, and true
      // otherwise.
      return !mustBeHidden && !hasCustomSetting;
    }

    /// <summary>
    /// Applies invisible key.
    /// </summary>
    /// <param name="activationKey">Key to apply.</param>
    /// <returns>Protection result.</returns>
    public LPStatusEXE312 ApplyInvisibleKey(string activationKey)
    {
      return m_licenseProtector.ApplyInvisibleKey(activationKey);
    }

    /// <summary>
    /// Applies a generic activation key.
    /// </summary>
    /// <param name="activationKey">Key to apply.</param>
    /// <returns>Protection result.</returns>
    public LPStatusEXE312 ApplyActivationKey(string activationKey)
    {
      return m_licenseProtector.ApplyActivationKey(activationKey);
    }

    /// <summary>
    /// Gets type of the given key.
    /// </summary>
    /// <param name="activationKey">Key to get type for.</param>
    /// <returns>Type of the key.</returns>
    public int GetKeyType(string activationKey)
    {
      return m_licenseProtector.GetKeyType(activationKey);
    }

    /// <summary>
    /// Gets installation code for a given type.
    /// </summary>
    /// <param name="index">Identity of a type to get code for.</param>
    /// <returns>Installation code.</returns>
    public string GetInstallationCode(int index)
    {
      // The int is cast straight to the engine enum without a range check. The caller must pass a
      // value that the enum defines.
      return m_licenseProtector.GetInstCode((LPCopyProtectEXE312)index);
    }

    /// <summary>
    /// Gets activation block ready for posting over e-mail.
    /// </summary>
    /// <param name="activationParameters">Parameters describing the activation.</param>
    /// <param name="projectName">Project name to fill in.</param>
    /// <param name="moduleId">Module identificator.</param>
    /// <returns>Activation block ready to be embedded in the mail.</returns>
    public string GetMailActivatorBlock(IActivationParameters activationParameters, string projectName, string moduleId)
    {
      // Only the serial, project, user name, e-mail and module id are filled in. Every other slot
      // is empty or false, with a trailing true. A null activationParameters throws
      // NullReferenceException.
      return m_licenseProtector.GetMailActivatorBlock
        (
        activationParameters.SerialNumber,
        projectName,
        activationParameters.UserName,
        activationParameters.UserEmail,
        moduleId,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        false,
        false,
        false,
        false,
        string.Empty,
        string.Empty,
        true);
    }

    /// <summary>
    /// Sets the language to use in the licensing-related GUI.
    /// </summary>
    /// <param name="language">Language to use.</param>
    public void SetLicensingGuiLanguage(LicenseLanguage language)
    {
      // Unrecognised languages fall through to default and get English.
      switch (language)
      {
        case LicenseLanguage.English:
          m_licenseProtector.SetLanguage(ENGLISH_LANGUAGE);
          break;
        case LicenseLanguage.German:
          m_licenseProtector.SetLanguage(GERMAN_LANGUAGE);
          break;
        case LicenseLanguage.Norwegian:
          m_licenseProtector.SetLanguage(NORWEGIAN_LANGUAGE);
          break;
        default:
          m_licenseProtector.SetLanguage(ENGLISH_LANGUAGE);
          break;
      }
    }

    #endregion

    #region Helper methods

    /// <summary>
    /// Defines the customer value.
    /// </summary>
    public string UserName
    {
      get
      {
        return m_licenseProtector.GetCustomer();
      }

      set
      {
        // Written with an empty module name. Any status other than the enum's zero value is turned
        // into a LicenseException.
        LPStatusEXE312 result = m_licenseProtector.SetVal(string.Empty, MODULE_USER_NAME_VALUE_TOKEN, value);
        if (result != default(LPStatusEXE312))
        {
          throw new LicenseException(DecodeStandardReturnCode(result));
        }
      }
    }

    /// <summary>
    /// Decodifies return code for standard methods
    /// </summary>
    /// <param name="resultCode">The result returned from Standard functions</param>
    /// <returns>Formatted message</returns>
    private string DecodeStandardReturnCode(LPStatusEXE312 resultCode)
    {
      // The template receives the code as an invariant-culture integer in {0} and the engine's
      // text in {1}. For example, status 5 is formatted as "5" whatever the current locale.
      return string.Format(ENGINE_ERROR_FORMAT, ((int)resultCode).ToString(CultureInfo.InvariantCulture), m_licenseProtector.GetErrorMessage(resultCode));
    }

    /// <summary>
    /// Gets type of the module.
    /// </summary>
    /// <param name="moduleName">Module to get information for.</param>
    /// <returns>Type of the module.</returns>
    public string GetModuleTypeValue(string moduleName)
    {
      // Returned as the raw engine string, without parsing.
      return m_licenseProtector.GetVal(moduleName, MODULE_TYPE_VALUE_TOKEN);
    }

    /// <summary>
    /// Gets number of concurrent users in the module.
    /// </summary>
    /// <param name="moduleName">Module to get information for.</param>
    /// <returns>Describes number of authorized concurrent users in the module.</returns>
    public string GetModuleValue(string moduleName)
    {
      // Returned as a string, not a number; callers must parse it themselves.
      return m_licenseProtector.GetVal(moduleName, MODULE_TOTAL_LICENSES_VALUE_TOKEN);
    }

    /// <summary>
    /// Gets serial number of the module.
    /// </summary>
    /// <param name="moduleName">Module to get information for.</param>
    /// <returns>Serial number of the module.</returns>
    public string GetSerialNumber(string moduleName)
    {
      // Keys are separated by ';' and the first non-empty entry wins. Example: "AAAAA;BBBBB" gives
      // "AAAAA", while ";;" or null gives an empty string.
      var keys = m_licenseProtector.GetVal(moduleName, MODULE_KEYS_VALUE_TOKEN);

      if (string.IsNullOrEmpty(keys))
      {
        return string.Empty;
      }

      var serialKeys = keys.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
      if (serialKeys.Length == 0)
      {
        return string.Empty;
      }

      return serialKeys[0];
    }

    /// <summary>
    /// Sets information for contact dialog so that new license information manager does not popup it.
    /// </summary>
    public void SetDefaultHelpBinding()
    {
      // All seven help fields are deliberately empty.
      m_licenseProtector.SetRegisterHelp(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Determines whether license file contains information about the module.
    /// </summary>
    /// <param name="moduleName">Module to test information existence for.</param>
    /// <returns>True if the module is contained in the license. False otherwise.</returns>
    public bool IsModuleExist(string moduleName)
    {
      // A module counts as present when the engine returns a non-empty name for it.
      string module = m_licenseProtector.ModuleName(moduleName);
      return !string.IsNullOrEmpty(module);
    }

    /// <summary>
    /// Gets a value indicatingwhether license has been tampered.
    /// </summary>
    public bool IsLicenceTampered
    {
      get
      {
        // Either a changed licence or a changed system date counts as tampering.
        return m_licenseProtector.LicenceTampered || m_licenseProtector.SysdateChanged;
      }
    }

    /// <summary>
    /// Determines whether license is time limited or not.
    /// </summary>
    /// <param name="moduleName">Module to test vblue for.</param>
    /// <returns>Whether license is time limited or not.</returns>
    public bool IsTimeLimited(string moduleName)
    {
      // The licence is time limited when it has a positive day count, or when its expiry date is
      // later than the fixed cutoff. Expiry dates at or before the cutoff are treated as unset.
      return m_licenseProtector.NoOfDays(moduleName) > 0 || m_licenseProtector.ExpiredOn(moduleName) > new DateTime(2000, 1, 1);
    }

    #endregion
  }
}
