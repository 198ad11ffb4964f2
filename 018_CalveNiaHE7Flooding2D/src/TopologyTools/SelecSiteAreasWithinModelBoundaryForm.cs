using FOG.Interfaces;
using FOG.Project;
using CalveNia.HE7Flooding2D.CommonControls;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Confirms selecting the roads, greens and waters that lie inside the 2D model boundaries.
    /// </summary>
    public class SelecSiteAreasWithinModelBoundaryForm : StandardApplicationDialog
    {
        public SelecSiteAreasWithinModelBoundaryForm()
        {
            DialogHelpCode = FogHelpCodes.SelectManholesWithinModelBoundary;
            var layout = new DialogLayout(this, "Select site areas within the model boundaries");
            layout.AddText("The roads, greens and waters lying inside the 2D model boundaries are selected.");
            layout.AddButtons(null);
        }
    }
}
