/*
 * Holds the application-level triggers created by the extension's configuration manager and
 * disposes each of them when the workflow is disposed. The finalizer path only drops the array and
 * does not dispose the triggers.
 */
using System;
using FOG.Interfaces;

namespace Fog.Application.Session
{
    /// <summary>
    /// This class defines workflow of application based on FOG framework
    /// </summary>
    public class FogApplicationWorkflow : IFogApplicationWorkflow, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="extension"></param>
        public FogApplicationWorkflow(IFogExtension extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }

            // The configuration manager must also implement IFogPluginFactoriesProvider; otherwise
            // this cast throws InvalidCastException.
            Triggers = ((IFogPluginFactoriesProvider)extension.ConfigurationManager).CreateApplicationTriggers();
        }

        ~FogApplicationWorkflow()
        {
            Dispose(false);
        }

        #endregion

        #region Implementation of IFogApplicationWorkflow

        /// <summary>
        /// Application-level triggers
        /// </summary>
        public IFogApplicationTrigger[] Triggers { get; protected set; }

        #endregion

        #region Implementation of IDisposable

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A null Triggers array, as left by an earlier Dispose, is treated as empty, so a
                // second Dispose call does not throw.
                foreach (var trigger in Triggers ?? new IFogApplicationTrigger[0])
                {
                    trigger.Dispose();
                }

                GC.SuppressFinalize(this);
            }

            // Cleared on both paths so that triggers already disposed cannot be reached through
            // this workflow.
            Triggers = null;
        }

        #endregion
    }
}
