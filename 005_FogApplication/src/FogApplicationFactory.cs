/*
 * Produces one IFogApplication for the whole process. It scans the folder of this assembly for
 * files matching "Fog*Application.dll", asks the loader for plugins under the Evdania contract
 * name, and keeps the one with the highest application version. The result is held in a static
 * field, so every factory instance returns the same object after the first successful load. Any
 * failure during loading is rethrown as FogApplicationLoadingException with the original exception
 * kept as the inner exception.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using FOG.Common.Utilities;
using FOG.Interfaces;
using FOG.Common.Properties;

namespace Fog.Application
{
    public class FogApplicationFactory : IFogApplicationFactory
    {
        private static IFogApplication m_application;

        #region Methods

        public IFogApplication CreateApplication()
        {
            // If no application is found, FirstOrDefault yields null and nothing is cached, so the
            // next call searches the folder again.
            if (m_application == null)
            {
                try
                {
                    m_application = LocateAvailableApplication();
                }
                catch(Exception ex)
                {
                    throw new FogApplicationLoadingException(Resources.CAN_T_LOAD_FOG_APPLICATION_CONFIG, ex);
                }
            }
            return m_application;
        }

        private static IFogApplication LocateAvailableApplication()
        {
            // Example: if plugins report versions 3.0 and 3.1, the 3.1 application is returned; an
            // empty sequence returns null.
            return LocateAvailableApplications().OrderByDescending(a => a.Version.ApplicationVersion).FirstOrDefault();
        }

        private static IEnumerable<IFogApplication> LocateAvailableApplications()
        {
            FogAbstractPluginLoaderFromDirectory<IFogApplication> fogApplicationLoader =
                new FogAbstractPluginLoaderFromDirectory<IFogApplication>
                    {
                        DirectoryPath = Path.GetDirectoryName(typeof(FogApplicationFactory).Assembly.Location),
                        AssemblyFileNameFilter = "Fog*Application.dll"
                    };

            // Only the EVDANIA_APPLICATION_CONTRACT_NAME contract is requested; the Galrovel
            // contract name plays no part in this lookup.
            return fogApplicationLoader.LoadByContract(AbstractApplicationDescription.EVDANIA_APPLICATION_CONTRACT_NAME);
        }

        #endregion
    }

    /// <summary>
    /// This exception notify about troubles while loading available FOG-based applications
    /// </summary>
    [Serializable]
    public class FogApplicationLoadingException : Exception
    {
        #region Constrs

        public FogApplicationLoadingException()
        {
        }

        public FogApplicationLoadingException(string message)
            : base(message)
        {
        }

        public FogApplicationLoadingException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// A [Serializable] exception needs this constructor so it can be rebuilt from serialized
        /// data.
        /// </summary>
        protected FogApplicationLoadingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
