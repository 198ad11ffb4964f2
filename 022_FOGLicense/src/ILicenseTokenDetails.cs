/*
 * Reports whether a license was deactivated by the user, tampered with, or expired.
 */
namespace FOG.License
{
    interface ILicenseTokenDetails
    {
        bool IsUserDeactivated { get; }
        bool IsTampered { get; }
        bool IsExpired { get; }
    }
}
