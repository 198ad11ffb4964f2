using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.LaserscanTools
{
    /// <summary>
    /// Asks for the folder of laser scan (elevation) data and the name of the folder, in the 2D
    /// workspace, that receives the points inside the model boundaries.
    /// </summary>
    public class ClipLaserscanDataToModelBoundaryForm : StandardApplicationDialog
    {
        private readonly TextBox m_inputDirectory;
        private readonly TextBox m_outputDirectoryName;

        public ClipLaserscanDataToModelBoundaryForm()
        {
            DialogHelpCode = FogHelpCodes.ClipToModelBoundary;
            var layout = new DialogLayout(this, Resources.ELEVATION_DATA_CLIPPER_NAME);
            m_inputDirectory = layout.AddFolderRow("Folder of the elevation data", "Folder of the elevation data (*.xyz)");
            m_outputDirectoryName = layout.AddRow("Name of the output folder", new TextBox { Text = "elevation_clipped" });
            layout.AddButtons(Validate);
        }

        public string InputDirectoryPath => m_inputDirectory.Text.Trim();

        /// <summary>Folder name, relative to the 2D workspace.</summary>
        public string OutputDirectoryName => m_outputDirectoryName.Text.Trim();

        private string Validate()
        {
            if (!Directory.Exists(InputDirectoryPath))
            {
                return string.Format(Resources.DIRECTORY_DOES_NOT_EXIST, InputDirectoryPath);
            }
            if (string.IsNullOrEmpty(OutputDirectoryName) || FileNameChecker.NotAllowed2dNameCharacters(OutputDirectoryName).Count > 0)
            {
                return Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + OutputDirectoryName;
            }
            return null;
        }
    }
}
