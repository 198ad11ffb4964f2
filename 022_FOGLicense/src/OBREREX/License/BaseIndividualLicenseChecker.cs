/*
 * Wraps a native license protector to open a license file, validate individual modules and hand
 * out license tokens. Initialize sets the GUI language, builds activation settings and opens the
 * file; the opening status is stored and checked by every later module request. A derived class
 * supplies the read key through CreateKeyholder and resolves module types in
 * RequestValidModuleLicenseUnsafe, usually via ValidateModuleForLicensedApplication. Tokens come
 * from a shared LicenseTokenFactory, and tracked concurrent seats are released again through
 * StopLicense. Activation keys can be applied directly, and activation requests can be composed as
 * an e-mail that is previewed or handed to a mailer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using LicProtector;
using FOG.Interfaces;
using FOG.License.Checkers;
using FOG.License.Properties;
using FOGMainExtensionLib;
namespace FOG.License
{
    public abstract class BaseIndividualLicenseChecker : IIndividualLicenseChecker, ILocationDependentLicenseChecker, ILicenseChecker, ILicenseActivator
    {
        #region Class definitions
        /// <summary>
        /// Activation settings that a derived class supplies through ConstructActivationSettings.
        /// The optional switch-on key is stored in a SecureString and is only turned back into
        /// plain text while ApplyKey uses it.
        /// </summary>
        protected class ProductActivationSettings : IKeyConcerned, IProductActivationSettings
        {
            public string ProductName { get; set; }

            public string ManufacturerName { get; set; }

            public string ActivationEmailAddress { get; set; }

            public string ActivationEmailSubject { get; set; }

            public string ActivationEmailAdditionalText { get; set; }
            public RegistrationType DefaultRegistrationType { get; set; }

            public RegistrationType[] SupportedRegistrationTypes { get; set; }

            public string WebShopUrl { get; set; }

            public string WebHelpUrl { get; set; }

            public string CompanyLogoFilePath { get; set; }

            public System.Security.SecureString CopyProtectionSwitchOnKey { get; set; }
            
            // IProductActivationSettings members
            public bool HasCopyProtectionOnKey
            {
                // A key counts as present only when it is non-null and non-empty, so ApplyKey with
                // an empty string leaves this false.
                get { return (CopyProtectionSwitchOnKey != null) && (CopyProtectionSwitchOnKey.Length > 0); }
            }

            public bool CanUseOnlineActivation
            {
                // A null SupportedRegistrationTypes array means that no activation kind is
                // supported, so this returns false instead of throwing.
                get { return SupportedRegistrationTypes != null && SupportedRegistrationTypes.Contains(RegistrationType.Online); }
            }

            public bool CanUseEmailActivation
            {
                get { return SupportedRegistrationTypes != null && SupportedRegistrationTypes.Contains(RegistrationType.Email); }
            }
            /// <summary>
            /// Maps the default registration type to a numeric code: Email gives 1 and Online gives
            /// 0. Any other value throws, so settings must default to one of these two types.
            /// </summary>
            public int GetDefaultActivationCode()
            {
                if (DefaultRegistrationType == RegistrationType.Email)
                    return 1;
                else if (DefaultRegistrationType == RegistrationType.Online)
                    return 0;
                else
                    throw new Exception(Resources.INVALID_ACTIVATION_TYPE);
            }

            public void ApplyKey(string key)
            {
                // A null or empty key clears any stored key instead of storing an empty
                // SecureString.
                if (string.IsNullOrEmpty(key))
                {
                    CopyProtectionSwitchOnKey = null;
                    return;
                }
                CopyProtectionSwitchOnKey = new SecureString();
                foreach (char chr in key)
                    CopyProtectionSwitchOnKey.AppendChar(chr);
            }
        }

        /// <summary>
        /// Carries the path, read key and reading mode that PrepareLicenseFileForReading needs. The
        /// read key is filled through IKeyConcerned.ApplyKey by the derived class's keyholder.
        /// </summary>
        public class LicenseFileReadingParameters : IKeyConcerned
        {
            /// <summary>
            /// Points to the license file
            /// </summary>
            public string FilePath { get; set; }
            /// <summary>
            /// At first read key has to be applied
            /// </summary>
            public SecureString ReadKey { get; set; }
            public bool AdvancedReading { get; set; }

            /// <summary>
            /// Returns an unmanaged BSTR copy of ReadKey. Each pointer must be passed to
            /// ReleasePointerToReadKey, which zeroes the memory before freeing it.
            /// </summary>
            public IntPtr CreatePointerToReadKey()
            {
                return Marshal.SecureStringToBSTR(ReadKey);
            }
            public void ReleasePointerToReadKey(IntPtr ptrReadKey)
            {
                Marshal.ZeroFreeBSTR(ptrReadKey);
            }

            public void ApplyKey(string key)
            {
                if (string.IsNullOrEmpty(key))
                {
                    ReadKey = null;
                    return;
                }
                ReadKey = new SecureString();
                foreach (char chr in key)
                    ReadKey.AppendChar(chr);
            }
        }
        #endregion

        #region Constants

        /// <summary>
        /// Module type codes returned by GetModuleTypeValue: a yes/no module that is further
        /// checked with ValidateYes, and a concurrent (seat-counted) module.
        /// </summary>
        private const string YES_NO_MODULE_TYPE_STRING = "Y";
        private const string CONCURRENT_MODULE_TYPE_STRING = "R";
        /// <summary>
        /// Key type value that marks an unlock key; applying such a key also triggers applying the
        /// copy-protection switch-on key.
        /// </summary>
        private const int UNLOCK_KEY_CODE_TYPE = 1;

        private const string E_MAIL_SENDER_APPLICATION = "ObrerexEmailSender.exe";
        #endregion

        #region Fields

        /// <summary>
        /// Provides interface for the license function-calls
        /// </summary>
        protected IFogLicenseProtector m_licenseProtector;

        /// <summary>
        /// Set by Initialize; ApplyKey reads its switch-on key, so Initialize must run before keys
        /// are applied.
        /// </summary>
        protected ProductActivationSettings m_activationSettings;
        /// <summary>
        /// Contains result of license file opening
        /// </summary>
        protected LicProtector.LPStatusEXE312 m_licenseFileOpeningResult;

        /// <summary>
        /// Lookup from module type to module description; a null entry means that this checker does
        /// not handle that module type.
        /// </summary>
        protected LicenseModuleCollection m_modules;

        #endregion

        #region Constructors
        protected BaseIndividualLicenseChecker(LicenseLocation location)
        {
            LicenseLocation = location;
            m_licenseProtector = new FogLicenseProtector();
            // The factory keeps a reference to this checker so that it can decode error codes and
            // give tracked tokens an owner for StopLicense.
            TokenFactory = new LicenseTokenFactory(this);
        }
        protected BaseIndividualLicenseChecker()
            : this(LicenseLocation.Undefined)
        { }
        #endregion

        #region Public Methods

        /// <summary>
        /// Opens and reads the license file
        /// </summary>
        /// <param name="language">Desired language for automaticly generated messages</param>
        public virtual void Initialize(LicenseLanguage language, string licenseFilePath)
        {
            SetLicensingGuiLanguage(language);
            // Tamper tracking is switched off before the file is prepared; tampering is instead
            // checked per time-limited module in ValidateModuleForLicensedApplication.
            m_licenseProtector.KeepTrackOfTampering = false;
            m_activationSettings = ConstructActivationSettings();
            SetAndOpenLicenseFile(licenseFilePath);
        }

        public void ChangeLicenseFile(string licenseFilePath)
        {
            // Sessions held on the old file are ended before the new file is prepared, so no
            // concurrent seat stays bound to the previous file.
            TerminateAllLicenseSession();
            SetAndOpenLicenseFile(licenseFilePath);
        }

        #endregion

        #region Properties

        public LicenseLocation LicenseLocation
        {
            get;
            private set;
        }

        protected LicenseTokenFactory TokenFactory
        {
            get;
            private set;
        }

        /// <summary>
        /// True if we want to take advantage of "second date" - time limiting capabilities provided by 
        /// the License Protector
        /// </summary>
        protected bool AdvancedReading
        {
            get;
            set;
        }

        #endregion

        #region Public methods that provide functionality for licensing

        /// <summary>
        /// Never throws for a failed request: LicenseException messages and other exceptions are
        /// both turned into forbidding tokens whose description explains the cause. Callers check
        /// token.Allowed and dispose the token to release concurrent seats.
        /// </summary>
        public ILicenseToken RequestDisposableLicense(LicenseModuleType moduleType)
        {
            try
            {
                return RequestLicenseUnsafe(moduleType);
            }
            catch (LicenseException exc)
            {
                LicenseTokenDefinition definition = new LicenseTokenDefinition(moduleType);
                definition.Description = exc.Message;
                return TokenFactory.CreateForbiddingToken(definition);
            }
            catch (Exception exc)
            {
                LicenseTokenDefinition definition = new LicenseTokenDefinition(moduleType);
                definition.Description = Resources.GENERAL_ERROR_REQUESTING_LICENSE + exc.Message;
                return TokenFactory.CreateForbiddingToken(definition);
            }
        }

        #endregion
        #region Private and protected Methods
        #region Initialization
        private void SetAndOpenLicenseFile(string licenseFilePath)
        {
            // The path is stored before opening because PrepareLicenseReadingParameters reads it
            // from LicenseFilePath.
            LicenseFilePath = licenseFilePath;
            m_licenseFileOpeningResult = OpenLicenseFile();
        }

        #region Methods to prepare license for reading

        /// <summary>
        /// Opens usage of the license file
        /// </summary>
        protected LicProtector.LPStatusEXE312 OpenLicenseFile()
        {
            // Can throw a LicenseException when the keyholder supplies no read key; other failures
            // come back as a status code.
            LicenseFileReadingParameters readingParameters = PrepareLicenseReadingParameters();
            return PrepareLicenseFileForReading(readingParameters);
        }

        /// <summary>
        /// Use these parameters to prepare license file for reading
        /// </summary>
        /// <param name="readingParameters">License file reading parameters</param>
        /// <returns>Prepare result code</returns>
        private LicProtector.LPStatusEXE312 PrepareLicenseFileForReading(LicenseFileReadingParameters readingParameters)
        {
            // The read key exists as a plain managed string only for the Prepare call, and the
            // BSTR is zeroed and freed straight afterwards.
            IntPtr ptrReadKey = readingParameters.CreatePointerToReadKey();
            LicProtector.LPStatusEXE312 result;
            // Prepare license file for further interaction
            if (readingParameters.AdvancedReading)
                result = m_licenseProtector.PrepareAdvanced(readingParameters.FilePath, Marshal.PtrToStringBSTR(ptrReadKey));
            else
                result = m_licenseProtector.Prepare(readingParameters.FilePath, Marshal.PtrToStringBSTR(ptrReadKey));
            readingParameters.ReleasePointerToReadKey(ptrReadKey);
            return result;
        }

        /// <summary>
        /// Builds reading parameters from the current AdvancedReading and LicenseFilePath values,
        /// then lets the derived class's keyholder inject the read key. A missing or empty key
        /// stops opening with a LicenseException.
        /// </summary>
        public LicenseFileReadingParameters PrepareLicenseReadingParameters()
        {
            LicenseFileReadingParameters readingParameters = new LicenseFileReadingParameters()
            {
                AdvancedReading = AdvancedReading,
                FilePath = LicenseFilePath
            };

            IKeyholder keyholder = CreateKeyholder();
            keyholder.ApplyKey(readingParameters);
            if (readingParameters.ReadKey == null || readingParameters.ReadKey.Length == 0)
                throw new LicenseException(FOG.License.Properties.Resources.READ_KEY_IS_NOT_AVAILABLE);

            return readingParameters;
        }
       
        #endregion
        #endregion

        public string DecodeStandardReturnCode(LicProtector.LPStatusEXE312 resultCode)
        {
            return m_licenseProtector.GetErrorMessage(resultCode);
        }

        #region Methods - License request handlers

        /// <summary>
        /// Free modules are always allowed locally without touching the license file. Other modules
        /// are forbidden when the file failed to open or the type has no description, and the token
        /// then carries the file-opening status as its error code. Only in the remaining cases does
        /// the derived class decide.
        /// </summary>
        private ILicenseToken RequestLicenseUnsafe(LicenseModuleType moduleType)
        {
            if (moduleType == LicenseModuleType.Free)
            {
                LicenseTokenDefinition definition = new LicenseTokenDefinition(moduleType);
                definition.LicenseLocation = LicenseLocation.Local;
                return TokenFactory.CreateAllowedToken(definition);
            }

            bool isInvalidModuleType = IsInvalidModuleType(moduleType);
            if (!IsOpenedSuccessfully || isInvalidModuleType)
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), m_licenseFileOpeningResult);

            return RequestValidModuleLicenseUnsafe(moduleType);
        }

        /// <summary>
        /// Like LocateModuleDescription, but an unsupported type raises a LicenseException instead
        /// of returning null.
        /// </summary>
        protected LicenseModule LocateAndValidateModuleDescription(LicenseModuleType moduleType)
        {
            LicenseModule module = LocateModuleDescription(moduleType);
            if (module == null)
                throw new LicenseException(Resources.MODULE_IS_NOT_SUPPORTED);
            return module;
        }

        /// <summary>
        /// Virtual so that a derived class can resolve module types in another way;
        /// HandlesModuleType and IsInvalidModuleType both depend on it.
        /// </summary>
        protected virtual LicenseModule LocateModuleDescription(LicenseModuleType moduleType)
        {
            return m_modules[moduleType];
        }

        protected bool IsInvalidModuleType(LicenseModuleType moduleType)
        {
            return LocateModuleDescription(moduleType) == null;
        }

        protected bool IsOpenedSuccessfully
        {
            get { return m_licenseFileOpeningResult == LicProtector.LPStatusEXE312.SUCCESSFUL; }
        }

        protected bool IsTokenValid(ILicenseToken token)
        {
            return (token != null && token.Allowed);
        }

        protected abstract ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType);

        #endregion

        #region Methods - License Request support

        /// <summary>
        /// Validates one named module and turns the result into a token. Statuses other than
        /// SUCCESSFUL and DEMO are forbidden with that status. A time-limited module in a tampered
        /// file is forbidden with the custom tampered code. A yes/no module whose ValidateYes
        /// reports CB_NOT_ACTIVE is forbidden with a description. A concurrent module is marked for
        /// tracking so that disposing its token releases the seat. The remaining results become
        /// demo or allowed tokens.
        /// </summary>
        protected ILicenseToken ValidateModuleForLicensedApplication(LicenseModuleType moduleType, string moduleName)
        {
            LicProtector.LPStatusEXE312 result = m_licenseProtector.Validate(moduleName);

            LicenseTokenDefinition definition = new LicenseTokenDefinition(moduleType, moduleName)
            {
                LicenseLocation = LicenseLocation.Local
            };

            if ((result != LicProtector.LPStatusEXE312.SUCCESSFUL) && (result != LicProtector.LPStatusEXE312.DEMO))
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), result);

            // The tamper check is applied only to time-limited modules, and the custom code makes
            // the resulting token report IsTampered.
            if (IsModuleTimeLimited(moduleName) && IsLicenseTempered())
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType),
                    (LicProtector.LPStatusEXE312)LicenseTokenFactory.CUSTOM_ERROR_TAMPERED);

            string moduleTypeString = GetModuleTypeValue(moduleName);
            if (moduleTypeString == YES_NO_MODULE_TYPE_STRING)
            {
                // For yes/no modules, passing Validate is not enough: the module must also be
                // switched on, and CB_NOT_ACTIVE forbids it.
                if (m_licenseProtector.ValidateYes(moduleName) == LicProtector.LPStatusEXE312.CB_NOT_ACTIVE)
                {
                    definition.Description = Resources.MODULE_IS_NOT_ACCESSIBLE;
                    return TokenFactory.CreateForbiddingToken(definition);
                }
            }
            else if (moduleTypeString == CONCURRENT_MODULE_TYPE_STRING)
            {
                definition.LicenseLocation = LicenseLocation.ConcurrentLocation;
                // Tracking gives the token an owner, so Dispose calls StopLicense and
                // StopConcurrentUsage frees the seat.
                definition.KeepTrackOfThisLicense = true;
            }

            bool isDemoMode = (result == LicProtector.LPStatusEXE312.DEMO);
            if (isDemoMode)
                return TokenFactory.CreateDemoToken(definition);
            else
                return TokenFactory.CreateAllowedToken(definition);
        }

        // Requests the ammount of seats for concurrent license
        protected int GetConcurrentLicensesCount(LicenseModuleType moduleType, string moduleName)
        {
            // Only concurrent modules store a seat count in their value; any other type throws.
            string moduleTypeString = GetModuleTypeValue(moduleName);
            if (moduleTypeString != CONCURRENT_MODULE_TYPE_STRING)
                throw new LicenseException("This method is applicable to concurrent licenses only");

            string value = GetModuleValue(moduleName);
            // A value that does not parse yields 0: "5" gives 5, while "abc" or an empty value
            // gives 0.
            Int32.TryParse(value, out int retVal);
            return retVal;
        }

        /// <summary>
        /// Using this function you can determine if the license file has been tampered
        /// </summary>
        /// <returns>True if license file has been tampered</returns>
        protected bool IsLicenseTempered()
        {
            return m_licenseProtector.IsLicenceTampered;
        }

        /// <summary>
        /// Checks if the module is time limited (Second date)
        /// </summary>
        protected bool IsModuleTimeLimited(string moduleName)
        {
            return m_licenseProtector.IsTimeLimited(moduleName);
        }

        #endregion
        #endregion
        #region Property - Path to the license file
        public string LicenseFilePath
        {
            get;
            protected set;
        }

        #endregion

        #region Methods and properties for License session handling
        /// <summary>
        /// Releases the token's own module and any constituting modules if they are concurrent. All
        /// exceptions are swallowed, so disposing a token never throws from here.
        /// </summary>
        public virtual void StopLicense(ILicenseToken token)
        {
            try
            {
                ReleaseModuleIfConcurrent(token.InternalModuleName);
                ReleaseAdditionalDependencies(token);
            }
            catch
            {
                // ignored
            }
        }

        private void ReleaseModuleIfConcurrent(string moduleName)
        {
            // Tokens built without a module name, such as forbidding tokens, have nothing to
            // release.
            if (string.IsNullOrEmpty(moduleName))
                return;
            string moduleTypeString = GetModuleTypeValue(moduleName);
            if (moduleTypeString == CONCURRENT_MODULE_TYPE_STRING)
                m_licenseProtector.StopConcurrentUsage(moduleName);
        }

        private void ReleaseAdditionalDependencies(ILicenseToken token)
        {
            // Only tokens that implement ILicenseTokenDependencies list further modules; any other
            // token skips this step.
            ILicenseTokenDependencies dependentToken = token as ILicenseTokenDependencies;
            if (dependentToken != null)
                foreach (string moduleName in dependentToken.ConstitutingModuleNames)
                    ReleaseModuleIfConcurrent(moduleName);
        }
        public void TerminateAllLicenseSession()
        {
            m_licenseProtector.TerminateAllLicenseSession();
        }
        #endregion
        
        #region Methods and Properties for License Viewer Window

        public virtual void ShowLicenseViewer(IWin32Window parentWindow)
        {
            // The viewer needs a successfully opened file; otherwise the stored opening status is
            // decoded into the exception message.
            if (!IsOpenedSuccessfully)
                throw new LicenseException(DecodeStandardReturnCode(m_licenseFileOpeningResult));

            LPStatusEXE312 viewerResult = m_licenseProtector.ShowLicenseViewer();
            if (viewerResult != LPStatusEXE312.SUCCESSFUL)
                throw new LicenseException(DecodeStandardReturnCode(viewerResult));
        }
        #endregion

        #region Methods and Properties for Code Entry Window

        /// <summary>
        /// Wraps any protector failure in a LicenseException, with the original exception kept as
        /// the inner exception.
        /// </summary>
        public bool IsKeyValid(string activationKey)
        {
            try
            {
                return m_licenseProtector.IsKeyValid(activationKey);
            }
            catch (Exception exc)
            {
                throw new LicenseException(Resources.CANT_VALIDATE_KEY, exc);
            }
        }
        /// <summary>
        /// Applies an activation key, using the invisible path when the protector says the key must
        /// be hidden. SUCCESSFUL and SKEY_APPLIED both count as success, and any other status
        /// throws with its decoded message. After an unlock key, the configured switch-on key is
        /// applied as well.
        /// </summary>
        public void ApplyKey(string activationKey)
        {
            bool isAutoHiddenKey = m_licenseProtector.IsKeyMustBeHidden(activationKey);

            LicProtector.LPStatusEXE312 result = isAutoHiddenKey ? m_licenseProtector.ApplyInvisibleKey(activationKey) :
                                                                   m_licenseProtector.ApplyActivationKey(activationKey);

            if ((result != LicProtector.LPStatusEXE312.SUCCESSFUL)
                && (result != LicProtector.LPStatusEXE312.SKEY_APPLIED))
                throw new LicenseException(DecodeStandardReturnCode(result));

            // This code is for the kind of copy protection that disables usage of certain feature by default, until
            // a magical key is applied
            if (m_licenseProtector.GetKeyType(activationKey) == UNLOCK_KEY_CODE_TYPE)
            {
                // The switch-on key is applied only when one is configured; with no key the
                // pointer stays zero, and neither the apply nor the free step runs.
                IntPtr ptrSwitchOnKey = IntPtr.Zero;
                if ((m_activationSettings.CopyProtectionSwitchOnKey != null) &&
                    (m_activationSettings.CopyProtectionSwitchOnKey.Length > 0))
                    ptrSwitchOnKey = Marshal.SecureStringToBSTR(m_activationSettings.CopyProtectionSwitchOnKey);
                if (ptrSwitchOnKey != IntPtr.Zero)
                    m_licenseProtector.ApplyInvisibleKey(Marshal.PtrToStringBSTR(ptrSwitchOnKey));
                if (ptrSwitchOnKey != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(ptrSwitchOnKey);
            }
        }
        #endregion

        #region Methods to send activation messages
        /// <summary>
        /// Requests activation of the main module; RequestModuleActivation does the same for a
        /// single module and throws when its type is unsupported.
        /// </summary>
        public void RequestActivation(IActivationParameters activationParameters)
        {
            RequestActivationByInternalName(activationParameters, MainModuleName);
        }

        public void RequestModuleActivation(LicenseModuleType moduleType, IActivationParameters activationParameters)
        {
            LicenseModule module = LocateAndValidateModuleDescription(moduleType);
            RequestActivationByInternalName(activationParameters, module.InternalModuleName);
        }

        /// <summary>
        /// Composes the activation e-mail: a header with the project name and current time, the
        /// user details, twelve installation codes formatted as "01: code" up to "12: code", the
        /// additional text, the project and module, a user-info placeholder and the protector's
        /// automatic block. It then either shows the message in a preview dialog or sends it. It
        /// builds fresh settings instead of using m_activationSettings.
        /// </summary>
        private void RequestActivationByInternalName(IActivationParameters activationParameters, string internalModuleName)
        {
            ProductActivationSettings setting = ConstructActivationSettings();
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(Resources.ACTIVATION_REQUEST_HEADER_TEMPLATE, ProjectName, DateTime.Now.ToString("G")).AppendLine();
            builder.AppendLine(Resources.ACTIVATION_PLEASE_DONT_CHANGE_INFO);
            builder.AppendLine(Resources.ACTIVATION_NAME + activationParameters.UserName);
            builder.AppendLine(Resources.ACTIVATION_SERIAL_NUMBER + activationParameters.SerialNumber);
            builder.AppendLine(Resources.ACTIVATION_EMAIL_ADDRESS + activationParameters.UserEmail);
            builder.AppendLine(Resources.ACTIVATION_INST_CODES);
            for (int i = 1; i <= 12; i++)
                builder.AppendFormat("{0:D2}: {1}", i,
                   m_licenseProtector.GetInstallationCode(i)).AppendLine();
            builder.AppendLine();
            builder.AppendLine(setting.ActivationEmailAdditionalText).AppendLine();
            builder.AppendFormat(Resources.ACTIVATION_PROJECT_TEMPLATE, ProjectName, internalModuleName).AppendLine();
            builder.AppendLine(Resources.ACTIVATION_USER_INFO_HEADER).AppendLine(Resources.ACTIVATION_USER_INFO_PLACEHOLDER).AppendLine();
            builder.AppendLine(Resources.ACTIVATION_AUTOMATIC_BLOCK_HEADER).AppendLine();

            string autogeneratedBlock = m_licenseProtector.GetMailActivatorBlock(activationParameters, ProjectName, internalModuleName);
            
            builder.AppendLine(autogeneratedBlock);
            string messageBody = builder.ToString();
            string subject = setting.ActivationEmailSubject;
            if (activationParameters.OpenInPreview)
            {
                PreviewMailMessage(setting.ActivationEmailAddress, subject, messageBody, 
                    activationParameters.ParentWindow);
            }
            else
            {
                SendMailMessage(setting.ActivationEmailAddress, subject, messageBody);
            }
        }

        /// <summary>
        /// Only shows the message in a modal dialog owned by the parent window; the dialog is
        /// disposed when it closes.
        /// </summary>
        private void PreviewMailMessage(string toAddress, string subject, string messageBody, IWin32Window parent)
        {
            using (EmailPreviewDialog dialog = new EmailPreviewDialog())
            {
                dialog.MailTo = toAddress;
                dialog.Subject = subject;
                dialog.Message = messageBody;
                dialog.ShowDialog(parent);
            } // eof using
        }
        /// <summary>
        /// Encodes line breaks as %0D%0A and then prefers a mailer program located beside this
        /// assembly. If that program is missing, it shell-opens a mailto string instead. Otherwise
        /// it starts the mailer with the address and the quoted subject and body as arguments.
        /// </summary>
        private void SendMailMessage(string toAddress, string subject, string messageBody)
        {
            messageBody = messageBody.Replace(Environment.NewLine, "%0D%0A");
            string assemblyFolder =
                Path.GetDirectoryName(GetType().Assembly.Location);
            string mailerPath = Path.Combine(assemblyFolder, E_MAIL_SENDER_APPLICATION);
            if (!File.Exists(mailerPath))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("mailto:" + toAddress);
                builder.Append("&subject=" + subject);
                builder.Append("&body=" + messageBody);
                Process.Start(builder.ToString());
                return;
            }
            using (Process p = new Process() {
                StartInfo = new ProcessStartInfo() {
                    FileName = mailerPath,
                    Arguments = $"{toAddress} \"{EscapeQuotes(subject)}\" \"{EscapeQuotes(messageBody)}\"",
                    UseShellExecute = true,
                    RedirectStandardOutput = false,
                }
            }) {
                p.Start();
            }
        }

        /// <summary>
        /// A null value stays null; for example, say "hi" becomes say \"hi\".
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("\"", "\\\"");
        }
        #endregion



        #region Methods and Properties to access license information

        public bool HandlesModuleType(LicenseModuleType moduleType)
        {
            return LocateModuleDescription(moduleType) != null;
        }

        /// <summary>
        /// The base checker accepts every location; derived classes can narrow this.
        /// </summary>
        public virtual bool HandlesLicenseLocation(LicenseLocation location)
        {
            return true;
        }
        #endregion

        protected void SetLicensingGuiLanguage(LicenseLanguage language)
        {
            m_licenseProtector.SetLicensingGuiLanguage(language);
        }

        #region - Methods to request values that are stored in the license file
        public string UserName
        {
            get
            {
                return m_licenseProtector.UserName;
            }
            set
            {
                m_licenseProtector.UserName = value;
            }
        }

        protected string GetModuleTypeValue(string moduleName)
        {
            return m_licenseProtector.GetModuleTypeValue(moduleName);
        }

        protected string GetModuleValue(string moduleName)
        {
            return m_licenseProtector.GetModuleValue(moduleName);
        }
       
        public string GetSerialNumber()
        {
            return m_licenseProtector.GetSerialNumber(MainModuleName);
        }
        protected bool IsModuleExist(string moduleName)
        {
            return m_licenseProtector.IsModuleExist(moduleName);
        }

        public virtual string GetLicenseVersion()
        {
            return m_licenseProtector.UserName;
        }
        #endregion
        #region Abstract methods and properties - they have to be defined in the derived class
        /// <summary>
        /// The derived class must supply the read key holder and activation settings, the main
        /// module name used for serial numbers and activation, and the project name used in
        /// activation messages.
        /// </summary>
        protected abstract IKeyholder CreateKeyholder();

        protected abstract ProductActivationSettings ConstructActivationSettings();
        protected abstract string MainModuleName { get;}
        protected abstract string ProjectName { get; } 
        #endregion
    }
}
