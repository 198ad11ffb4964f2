using System;
using System.Diagnostics;
using System.Reflection;
using FOG.Common;
using FOG.Common.Controls;
using Evdania.Updater;

namespace Fog.Evdania.Application
{
    /// <summary>
    /// Provides a mechanism to see if this program is up to date.
    /// </summary>
    internal class He7UpdateChecker
    {
        private readonly string m_url;

        /// <summary>
        /// This takes an explicit update URL instead of one derived from the file version.
        /// </summary>
        public He7UpdateChecker(string url)
        {
            m_url = url;
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public He7UpdateChecker()
        {
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            int major = versionInfo.FileMajorPart;
            int minor = versionInfo.FileMinorPart;
            string releaseType = string.Empty;//"beta", "", "special"
            // The resource template takes major as {0}, minor as {1} and release type as {2},
            // which is empty here. For example, file version 7.2 gives ("7", "2", "").
            m_url = string.Format(Properties.Resources.HE7_UPDATE_URL, major, minor, releaseType);
        }

        /// <summary>
        /// Force to search for updates on given server,
        /// even if last search is for actual minute
        /// </summary>
        public void ForceCheckForUpdates()
        {
            // A forced check ignores the per-minute limit that applies to normal checks.
            DoCheckForUpdates(true);
        }

        /// <summary>
        /// Search for updates on given server,
        /// not before actual minute
        /// </summary>
        public void CheckForUpdates()
        {
            DoCheckForUpdates(false);
        }

        private void DoCheckForUpdates(bool force)
        {
            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                // The current version has three parts (major.minor.build), and the file revision
                // part is dropped.
                var checker = new UpdateChecker(m_url, 0, new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart));
                checker.CheckForUpdates(force);
            }
            catch (Exception e)
            {
                // Every failure is wrapped as a validation error that names the URL, so callers
                // need to catch only that type.
                throw new FogValidationException(
                    string.Format(FOG.Common.Properties.Resources.COULD_NOT_FIND_URL_TEMPLATE, m_url) + Environment.NewLine + e.Message);
            }
        }


        /// <summary>
        /// Validates this instance of <see cref="UpdateChecker"/>
        /// </summary>
        /// <exception cref="FogValidationException">The update settings are invalid.</exception>
        public void ValidateSettings()
        {
            try
            {
                string info = string.Empty;
                var checker = new UpdateChecker(m_url, 0);
                if (!checker.TestSettings(out info))
                {
                    throw new FogValidationException(info);
                }
            }
            catch (FogValidationException)
            {
                // This is rethrown unchanged so the settings message is not wrapped again by the
                // general handler.
                throw;
            }
            catch (Exception e)
            {
                throw new FogValidationException(
                    string.Format(FOG.Common.Properties.Resources.COULD_NOT_FIND_URL_TEMPLATE, m_url) + Environment.NewLine + e.Message);
            }
        }
    }
}
