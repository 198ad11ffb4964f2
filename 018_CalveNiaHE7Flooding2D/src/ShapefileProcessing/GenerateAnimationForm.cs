/*
 * Collects the input for turning exported images into a movie: a folder that defaults to the 2D
 * workspace, a frame rate, a movie name and a free options string. Validate is handed to the
 * layout's buttons and returns a message for the first failing check, or null when all pass. The
 * properties read the controls and trim the text.
 */
using System.IO;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.ShapefileProcessing
{
    /// <summary>
    /// Asks for the folder of exported time step images and how ffmpeg makes the movie of them.
    /// </summary>
    public class GenerateAnimationForm : StandardApplicationDialog
    {
        private readonly TextBox m_inputDirectory;
        private readonly NumericUpDown m_frameRate;
        private readonly TextBox m_outputFileName;
        private readonly TextBox m_options;

        public GenerateAnimationForm()
        {
            DialogHelpCode = FogHelpCodes.AnimationMovieGeneration;
            var layout = new DialogLayout(this, Resources.PROGRESS_MAKING_MOVIE);
            m_inputDirectory = layout.AddFolderRow("Folder of the images", "Folder of the images (timestep_*.png)");
            m_inputDirectory.Text = Fog2DStructureContext.Instance.Workspace2D;
            // Frames per second run from 1 to 60 and start at 5; FrameRate casts the control's
            // decimal value to int.
            m_frameRate = layout.AddRow("Images per second", new NumericUpDown { Minimum = 1, Maximum = 60, Value = 5 });
            m_outputFileName = layout.AddRow("Name of the movie", new TextBox { Text = "movie" });
            m_options = layout.AddRow("ffmpeg options", new TextBox { Text = "-c:v mpeg4 -q:v 3" });
            layout.AddButtons(Validate);
        }

        public string InputDirectory => m_inputDirectory.Text.Trim();

        public int FrameRate => (int)m_frameRate.Value;

        /// <summary>Name of the movie file, without ".avi".</summary>
        public string OutputFileName => m_outputFileName.Text.Trim();

        /// <summary>
        /// Passed on as typed after trimming; nothing in this dialog checks what it contains.
        /// </summary>
        public string Options => m_options.Text.Trim();

        private string Validate()
        {
            // Only the folder's existence is checked, not whether it holds any images. The name is
            // checked after trimming, so a name of only spaces is rejected.
            if (!Directory.Exists(InputDirectory))
            {
                return string.Format(Resources.DIRECTORY_DOES_NOT_EXIST, InputDirectory);
            }
            if (string.IsNullOrEmpty(OutputFileName) || FileNameChecker.NotAllowed2dNameCharacters(OutputFileName).Count > 0)
            {
                return Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + OutputFileName;
            }
            return null;
        }
    }
}
