/*
 * Collects the options for clipping features at the model boundaries: a checked list of eight
 * fixed structure elements, a distance inside the boundary, and whether multipart features are
 * split. Each list entry keeps the element name and shows the layer name looked up in the project
 * structure, falling back to the element name when that is empty. The OK check only requires at
 * least one checked element, and the properties read the controls when they are asked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.HystemExtran7;
using CalveNia.HE7Flooding2D.CommonControls;
using CalveNia.HE7Flooding2D.Structure;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Asks which area and line elements are cut at the model boundaries, how far inside the
    /// boundaries the cut lies and whether multipart features are split afterwards.
    /// </summary>
    public class ClipToModelBoundaryForm : StandardApplicationDialog
    {
        /// <summary>
        /// Four names from each constants class, shown in this order in the list.
        /// </summary>
        private static readonly string[] s_elementNames =
        {
            Flooding2DStructureConstants.Buildings.ELEMENT_NAME,
            Flooding2DStructureConstants.Breaklines.ELEMENT_NAME,
            Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME,
            Flooding2DStructureConstants.Measures.ELEMENT_NAME,
            He7StructureConstants.Buildings.ELEMENT_NAME,
            He7StructureConstants.Roads.ELEMENT_NAME,
            He7StructureConstants.Greens.ELEMENT_NAME,
            He7StructureConstants.Waters.ELEMENT_NAME
        };

        private readonly CheckedListBox m_elements;
        private readonly NumericUpDown m_distance;
        private readonly CheckBox m_explode;

        public ClipToModelBoundaryForm()
        {
            DialogHelpCode = FogHelpCodes.ClipToModelBoundary;
            var layout = new DialogLayout(this, Properties.Resources.CLIP_TO_MODEL_BOUNDARY_OPERATION);
            m_elements = layout.AddRow("Elements to clip", new CheckedListBox { CheckOnClick = true, Height = 140 });
            IFogStructure structure = Fog2DStructureContext.Instance.Structure;
            foreach (string elementName in s_elementNames)
            {
                // The structure is indexed with every name in the list, so each one must be known
                // to it.
                m_elements.Items.Add(new ElementItem { ElementName = elementName, LayerName = structure[elementName].LayerName });
            }
            // From 0 to 10000 with two decimals, in steps of 0.5; 0 is allowed.
            m_distance = layout.AddRow("Distance inside the boundary", new NumericUpDown { Minimum = 0, Maximum = 10000, DecimalPlaces = 2, Increment = 0.5m });
            m_explode = layout.AddRow("Split multipart features", new CheckBox { Checked = true });
            layout.AddButtons(() => m_elements.CheckedItems.Count == 0 ? "No element chosen." : null);
        }

        /// <summary>
        /// Names come back in list order, not in the order the boxes were checked.
        /// </summary>
        public List<string> ElementNames => m_elements.CheckedItems.Cast<ElementItem>().Select(i => i.ElementName).ToList();

        public double Distance => (double)m_distance.Value;

        public bool Explode => m_explode.Checked;

        private class ElementItem
        {
            public string ElementName;
            public string LayerName;

            public override string ToString()
            {
                // An empty layer name falls back to the element name, so no row is blank.
                return string.IsNullOrEmpty(LayerName) ? ElementName : LayerName;
            }
        }
    }
}
