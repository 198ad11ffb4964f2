/*
 * Checks HE product licenses for the Extran and Epanet module types against a license file opened
 * by the base checker. Initialize records which named modules the file holds. Requests go through
 * the nested LicenseValidator, which tries the demo module first, then the local module, then a
 * concurrent or module-specific entry, and turns a missing result into a forbidding token.
 * Initialize has to run before any license request, because the validator reads the file structure
 * it builds.
 */
using System;
using FOG.Interfaces;
using FOG.License.Checkers;
using FOG.License.Properties;
using LprotectorLicenseFileOpeningResult = LicProtector.LPStatusEXE312;

namespace FOG.License
{
    public sealed class HeIndividualLicenseChecker : BaseIndividualLicenseChecker
    {
        public HeIndividualLicenseChecker(LicenseLocation location)
            : base(location)
        {
            // The module list is built before the validator exists, mapping Extran to
            // HE_MODULE_NAME and Epanet to EPANET_MODULE_NAME.
            InitializeModuleList();
            m_licenseValidator = new LicenseValidator(this);
        }

        public HeIndividualLicenseChecker()
            : this(LicenseLocation.LocalSingleUse)
        {
        }

        private void InitializeModuleList()
        {
            m_modules = new LicenseModuleCollection();
            m_modules.Add(new LicenseModule(LicenseModuleType.Extran, HE_MODULE_NAME));
            m_modules.Add(new LicenseModule(LicenseModuleType.Epanet, EPANET_MODULE_NAME));
        }

        //this method is only for test purposes
        internal void AddEpanetLicensingSupportForTest()
        {
            // Adds the Epanet entry only when the collection has none, so repeated calls add no
            // duplicate.
            if(m_modules[LicenseModuleType.Epanet] == null)
                m_modules.Add(new LicenseModule(LicenseModuleType.Epanet, EPANET_MODULE_NAME));
        }

        public override void Initialize(LicenseLanguage language, string licenseFilePath)
        {
            base.Initialize(language, licenseFilePath);
            // When the file could not be opened, every flag is false. No local or concurrent
            // module is tried later, and a request ends in a forbidding token unless the demo
            // check already returned.
            if (m_licenseFileOpeningResult != LprotectorLicenseFileOpeningResult.LlNoErr)
            {
                m_licenseFileStructure = new HeLicenseFileStructure
                                             {
                                                 HasLocalModule = false,
                                                 HasConcurrentModule = false,
                                                 HasHeModule = false,
                                                 HasEpanetModule = false
                                             };
                return;
            }
            m_licenseFileStructure = new HeLicenseFileStructure();
            m_licenseFileStructure.HasLocalModule = IsModuleExist(LOCAL_MODULE_NAME);
            m_licenseFileStructure.HasConcurrentModule = IsModuleExist(CONCURRENT_MODULE_NAME);
            m_licenseFileStructure.HasHeModule = IsModuleExist(HE_MODULE_NAME);
            m_licenseFileStructure.HasEpanetModule = IsModuleExist(EPANET_MODULE_NAME);
        }

        public override void StopLicense(ILicenseToken token)
        {
            try
            {
                // Only network concurrent tokens are handed to the base to stop; other tokens are
                // left untouched, and any exception from stopping is ignored.
                if (token.Location == LicenseLocation.NetworkConcurrent)
                {
                    base.StopLicense(token);
                }
            }
            catch { }
        }

        protected override ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType)
        {
            return m_licenseValidator.RequestLicense(moduleType);
        }

        /// <summary>
        /// Registration is by email only, which is also the default type.
        /// </summary>
        protected override ProductActivationSettings ConstructActivationSettings()
        {
            return new ProductActivationSettings
            {
                ProductName = Resources.MODULE_HE_PRODUCT_NAME,
                ManufacturerName = Resources.MODULE_HE_PRODUCT_MANUFACTURER,
                ActivationEmailAddress = "activation@vendor.example",
                ActivationEmailSubject = Resources.MODULE_HE_ACTIVATION_E_MAIL_SUBJECT,
                ActivationEmailAdditionalText = Resources.MODULE_HE_ACTIVATION_E_MAIL_ADDITION,
                DefaultRegistrationType = RegistrationType.Email,
                SupportedRegistrationTypes = new RegistrationType[] { RegistrationType.Email },
                WebHelpUrl = "http://www.vendor.example/Home.htm",
                WebShopUrl = "http://www.vendor.example/Home.htm",
                CompanyLogoFilePath = "",
                CopyProtectionSwitchOnKey = null
            };
        }

        protected override FOGMainExtensionLib.IKeyholder CreateKeyholder()
        {
            return new FOGMainExtensionLib.HeKeyHolderClass();
        }

        protected override string MainModuleName
        {
            // The demo module name serves as the main module name.
            get { return DEMO_MODULE_NAME; }
        }

        protected override string ProjectName
        {
            get { return PROJECT_NAME; }
        }

        /// <summary>
        /// Keeps the checker it serves and routes every validation through it, so results depend on
        /// that checker's opened file and on m_licenseFileStructure.
        /// </summary>
        private class LicenseValidator
        {
            public LicenseValidator(HeIndividualLicenseChecker licenseChecker)
            {
                LicenseChecker = licenseChecker;
            }

            private HeIndividualLicenseChecker LicenseChecker { get; set; }

            public ILicenseToken RequestLicense(LicenseModuleType moduleType)
            {
                bool demoMode;

                using (ILicenseToken token = ValidateModuleForLicensedApplication(moduleType, DEMO_MODULE_NAME))
                {
                    // Demo mode counts as on when no demo token came back or the token reports
                    // IsDemoMode. This flag is applied to the final token later.
                    demoMode = token == null || token.IsDemoMode;
                    // A deactivated, tampered or expired demo entry ends the request, with that
                    // token as the result.
                    if (IsTokenCriticallyInvalid(token) || IsTokenExpired(token))
                    {
                        return token;
                    }
                }
                {
                    ILicenseToken tokenByLocalModule = null;
                    // Without a local module in the file the token stays null, which
                    // IsTokenCriticallyInvalid never treats as critical.
                    if (LicenseChecker.m_licenseFileStructure.HasLocalModule)
                    {
                        tokenByLocalModule = ValidateModuleForLicensedApplication(moduleType, LOCAL_MODULE_NAME);
                    }
                    if (IsTokenCriticallyInvalid(tokenByLocalModule))
                    {
                        return tokenByLocalModule;
                    }
                    {
                        ILicenseToken moduleLicenseResultantToken = RequestModuleLicense(moduleType, tokenByLocalModule);
                        // A valid local token has only served as a gate and is disposed. An
                        // invalid one may itself be the result and is kept.
                        if (IsTokenValid(tokenByLocalModule))
                        {
                            tokenByLocalModule.Dispose();
                        }
                        if (IsTokenValid(moduleLicenseResultantToken))
                        {
                            // A valid result inherits the demo mode found in the first step.
                            if (demoMode)
                                TokenFactory.EnableDemoMode(moduleLicenseResultantToken);
                        }
                        // A null result becomes a forbidding token for the requested type. This
                        // happens, for example, when the file has neither a local module nor a
                        // usable concurrent module.
                        return moduleLicenseResultantToken ?? TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType));
                    }
                }
            }

            private bool IsTokenCriticallyInvalid(ILicenseToken licenseToken)
            {
                // Null tokens are never critical, and an allowed token is never critical even if
                // it is flagged.
                return licenseToken != null && !licenseToken.Allowed &&
                       (((ILicenseTokenDetails)licenseToken).IsUserDeactivated || ((ILicenseTokenDetails)licenseToken).IsTampered);
            }

            private bool IsTokenExpired(ILicenseToken licenseToken)
            {
                // Same shape as the critical check, but tests IsExpired instead.
                return licenseToken != null && !licenseToken.Allowed && ((ILicenseTokenDetails)licenseToken).IsExpired;
            }

            private ILicenseToken RequestModuleLicense(LicenseModuleType moduleType, ILicenseToken localToken)
            {
                int concurrentNumber = 0;
                // The concurrent count is read only when the file has both the concurrent module
                // and the entry for this module type. Otherwise it stays 0 and the local path is
                // used.
                if(LicenseChecker.m_licenseFileStructure.HasConcurrentModule && LicenseChecker.m_licenseFileStructure.HasModule(moduleType))
                {
                    concurrentNumber = LicenseChecker.GetConcurrentLicensesCount(moduleType, CONCURRENT_MODULE_NAME);
                }
                LicenseModule module = LicenseChecker.LocateModuleDescription(moduleType);
                if (concurrentNumber > 0)
                {
                    ILicenseToken tokenByConcurrentModule = ValidateModuleForLicensedApplication(moduleType, CONCURRENT_MODULE_NAME);
                    // The concurrent entry and then the module's own entry must both be valid. The
                    // forbidding token carries the description of whichever one failed.
                    if (!IsTokenValid(tokenByConcurrentModule))
                    {
                        return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType)
                                                                  {
                                                                      Description = tokenByConcurrentModule.LicenseDescription
                                                                  });
                    }

                    ILicenseToken licenseResultantToken = ValidateModuleForLicensedApplication(moduleType, module.InternalModuleName);

                    if(!IsTokenValid(licenseResultantToken))
                    {
                        tokenByConcurrentModule.Dispose();
                        return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType)
                                                                  {
                                                                      Description = licenseResultantToken.LicenseDescription
                                                                  });
                    }
                    ((ILicenseTokenDependencies)licenseResultantToken).AddConstitutingModuleName(tokenByConcurrentModule.InternalModuleName);
                    // The returned token has the concurrent module name recorded as one of its
                    // constituting modules.
                    return licenseResultantToken;
                }
                else if (IsTokenValid(localToken))
                {
                    if (IsLicenseFileOnOtherServer())
                    {
                        return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType), LprotectorLicenseFileOpeningResult.LlParamAmbiguous);
                    }
                    // With no concurrent licenses, a valid local token allows validation of the
                    // module's own entry.
                    return ValidateModuleForLicensedApplication(moduleType, module.InternalModuleName);
                }
                // Otherwise the local token, invalid or null, is passed back for the caller to
                // handle.
                return localToken;
            }

            private bool IsLicenseFileOnOtherServer()
            {
                return false;
            }

            private LicenseTokenFactory TokenFactory
            {
                get { return LicenseChecker.TokenFactory; }
            }

            private bool IsTokenValid(ILicenseToken resultantToken)
            {
                return LicenseChecker.IsTokenValid(resultantToken);
            }


            private ILicenseToken ValidateModuleForLicensedApplication(LicenseModuleType moduleType, string moduleName)
            {
                return LicenseChecker.ValidateModuleForLicensedApplication(moduleType, moduleName);
            }
        }

        /// <summary>
        /// HasModule maps Extran to HasHeModule and Epanet to HasEpanetModule; any other type
        /// yields false.
        /// </summary>
        class HeLicenseFileStructure
        {
            public bool HasConcurrentModule { get; set; }
            public bool HasLocalModule { get; set; }
            public bool HasHeModule { get; set; }
            public bool HasEpanetModule { get; set; }

            public bool HasModule(LicenseModuleType moduleType)
            {
                if(moduleType == LicenseModuleType.Extran)
                    return HasHeModule;
                if (moduleType == LicenseModuleType.Epanet)
                    return HasEpanetModule;
                
                return false;
            }
        }

        #region Licensing parameters

        /// <summary>
        /// Names used to look up entries in the license file; PROJECT_NAME is instead returned
        /// through ProjectName.
        /// </summary>
        private const string PROJECT_NAME = "FOG HE";
        private const string CONCURRENT_MODULE_NAME = "CU1000";
        private const string LOCAL_MODULE_NAME = "G1000";
        private const string DEMO_MODULE_NAME = "D1000";
        private const string HE_MODULE_NAME = "M0001";
        private const string EPANET_MODULE_NAME = "M0003";
        private const string CUSTOMER_NUMBER_MODULE_NAME = "I9001";

        #endregion

        private HeLicenseFileStructure m_licenseFileStructure;

        private readonly LicenseValidator m_licenseValidator;

        /// <summary>
        /// Combines the CUSTOMER_NUMBER_MODULE_NAME module value with the protector's user name, so
        /// a value X and a user Y give "X - Y".
        /// </summary>
        public override string GetLicenseVersion()
        {
            string customerNumber = GetModuleValue(CUSTOMER_NUMBER_MODULE_NAME);
            string custumerName = m_licenseProtector.UserName;

            return String.Format("{0} - {1}", customerNumber, custumerName);
        }
    }
}
