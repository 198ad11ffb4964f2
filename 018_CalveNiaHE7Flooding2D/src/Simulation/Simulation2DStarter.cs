using System.IO;
using System.Text.RegularExpressions;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.Simulation
{
    /// <summary>
    /// Starts the 2D engine on the control file of one result folder.
    /// </summary>
    public class Simulation2DStarter : ProcessStarter
    {
        private const string m_exeName = "Simulation2D.exe";
        private readonly string m_arguments;

        public Simulation2DStarter(string controlFilePath, string resultDirectoryName)
        {
            m_arguments = QuoteArgument(controlFilePath) + " -pipe";
            ResultDirectoryName = resultDirectoryName;
        }

        /// <summary>
        /// Same quoting rules as the model generator and the clipper.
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

        /// <summary>
        /// Name of the result (without the folder extension) the process window offers to load.
        /// </summary>
        public string ResultDirectoryName { get; private set; }

        /// <summary>
        /// The engine is installed beside the model generator; empty when that is not installed.
        /// </summary>
        protected override string ExeName
        {
            get
            {
                string installationRootDirectory = RegistryTools.GetModelGeneratorInstallationPath();
                if (installationRootDirectory == null)
                {
                    return "";
                }
                return Path.Combine(installationRootDirectory, m_exeName);
            }
        }

        public override string Name => CalveNia.HE7Flooding2D.Properties.Resources.SIMULATION_2D_NAME;

        protected override string Arguments => m_arguments;
    }
}
