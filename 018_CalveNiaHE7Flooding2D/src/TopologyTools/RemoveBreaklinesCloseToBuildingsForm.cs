/*
 * Asks for a single distance in a dialog built by DialogLayout and exposes it through Distance.
 */
using System.Windows.Forms;
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Asks for the distance around the 2D buildings within which breaklines are removed.
    /// </summary>
    public class RemoveBreaklinesCloseToBuildingsForm : StandardApplicationDialog
    {
        private readonly NumericUpDown m_distance;

        public RemoveBreaklinesCloseToBuildingsForm()
        {
            DialogHelpCode = FogHelpCodes.ValidateTopology;
            var layout = new DialogLayout(this, Properties.Resources.REMOVE_BREAKLINES_CLOSE_TO_BUILDINGS_COMMAND);
            // From 0 to 1000 with two decimals, stepping by 0.1 from the default of 0.5.
            m_distance = layout.AddRow("Distance around the buildings", new NumericUpDown { Minimum = 0, Maximum = 1000, DecimalPlaces = 2, Increment = 0.1m, Value = 0.5m });
            layout.AddButtons(null);
        }

        /// <summary>
        /// The control's decimal value is converted to double for the caller.
        /// </summary>
        public double Distance => (double)m_distance.Value;
    }
}
