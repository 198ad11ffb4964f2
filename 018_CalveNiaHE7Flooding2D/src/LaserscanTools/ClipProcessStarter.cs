/*
 * Starts the external clipping program for elevation data. It passes the input directory, the
 * output directory name and the boundary file as quoted command-line arguments, followed by -pipe.
 */
using System.IO;
using System.Text.RegularExpressions;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.LaserscanTools
{
    internal class ClipProcessStarter : ProcessStarter
    {
        private const string m_exeName = "Clipper2D.exe";
        private readonly string m_arguments;

        public ClipProcessStarter(string inputDirectoryPath, string outputDirectoryName, string boundaryFilePath)
        {
            m_arguments = QuoteArgument(inputDirectoryPath) + " " + QuoteArgument(outputDirectoryName) + " " + QuoteArgument(boundaryFilePath) + " -pipe";
        }

        /// <summary>
        /// Quotes one argument so that Windows command-line parsing returns the exact string.
        /// Backslashes before a quote are doubled and the quote is escaped, so a"b becomes a\"b.
        /// Trailing backslashes are doubled so they cannot escape the closing quote, so C:\in\
        /// becomes "C:\in\\". A null value becomes an empty quoted argument.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
            {
                return "\"\"";
            }
            string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
            return "\"" + escaped + "\"";
        }

        public string MyExeNamePublic => ExeName;

        protected override string ExeName
        {
            get
            {
                // When no installation path is found, the executable name is an empty string
                // rather than null.
                string installationRootDirectory = RegistryTools.GetModelGeneratorInstallationPath();
                if (installationRootDirectory == null)
                {
                    return "";
                }
                string exeName = Path.Combine(installationRootDirectory, m_exeName);
                return exeName;
            }
        }

        public override string Name => CalveNia.HE7Flooding2D.Properties.Resources.ELEVATION_DATA_CLIPPER_NAME;

        protected override string Arguments => m_arguments;
        
    }
}
