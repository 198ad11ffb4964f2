/*
 * Checks a license at a single location for the HE file-model module. Initialize records which of
 * the local, concurrent and HE modules the opened license file contains. Every module request then
 * goes to the nested LicenseValidator, which uses these flags. The validator checks the demo
 * module first, then takes a concurrent path or a local path, and marks a valid result as demo
 * when the demo check asks for it. When no path yields a token, it returns a forbidding token, so
 * a request never gets null from the validator. Initialize must run before any request, because
 * the validator reads the recorded structure.
 */
namespace Fog.Evdania.Application.License {

    using FOG.Interfaces;
    using FOG.License;
    using FOGMainExtensionLib;

    internal sealed class HeIndividualLicenseChecker: BaseIndividualLicenseChecker {
        #region Associated data

        private const string PROJECT_NAME = "FOG HE";
            
        /// <summary>
        /// Module names looked up in the license file: the concurrent-count module, the local
        /// module, the demo module used as the main module, the HE file-model module, and the
        /// customer number read by GetLicenseVersion.
        /// </summary>
        private const string CONCURRENT_MODULE_NAME = "CU1000";
        private const string LOCAL_MODULE_NAME = "G1000";
        private const string DEMO_MODULE_NAME = "D1000";
        private const string HE_MODULE_NAME = "M0001";
        private const string CUSTOMER_NUMBER_MODULE_NAME = "I9001";

        #endregion

        #region Fields

        /// <summary>
        /// Null until Initialize runs; it is replaced on every Initialize call.
        /// </summary>
        private HeLicenseFileStructure m_licenseFileStructure;

        private readonly LicenseValidator m_licenseValidator;

        #endregion

        #region Constructors

        /// <summary>
        /// The module list is built before the validator that reads it is created.
        /// </summary>
        public HeIndividualLicenseChecker(LicenseLocation location) : base(location) {
            InitializeModuleList();
            m_licenseValidator = new LicenseValidator(this);
        }

        public HeIndividualLicenseChecker() : this(LicenseLocation.Machine) {}
        #endregion

        
        /// <summary>
        /// Replaces the protector whose user name GetLicenseVersion reads.
        /// </summary>
        internal void SetProtectorForTest(IFogLicenseProtector licenseProtector) { m_licenseProtector = licenseProtector; }

        /// <summary>
        /// FileModel is the only module type this checker registers, mapped to the HE module name.
        /// </summary>
        private void InitializeModuleList() {
            m_modules = new LicenseModuleCollection();
            m_modules.Add(
                new LicenseModule(
                    LicenseModuleType.FileModel,
                    HE_MODULE_NAME
                    )
            );
        }



        #region Provide access to license file components

        /// <summary>
        /// When the file did not open, all three flags are false. The validator then skips the
        /// local and concurrent paths and falls back to a forbidding token.
        /// </summary>
        public override void Initialize(LicenseLanguage language, string licenseFilePath) {
            base.Initialize(language, licenseFilePath);

            // Warning! Must be performed only after successful opening of license file.

            m_licenseFileStructure = !IsOpenedSuccessfully
                ? new HeLicenseFileStructure {
                    HasLocalModule = false,
                    HasConcurrentModule = false,
                    HasHeModule = false,
                }
                : new HeLicenseFileStructure {
                    HasLocalModule = IsModuleExist(LOCAL_MODULE_NAME),
                    HasConcurrentModule = IsModuleExist(CONCURRENT_MODULE_NAME),
                    HasHeModule = IsModuleExist(HE_MODULE_NAME),
                };
        }

        #endregion

        #region Override abstract functional methods

        /// <summary>
        /// Only network tokens are handed to the base class; for any other location the call
        /// returns at once. Errors while stopping are swallowed so that releasing a license never
        /// throws.
        /// </summary>
        public override void StopLicense(ILicenseToken token) {
            try {
                // Stop Concurrent Licensing
                if (token.Location != LicenseLocation.Network)
                    return;

                base.StopLicense(token);
            } catch {
                // ignore any errors from stop licensing
            }
        }


        protected override ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType) {
            return m_licenseValidator.RequestLicense(moduleType);
        }

        /// <summary>
        /// Activation is set up for email registration only.
        /// </summary>
        protected override ProductActivationSettings ConstructActivationSettings()
        {
            return new ProductActivationSettings
            {
                ProductName = Properties.Resources.MODULE_HE_PRODUCT_NAME,
                ManufacturerName = Properties.Resources.MODULE_HE_PRODUCT_MANUFACTURER,
                ActivationEmailAddress = "activation@vendor.example",
                ActivationEmailSubject = Properties.Resources.MODULE_HE_ACTIVATION_E_MAIL_SUBJECT,
                ActivationEmailAdditionalText = Properties.Resources.MODULE_HE_ACTIVATION_E_MAIL_ADDITION,
                DefaultRegistrationType = RegistrationType.Email,
                SupportedRegistrationTypes = new RegistrationType[] { RegistrationType.Email },
                WebHelpUrl = "http://www.vendor.example/Home.htm",
                WebShopUrl = "http://www.vendor.example/Home.htm",
                CompanyLogoFilePath = "",
                CopyProtectionSwitchOnKey = null
            };
        }

        #endregion

        protected override IKeyholder CreateKeyholder() {
            return new HeKeyHolder();
        }

        /// <summary>
        /// The demo module name serves as the main module.
        /// </summary>
        protected override string MainModuleName {
            get { return DEMO_MODULE_NAME; }
        }
        protected override string ProjectName {
            get { return PROJECT_NAME; }
        }

        /// <summary>
        /// Gets the type of the license.
        /// </summary>
        /// <returns>
        /// The license type.
        /// </returns>
        public override string GetLicenseVersion()
        {
            // For customer number "123" and user "abc" the result is "123 - abc".
            string licenseNumber = GetModuleValue(CUSTOMER_NUMBER_MODULE_NAME);
            string userName = m_licenseProtector.UserName;
            return string.Format("{0} - {1}", licenseNumber, userName);
        }


        /// <summary>
        /// Carries out the module request for its owning checker, using the checker's module flags,
        /// token factory and validation calls.
        /// </summary>
        private class LicenseValidator {
            private HeIndividualLicenseChecker LicenseChecker { get; set; }

            public LicenseValidator(HeIndividualLicenseChecker licenseChecker) {
                LicenseChecker = licenseChecker;
            }


            public ILicenseToken RequestLicense(LicenseModuleType moduleType) {
                // Returns at once when the demo token is deactivated, tampered with or expired;
                // otherwise it only decides whether demo mode applies.
                if (TryCreateDemoLicenseToken(moduleType, out var demoMode, out var result))
                    return result;

                ILicenseToken localToken = null;
                // The local token stays null when the file has no local module.
                if (LicenseChecker.m_licenseFileStructure.HasLocalModule)
                    localToken = ValidateModuleForLicensedApplication(moduleType, LOCAL_MODULE_NAME);
                // A deactivated or tampered local token ends the request with that token.
                if (IsTokenCriticallyInvalid(localToken)) {
                    return localToken;
                }

                var resultantToken = RequestModuleLicense(moduleType, localToken);

                // RequestModuleLicense validates again on the local path, so a valid local token
                // is no longer needed here.
                DisposeIfNeeded(localToken);

                EnableDemoMode(demoMode, resultantToken);

                // Null comes back only when there is no concurrent count and no local token, for
                // example when the file has no local module.
                return resultantToken ?? TokenFactory.CreateForbiddingToken(
                    new FOG.License.Checkers.LicenseTokenDefinition(moduleType));
            }

            private bool TryCreateDemoLicenseToken(LicenseModuleType moduleType, out bool demoMode, out ILicenseToken result) {
                result = null;

                using (var demoLicenseToken = CreateDemoModeLicense(moduleType)) {
                    // Demo mode applies when no demo token is produced or the token reports demo
                    // mode.
                    demoMode = demoLicenseToken == null || demoLicenseToken.IsDemoMode;
                    if (IsTokenCriticallyInvalid(demoLicenseToken) || IsTokenExpired(demoLicenseToken)) {
                        result = demoLicenseToken;
                        return true;
                    }
                }
                return false;
            }

            private ILicenseToken CreateDemoModeLicense(LicenseModuleType moduleType) {
                return ValidateModuleForLicensedApplication(moduleType, DEMO_MODULE_NAME);
            }

            /// <summary>
            /// A null token is never critical; otherwise the token must be disallowed and either
            /// deactivated by the user or tampered with.
            /// </summary>
            private bool IsTokenCriticallyInvalid(ILicenseToken licenseToken)
            {
                return licenseToken != null
                       && !licenseToken.Allowed
                       && (((ILicenseTokenDetails)licenseToken).IsUserDeactivated || ((ILicenseTokenDetails)licenseToken).IsTampered);
            }

            private bool IsTokenExpired(ILicenseToken licenseToken)
            {
                return licenseToken != null
                       && !licenseToken.Allowed
                       && ((ILicenseTokenDetails)licenseToken).IsExpired;
            }

            /// <summary>
            /// With a concurrent count above zero, both the concurrent module and the module itself
            /// must validate. The concurrent module is then recorded as a constituting module of
            /// the result. Otherwise a valid local token leads to a fresh validation of the
            /// module's internal name.
            /// </summary>
            private ILicenseToken RequestModuleLicense(LicenseModuleType moduleType, ILicenseToken localToken)
            {
                int concurrentCount = RetrieveConcurrentLicensesCount(moduleType);
                LicenseModule localModule = LicenseChecker.LocateModuleDescription(moduleType);

                if (concurrentCount > 0)
                {
                    var concurrentLicenseToken = ValidateModuleForLicensedApplication(moduleType,
                                                                                      CONCURRENT_MODULE_NAME);
                    // The forbidding token carries the description from the failed concurrent
                    // token.
                    if (!IsTokenValid(concurrentLicenseToken))
                        return TokenFactory.CreateForbiddingToken(new FOG.License.Checkers.LicenseTokenDefinition(moduleType)
                        {
                            Description = concurrentLicenseToken.LicenseDescription
                        });

                    var resultToken =
                        ValidateModuleForLicensedApplication(moduleType, localModule.InternalModuleName);
                    if (!IsTokenValid(resultToken))
                    {
                        // The concurrent token is disposed only on failure; on success its name is
                        // attached to the result.
                        concurrentLicenseToken.Dispose();
                        return TokenFactory.CreateForbiddingToken(new FOG.License.Checkers.LicenseTokenDefinition(moduleType)
                        {
                            Description = resultToken.LicenseDescription
                        });
                    }

                    ((ILicenseTokenDependencies)resultToken).AddConstitutingModuleName(concurrentLicenseToken.InternalModuleName);
                    return resultToken;
                }

                if (IsTokenValid(localToken))
                {
                    if (IsLicenseFileOnOtherServer())
                    {
                        return TokenFactory.CreateInvalidLicenseFileToken(new FOG.License.Checkers.LicenseTokenDefinition(moduleType));
                    }

                    return ValidateModuleForLicensedApplication(moduleType, localModule.InternalModuleName);
                }

                // An invalid or null local token is returned unchanged.
                return localToken; // was not acquired
            }

            private int RetrieveConcurrentLicensesCount(LicenseModuleType moduleType)
            {
                int concurrentCount = 0;
                // The count is read only when the file has both the concurrent module and the HE
                // module for a FileModel request; otherwise it stays 0.
                if (LicenseChecker.m_licenseFileStructure.HasConcurrentModule &&
                    LicenseChecker.m_licenseFileStructure.HasModule(moduleType))
                {
                    concurrentCount = LicenseChecker.GetConcurrentLicensesCount(moduleType, CONCURRENT_MODULE_NAME);
                }

                return concurrentCount;
            }

            private bool IsLicenseFileOnOtherServer()
            {
                // Always false, so the invalid-license-file branch above is never taken.
                return
                    false; // we do not support concurrent license with network license locations, therefore always allow to validate license
            }

            private FOG.License.Checkers.LicenseTokenFactory TokenFactory {
                get { return LicenseChecker.TokenFactory; }
            }

            /// <summary>
            /// Demo mode is applied only to a valid token and only when the demo check asked for
            /// it.
            /// </summary>
            private void EnableDemoMode(bool demoMode, ILicenseToken resultantToken)
            {
                if (!IsTokenValid(resultantToken))
                    return;

                if (demoMode == false)
                    return;

                TokenFactory.EnableDemoMode(resultantToken);
            }

            private bool IsTokenValid(ILicenseToken resultantToken) {
                return LicenseChecker.IsTokenValid(resultantToken);
            }

            private void DisposeIfNeeded(ILicenseToken localToken) {
                if (IsTokenValid(localToken)) {
                    localToken.Dispose();
                }
            }

            private ILicenseToken ValidateModuleForLicensedApplication(LicenseModuleType moduleType, string moduleName) {
                return LicenseChecker.ValidateModuleForLicensedApplication(moduleType, moduleName);
            }

        }
        #region Private helpers

        #region Nested

        /// <summary>
        /// HasModule is true only for FileModel and only when the HE module was found.
        /// </summary>
        private class HeLicenseFileStructure
        {
            public bool HasConcurrentModule { get; set; }
            public bool HasLocalModule { get; set; }
            public bool HasHeModule { get; set; }

            public bool HasModule(LicenseModuleType moduleType)
            {
                return moduleType == LicenseModuleType.FileModel
                    ? HasHeModule
                    : false;
            }
        }

        #endregion

        #endregion
    }
}
