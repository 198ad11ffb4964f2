using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Fog.Evdania.Application.Properties;

namespace Evdania.Updater
{
    /// <summary>
    /// Looks at an update address for a newer version of the program. The address (http, https or
    /// file) answers a plain text: its first line is the newest version (e.g. "7.2.3"), the
    /// following lines, if any, tell where to get it.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// Time allowed to the update address to answer.
        /// </summary>
        private const int TIMEOUT_MILLISECONDS = 10000;

        /// <summary>
        /// Time of the last check per address, in this session.
        /// </summary>
        private static readonly Dictionary<string, DateTime> s_lastChecks = new Dictionary<string, DateTime>();

        private readonly string m_url;
        private readonly int m_checkIntervalMinutes;
        private readonly Version m_currentVersion;

        /// <summary>
        /// Checker used to test the update address only.
        /// </summary>
        public UpdateChecker(string url, int checkIntervalMinutes)
            : this(url, checkIntervalMinutes, null)
        {
        }

        /// <param name="url">Update address</param>
        /// <param name="checkIntervalMinutes">Minutes between two checks that are not forced; at least one minute</param>
        /// <param name="currentVersion">Installed version</param>
        public UpdateChecker(string url, int checkIntervalMinutes, Version currentVersion)
        {
            m_url = url;
            m_checkIntervalMinutes = Math.Max(1, checkIntervalMinutes);
            m_currentVersion = currentVersion;
        }

        /// <summary>
        /// Reads the newest version from the update address and tells the user when it is newer
        /// than the installed one. A check that is not forced is skipped when the last check of this
        /// address is less than the interval ago; a forced check also tells that no newer version exists.
        /// When the address can't be reached or gives no version, a forced check throws, while an automatic
        /// (not forced) check only writes that to the trace, so that an offline start goes on.
        /// </summary>
        public void CheckForUpdates(bool force)
        {
            DateTime now = DateTime.Now;
            lock (s_lastChecks)
            {
                DateTime lastCheck;
                if (!force && s_lastChecks.TryGetValue(m_url, out lastCheck)
                    && now - lastCheck < TimeSpan.FromMinutes(m_checkIntervalMinutes))
                {
                    return;
                }
                s_lastChecks[m_url] = now;
            }

            string details;
            Version newestVersion;
            try
            {
                newestVersion = ReadNewestVersion(out details);
            }
            catch (Exception e) when (!force)
            {
                Trace.WriteLine(string.Format(Resources.UPDATE_UNREACHABLE_TEMPLATE, m_url, e.Message));
                return;
            }

            if (m_currentVersion != null && newestVersion > m_currentVersion)
            {
                MessageBox.Show(string.Format(Resources.UPDATE_NEWER_VERSION_TEMPLATE, newestVersion, m_currentVersion,
                                              Environment.NewLine, details),
                                Resources.UPDATE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (force)
            {
                MessageBox.Show(string.Format(Resources.UPDATE_NO_NEWER_VERSION_TEMPLATE, m_currentVersion),
                                Resources.UPDATE_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Tests the update address: it must be a valid address that answers a version.
        /// </summary>
        /// <param name="info">What the test found</param>
        /// <returns>True when the address answers a version</returns>
        public bool TestSettings(out string info)
        {
            Uri uri;
            if (!Uri.TryCreate(m_url, UriKind.Absolute, out uri))
            {
                info = string.Format(Resources.UPDATE_INVALID_URL_TEMPLATE, m_url);
                return false;
            }

            try
            {
                string details;
                Version newestVersion = ReadNewestVersion(out details);
                info = string.Format(Resources.UPDATE_SETTINGS_OK_TEMPLATE, m_url, newestVersion);
                return true;
            }
            catch (Exception e)
            {
                info = string.Format(Resources.UPDATE_UNREACHABLE_TEMPLATE, m_url, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the answer of the update address: the version on its first line, the rest as details.
        /// </summary>
        private Version ReadNewestVersion(out string details)
        {
            Uri uri;
            if (!Uri.TryCreate(m_url, UriKind.Absolute, out uri))
            {
                throw new UriFormatException(string.Format(Resources.UPDATE_INVALID_URL_TEMPLATE, m_url));
            }

            WebRequest request = WebRequest.Create(uri);
            request.Timeout = TIMEOUT_MILLISECONDS;
            string text;
            using (WebResponse response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                text = reader.ReadToEnd();
            }

            string[] lines = text.Trim().Split(new[] { '\n' }, 2);
            Version newestVersion;
            if (!Version.TryParse(lines[0].Trim(), out newestVersion))
            {
                throw new InvalidDataException(string.Format(Resources.UPDATE_NO_VERSION_TEMPLATE, m_url));
            }

            details = lines.Length > 1 ? lines[1].Trim() : string.Empty;
            return newestVersion;
        }
    }
}
