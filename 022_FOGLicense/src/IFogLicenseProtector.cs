/*
 * Declares what a license-protection wrapper offers: preparing with a license file and read key,
 * validating modules, reading module values and serial numbers, applying activation keys, showing
 * the license viewer and ending license sessions. Most operations report an LPStatusEXE312 status,
 * which GetErrorMessage turns into text. KeepTrackOfTampering can be set by callers, but
 * IsLicenceTampered is read-only, so callers only read tampering state.
 */
using FOG.Interfaces;

using LicProtector;

namespace FOG.License
{
    public interface IFogLicenseProtector
    {
        bool KeepTrackOfTampering
        {
            get;
            set;
        }

        string UserName
        {
            get;
            set;
        }

        LPStatusEXE312 Validate(string moduleName);
        LPStatusEXE312 ValidateYes(string moduleName);

        LPStatusEXE312 Prepare(string filePath, string readKey);
        LPStatusEXE312 PrepareAdvanced(string filePath, string readKey);

        string GetErrorMessage(LPStatusEXE312 errorCode);

        void StopConcurrentUsage(string moduleName);
        void TerminateAllLicenseSession();

        LPStatusEXE312 ShowLicenseViewer();

        /// <summary>
        /// These key checks return a bool instead of a status, so they give no code that
        /// GetErrorMessage could explain.
        /// </summary>
        bool IsKeyValid(string activationKey);
        bool IsKeyMustBeHidden(string activationKey);
        LPStatusEXE312 ApplyInvisibleKey(string activationKey);
        LPStatusEXE312 ApplyActivationKey(string activationKey);

        int GetKeyType(string activationKey);
        string GetInstallationCode(int index);

        string GetMailActivatorBlock(IActivationParameters activationParameters, string projectName, string moduleId);
        void SetLicensingGuiLanguage(LicenseLanguage language);

        string GetModuleTypeValue(string moduleName);
        string GetModuleValue(string moduleName);

        string GetSerialNumber(string moduleName);

        void SetDefaultHelpBinding();

        bool IsModuleExist(string moduleName);
        
        bool IsLicenceTampered
        {
            get;
        }

        bool IsTimeLimited(string moduleName);
    }
}
