using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.ShapefileProcessing
{
    /// <summary>
    /// Asks which generated 2D model of the workspace to load and in how many height classes to
    /// colour it.
    /// </summary>
    public class LoadModelShapefileForm : StandardApplicationDialog
    {
        private readonly Fog2DItemSelectionContol m_models;
        private readonly NumericUpDown m_numberOfClasses;

        public LoadModelShapefileForm()
            : this(null)
        {
        }

        /// <summary>
        /// Preselects the given model (when not empty).
        /// </summary>
        public LoadModelShapefileForm(string modelName)
        {
            DialogHelpCode = FogHelpCodes.LoadModel;
            var layout = new DialogLayout(this, Resources.DIALOG_TITLE_LOAD_MODEL);
            m_models = layout.AddRow(Resources.MODEL_DIRECTORY, new Fog2DItemSelectionContol
            {
                Type = ItemType.ModelItem,
                DropDownStyle = ComboBoxStyle.DropDownList
            });
            m_models.Initialize(modelName);
            m_numberOfClasses = layout.AddRow("Number of height classes", new NumericUpDown { Minimum = 1, Maximum = 64, Value = 10 });
            layout.AddButtons(() => string.IsNullOrEmpty(ModelName) ? Resources.MODEL_NAME_MUST_BE_SPECIFIED : null);
        }

        /// <summary>Name of the chosen model (without the folder extension).</summary>
        public string ModelName => m_models.SelectedId;

        public int NumberOfClasses => (int)m_numberOfClasses.Value;
    }
}
