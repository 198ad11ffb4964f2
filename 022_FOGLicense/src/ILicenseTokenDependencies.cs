/*
 * Collects module names added one at a time and returns them as a sequence.
 */
using System.Collections.Generic;

namespace FOG.License
{
    interface ILicenseTokenDependencies
    {
        void AddConstitutingModuleName(string moduleName);
        IEnumerable<string> ConstitutingModuleNames { get; }
    }
}
