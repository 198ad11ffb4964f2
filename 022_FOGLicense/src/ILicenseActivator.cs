/*
 * Checks or applies activation keys, starts serial-based activation for the whole product or for
 * one module, and exposes the serial number and user name.
 */
using FOG.Interfaces;

namespace FOG.License
{
    public interface ILicenseActivator
    {
        bool IsKeyValid(string activationKey);
        void ApplyKey(string activationKey);
        void RequestActivation(IActivationParameters activationParameters);

        void RequestModuleActivation(LicenseModuleType moduleType,
            IActivationParameters activationParameters);

        string GetSerialNumber();
        string UserName { get; set; }
    }
}
