/*
 * Finds and caches one IFogApplication plugin for the whole process, shared by every factory
 * instance through a static field. The plugin loader scans this assembly's folder for
 * CalveNia*.dll files under the "Evdania App" contract, and the candidate with the highest
 * ApplicationVersion is kept. If loading throws, the user sees a message and the caller gets null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project.ProjectManagement;

namespace FOG.Project.ApplicationManagement
{
    #region Class Definitions
    /// <inheritdoc cref="IFogApplicationFactory" />
    /// <summary>
    /// Implements a <see cref="T:FOG.Interfaces.IFogApplicationFactory" />.
    /// </summary>
    /// <seealso cref="T:FOG.Interfaces.IFogApplicationFactory" />
    public class FogApplicationFactory : IFogApplicationFactory
    {
        #region Private Fields
        /// <summary>
        /// The application.
        /// </summary>
        private static IFogApplication m_application;
        #endregion

        #region Public Methods
        /// <inheritdoc cref="IFogApplicationFactory"/>
        /// <summary>
        /// Creates the specified application.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <returns>A singleton instance of <see cref="IFogApplication"/>.</returns>
        public IFogApplication CreateApplication(IFogExtension extension)
        {
            // The field stays null after a failure or when no plugin is found, so each later call
            // searches again rather than reusing a failed result.
            if (m_application == null)
            {
                try
                {
                    m_application = LocateAvailableApplication();
                }
                catch (Exception)
                {
                    // The exception is swallowed here, so callers must handle a null return
                    // instead of catching an exception.
                    MessageBox.Show(
                        "Loading of CalveNia*.dll failed probably because one of them is not up to date. If you are using FOG for HE installation, try to delete CalveNiaEpanet.dll");
                }
            }
            return m_application;
        }

        /// <summary>
        /// Locates the available application.
        /// </summary>
        /// <returns>IFogApplication.</returns>
        private static IFogApplication LocateAvailableApplication()
        {
            // Highest version wins, e.g. versions 2 and 3 yield 3; an empty sequence yields null.
            // The sort is stable, so equal versions keep the loader's order.
            return LocateAvailableApplications().OrderByDescending(a => a.ApplicationVersion).FirstOrDefault();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Locates the available applications.
        /// </summary>
        /// <returns>IEnumerable&lt;IFogApplication&gt;.</returns>
        private static IEnumerable<IFogApplication> LocateAvailableApplications()
        {
            // Searches the folder holding this assembly, not the process's current directory.
            var asmDir = Path.GetDirectoryName(typeof (FogApplicationFactory).Assembly.Location);
            var loader = new FogAbstractPluginLoaderFromDirectory<IFogApplication>
            {
                DirectoryPath = asmDir,
                AssemblyFileNameFilter = "CalveNia*.dll"
            };

            return loader.LoadByContract("Evdania App");
        }
        #endregion
    }
    #endregion
}
