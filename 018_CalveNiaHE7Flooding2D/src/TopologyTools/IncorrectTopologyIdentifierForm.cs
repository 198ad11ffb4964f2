/*
 * Shows a fixed explanation of the topology check together with the layout's buttons, and takes no
 * input.
 */
using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Confirms checking the 2D areas for topology errors.
    /// </summary>
    public class IncorrectTopologyIdentifierForm : StandardApplicationDialog
    {
        public IncorrectTopologyIdentifierForm()
        {
            DialogHelpCode = FogHelpCodes.ValidateTopology;
            var layout = new DialogLayout(this, "Identify incorrect topology");
            layout.AddText("The 2D areas are checked for holes, for parts outside the model boundaries and for parts inside 2D buildings. " +
                           "The features found are shown in temporary layers.");
            // There is no input to check, so no validator is given.
            layout.AddButtons(null);
        }
    }
}
