/*
 * Collects the settings for exporting a movie's images. It lists every group layer of the focus
 * map in a drop-down, preselects one, and asks for the resolution, the movie name and the output
 * folder. The constructor walks the map through GroupLayersOfFocusMap and AddGroupLayers, which
 * build LayerItem entries whose Path is the text the list shows. Validate is handed to the
 * layout's buttons and returns a message for the first bad input, or null when every check passes.
 * The public properties read the controls directly and trim the text, so callers read them once
 * the dialog has closed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Utilities;

namespace CalveNia.HE7Flooding2D.ShapefileProcessing
{
    /// <summary>
    /// Asks for the group layer whose layers become the images of a movie (one image per layer),
    /// the resolution of the images and where they are written.
    /// </summary>
    public class CreateMovieForm : StandardApplicationDialog
    {
        private readonly ComboBox m_layers;
        private readonly NumericUpDown m_resolution;
        private readonly TextBox m_filename;
        private readonly TextBox m_outputDirectory;

        public CreateMovieForm()
        {
            DialogHelpCode = FogHelpCodes.AnimationExportImages;
            var layout = new DialogLayout(this, Resources.PROGRESS_EXPORTING_IMAGES);
            m_layers = layout.AddRow("Group layer of the time steps", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            // Items come in map order, with each group ahead of its nested groups; a map without
            // group layers leaves the list empty and nothing selected.
            foreach (LayerItem item in GroupLayersOfFocusMap())
            {
                m_layers.Items.Add(item);
            }
            // The match is on Layer.Name rather than the shown path, so a nested time steps group
            // counts too. When several groups match, the last in list order wins; when none
            // matches, the first item is taken.
            if (m_layers.Items.Count > 0)
            {
                // The time steps group of the last loaded result is the usual choice.
                m_layers.SelectedItem = m_layers.Items.Cast<LayerItem>().LastOrDefault(i => i.Layer.Name == Resources.GROUPLAYER_NAME_TIMESTEPS)
                                        ?? m_layers.Items[0];
            }
            // The arrows step by 96 (96, 192, 288, …) within the range of 96 to 1200.
            m_resolution = layout.AddRow("Resolution [dpi]", new NumericUpDown { Minimum = 96, Maximum = 1200, Value = 96, Increment = 96 });
            m_filename = layout.AddRow("Name of the movie", new TextBox { Text = "movie" });
            m_outputDirectory = layout.AddFolderRow("Output folder", "Output folder");
            m_outputDirectory.Text = Fog2DStructureContext.Instance.Workspace2D;
            layout.AddButtons(Validate);
        }

        /// <summary>
        /// Null when nothing is selected, which is the case when the map has no group layers.
        /// </summary>
        public ILayer SelectedLayer => (m_layers.SelectedItem as LayerItem)?.Layer;

        public int Resolution => (int)m_resolution.Value;

        public string Filename => m_filename.Text.Trim();

        public string OutputDirectory => m_outputDirectory.Text.Trim();

        private string Validate()
        {
            if (SelectedLayer == null)
            {
                return Resources.NO_GROUP_LAYER_CHOSEN;
            }
            // Filename is trimmed, so a name of only spaces counts as empty; any entry in the list
            // the checker returns rejects the name.
            if (string.IsNullOrEmpty(Filename) || FileNameChecker.NotAllowed2dNameCharacters(Filename).Count > 0)
            {
                return Resources.NAME_CONTAINS_INVALID_CHARACTERS + " " + Filename;
            }
            if (!Directory.Exists(OutputDirectory))
            {
                return string.Format(Resources.DIRECTORY_DOES_NOT_EXIST, OutputDirectory);
            }
            return null;
        }

        /// <summary>
        /// Every group layer of the map, nested ones named with the path of their parents.
        /// </summary>
        private static IEnumerable<LayerItem> GroupLayersOfFocusMap()
        {
            // Only the focus map of the application's document is searched.
            IMap map = ((IMxDocument)Fog2DStructureContext.Instance.Structure.Application.Document).FocusMap;
            var items = new List<LayerItem>();
            for (int i = 0; i < map.LayerCount; i++)
            {
                AddGroupLayers(map.get_Layer(i), string.Empty, items);
            }
            return items;
        }

        private static void AddGroupLayers(ILayer layer, string parentPath, List<LayerItem> items)
        {
            // A layer is listed only when it is both a group layer and a composite layer; any
            // other layer ends the walk there, and its children are never visited.
            var composite = layer as ICompositeLayer;
            if (!(layer is IGroupLayer) || composite == null)
            {
                return;
            }
            // Example: group 'Results' holding group 'Steps' yields 'Results' and then 'Results /
            // Steps', because the separator is appended to the parent path before the recursive
            // call.
            string path = parentPath + layer.Name;
            items.Add(new LayerItem { Layer = layer, Path = path });
            for (int i = 0; i < composite.Count; i++)
            {
                AddGroupLayers(composite.get_Layer(i), path + " / ", items);
            }
        }

        private class LayerItem
        {
            public ILayer Layer;
            public string Path;

            /// <summary>
            /// The combo box shows this text, so the path is what the user sees and picks from.
            /// </summary>
            public override string ToString()
            {
                return Path;
            }
        }
    }
}
