/*
 * Individual checker for the Mouse/EPANET model that accepts local single-use licenses only. The
 * constructor turns on AdvancedReading and registers a single module, Model, under its internal
 * name. The overridden members supply the base class with the main module name, the project name,
 * the keyholder and the activation settings. A module check has two steps: the main module must
 * validate first, and only then the requested module is validated, with a demo state of the main
 * module carried over to the result.
 */
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.License.Gui;
using FOG.License.Properties;

namespace FOG.License.Checkers
{
    // Die angebotenen und zu prüfenden Lizenzmodi werden hier implementiert
    /// <summary>
    /// <para>Checks the presence of valid license needed by Mouse plus EPANET</para>
    /// </summary>
    public sealed class MouseIndividualLicenseChecker : BaseIndividualLicenseChecker
    {
        private const string PROJECT_NAME = "ROSIE";

        /// <summary>
        /// Internal name of the main module, which is validated before any requested module and
        /// returned by MainModuleName.
        /// </summary>
        private const string MODULE_NAME_ROSIE = "QHD001";
        private const string MODULE_NAME_MOUSE = "QHD002";
        private const string MODULE_NAME_EPANET = "QHD012";

        public MouseIndividualLicenseChecker(LicenseLocation location)
            : base(location)
        {
            AdvancedReading = true;
            InitializeModuleList();
        }

        public MouseIndividualLicenseChecker()
            : this(LicenseLocation.LocalSingleUse)
        { }

        private void InitializeModuleList()
        {
            // Replaces the inherited module collection, and Model is the only module type
            // registered here.
            m_modules = new LicenseModuleCollection();
            m_modules.Add(new LicenseModule(LicenseModuleType.Model, MODULE_NAME_MOUSE));
        }

        protected override ProductActivationSettings ConstructActivationSettings()
        {
            // Activation offers e-mail registration only, with e-mail also as the default type.
            ProductActivationSettings activationSettings = new ProductActivationSettings
            {
                ProductName = Resources.MODULE_MOUSE_PRODUCT_NAME,
                ManufacturerName = Resources.MODULE_MOUSE_PRODUCT_MANUFACTURER,
                ActivationEmailAddress = "activation@vendor.example",
                ActivationEmailSubject = Resources.MODULE_MOUSE_ACTIVATION_E_MAIL_SUBJECT,
                ActivationEmailAdditionalText = Resources.MODULE_MOUSE_ACTIVATION_E_MAIL_ADDITION,
                SupportedRegistrationTypes = new[] { RegistrationType.Email },
                DefaultRegistrationType = RegistrationType.Email,
                WebHelpUrl = @"http://www.vendor.example/support",
                WebShopUrl = @"http://www.vendor.example/support",
                CompanyLogoFilePath = @""
            };

            // The activation settings take their key from a separate unlock keyholder, not from
            // the one returned by CreateKeyholder.
            FOGMainExtensionLib.IKeyholder keyholder = CreateProtectionOnKeyholder();
            keyholder.ApplyKey(activationSettings);

            return activationSettings;
        }

        protected override ILicenseToken RequestValidModuleLicenseUnsafe(LicenseModuleType moduleType)
        {
            // If the main module fails, a forbidding token for the requested type is returned,
            // carrying the main module's license description.
            ILicenseToken moduleToken = ValidateModuleForLicensedApplication(moduleType, MainModuleName);

            if (!IsTokenValid(moduleToken))
            {
                return TokenFactory.CreateForbiddingToken(new LicenseTokenDefinition(moduleType) { Description = moduleToken.LicenseDescription });
            }

            // Maps the module type to its internal module name; for Model this is
            // MODULE_NAME_MOUSE.
            string moduleName = LocateAndValidateModuleDescription(moduleType).InternalModuleName;

            ILicenseToken resultedToken = ValidateModuleForLicensedApplication(moduleType, moduleName);

            // show demo mode when any of token has it
            if (resultedToken.Allowed && !resultedToken.IsDemoMode && moduleToken.IsDemoMode)
            {
                // Example: main module in demo mode and model module allowed and fully licensed
                // gives an allowed token switched to demo. A refused token is returned unchanged.
                TokenFactory.EnableDemoMode(resultedToken);
            }

            return resultedToken;
        }

        /// <summary>
        /// Network concurrent and any other location are refused.
        /// </summary>
        public override bool HandlesLicenseLocation(LicenseLocation location)
        {
            return location == LicenseLocation.LocalSingleUse;
        }

        private FOGMainExtensionLib.IKeyholder CreateProtectionOnKeyholder()
        {
            return new FOGMainExtensionLib.MouseEpanetUnlockKeyHolderClass();
        }

        protected override FOGMainExtensionLib.IKeyholder CreateKeyholder()
        {
            return new FOGMainExtensionLib.MouseEpanetKeyHolderClass();
        }

        protected override string MainModuleName
        {
            get { return MODULE_NAME_ROSIE; }
        }

        protected override string ProjectName
        {
            get { return PROJECT_NAME; }
        }
    }
}
