/*
 * Defines the ways a product can be registered and the settings that describe its activation:
 * product and maker names, mail address, subject and extra text, shop and help links, logo path,
 * and a copy-protection key held as a SecureString. The Has and Can members are read-only, so an
 * implementation works them out instead of callers setting them.
 */
using System.Security;

namespace FOG.License
{
    public enum RegistrationType : short
    {
        /// <summary>
        /// Undefined is 0, the default value for the enum, so a field that was never set reads as
        /// Undefined.
        /// </summary>
        Undefined = 0,
        Email = 1,
        Online = 2,
    }

    public interface IProductActivationSettings
    {
        string ProductName
        {
            get;
            set;
        }

        string ManufacturerName
        {
            get;
            set;
        }

        string ActivationEmailAddress
        {
            get;
            set;
        }

        string ActivationEmailSubject
        {
            get;
            set;
        }

        string ActivationEmailAdditionalText
        {
            get;
            set;
        }

        RegistrationType DefaultRegistrationType
        {
            get;
            set;
        }

        RegistrationType[] SupportedRegistrationTypes
        {
            get;
            set;
        }

        string WebShopUrl
        {
            get;
            set;
        }

        string WebHelpUrl
        {
            get;
            set;
        }

        string CompanyLogoFilePath
        {
            get;
            set;
        }

        SecureString CopyProtectionSwitchOnKey
        {
            get;
            set;
        }

        bool HasCopyProtectionOnKey
        {
            get;
        }

        bool CanUseOnlineActivation
        {
            get;
        }

        bool CanUseEmailActivation
        {
            get;
        }

        int GetDefaultActivationCode();
        void ApplyKey(string key);
    }
}
