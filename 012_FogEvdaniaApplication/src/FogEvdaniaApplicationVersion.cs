using System.Reflection;
using Fog.Application;

namespace Fog.Evdania.Application
{
    /// <summary>
    /// Application version definition for Hystem Extran.
    /// </summary>
    internal class FogEvdaniaApplicationVersion: FogApplicationVersion
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FogEvdaniaApplicationVersion()
        {
            // This marks project versions for strict checking.
            IsStrictProjectVersionValidation = true;

            AssemblyName executingAssemblyName = typeof(FogEvdaniaApplicationVersion).Assembly.GetName();
            // The version comes from this assembly, not from the host executable.
            ApplicationVersion = executingAssemblyName.Version;
        }

        /// <summary>
        /// Checks for updates
        /// </summary>
        public override void CheckForApplicationUpdates()
        {
            // This uses the default constructor, so the URL is built from this assembly's file
            // version.
            var updateChecker = new He7UpdateChecker();
            updateChecker.CheckForUpdates();
        }
    }
}
