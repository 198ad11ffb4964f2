/*
 * Reports, for one module, its license location, whether use is allowed or demo-only, and a
 * description, and can be disposed.
 */
using System;
using FOG.Interfaces;

namespace FOG.License
{
    public interface ILicenseToken : IDisposable
    {
        LicenseModuleType LicenseType { get; }
        string InternalModuleName { get; }
        LicenseLocation Location { get; }

        bool Allowed { get; }
        bool IsDemoMode { get; }

        string LicenseDescription { get; }

    }
}
