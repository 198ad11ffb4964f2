/*
 * Starts the external model generator with the control file path and the model output name as
 * quoted arguments, followed by -pipe. It keeps the output name so callers can read it back as
 * ModelDirectoryName.
 */
using System.IO;
using System.Text.RegularExpressions;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.ModelGeneration
{
    public class ModGenStarter : ProcessStarter
    {
        private const string m_exeName = "ModGen2D.exe";
        private readonly string m_arguments;
        private readonly string m_modelOutputName;

        public ModGenStarter(string controlFilePath, string modelOutputName)
        {
            m_arguments = QuoteArgument(controlFilePath) + " " + QuoteArgument(modelOutputName) + " -pipe";
            m_modelOutputName = modelOutputName;
        }

        /// <summary>
        /// Backslashes before a quote are doubled and the quote is escaped, and trailing
        /// backslashes are doubled, so D:\ws\ is passed as "D:\ws\\". A null value becomes an empty
        /// quoted argument.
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

        public string ModelDirectoryName => m_modelOutputName;

        protected override string ExeName
        {
            get
            {
                // An empty name is returned when no installation path is found.
                string installationRootDirectory = RegistryTools.GetModelGeneratorInstallationPath();
                if (installationRootDirectory == null)
                {
                    return "";
                }
                string exeName = Path.Combine(installationRootDirectory, m_exeName);
                return exeName;
            }
        }

        public override string Name => CalveNia.HE7Flooding2D.Properties.Resources.MODEL_GENERATOR_NAME;

        protected override string Arguments => m_arguments;
    }
}
