/*
 * Divides site areas along 2D model boundaries by collecting parameters from a dialog and running
 * He7SiteAreaDividerByElement with an ArcMap progress bar. The division can be limited to a copy
 * of the current map extent. Afterwards the user is warned if overlapping boundaries took part,
 * and each updated element that has a layer is redrawn.
 */
using System.Linq;

using ESRI.ArcGIS.Carto;

using FOG.Common;
using FOG.Interfaces;

using FOG.Project.HystemExtran7.Catchment;
using FOG.Project.HystemExtran7.Catchment.Division;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common.ProgressBars;
using ESRI.ArcGIS.Geometry;

using FOG.Project.Structure;

namespace CalveNia.HE7Flooding2D.TopologyTools
{
    /// <summary>
    /// Divides site areas along the 2D model boundaries.
    /// </summary>
    public class SiteAreaDividerBy2DModelBoundaries
    {

        #region Fields (1)

        /// <summary>
        /// <see cref="ApplicationContext"/>.
        /// </summary>
        private readonly ApplicationContext m_appContext; 
        #endregion Fields

        #region Constructors (1)

        public SiteAreaDividerBy2DModelBoundaries()
        {
            m_appContext = Fog2DStructureContext.Instance.GetApplicationContext();
        }

        /// <summary>
        /// Splits catchments by a 2DArea feature class.
        /// </summary>
        public void DivideSiteAreasOnCatchmentBorder()
        {
            He7SiteAreaDividerByElementParameters parameters;
            IFogStructure he7Structure = Fog2DStructureContext.Instance.Structure;
            // The dialog is disposed once its parameters are read, and a cancel ends the tool
            // before any division.
            using (var dialog = new He7Flooding2DDivideSiteAreasByModelBoundaryDialog(he7Structure))
            {
                if (dialog.ShowDialog(he7Structure.Project.OwnerHWnd) != System.Windows.Forms.DialogResult.OK)
                    return;

                parameters = dialog.Parameters;
            }

            He7SiteAreaDividerByElement divider;

            // Initialize the progress dialog 
            using (var progressBar = new ArcMapProgressDialogProgressBar(m_appContext.ApplicationWnd.Handle.ToInt32()))
            {
                // Initialize parameters
                divider = new He7SiteAreaDividerByElement
                {
                    Structure = he7Structure,
                    ProgressBar = progressBar,
                    Parameters = parameters,
                    Caption = Resources.DIVIDE_SITE_AREAS_ALONG_2D_MODEL_BOUNDARIES_OPERATION
                };


                if (parameters.UseCurrentMapExtent)
                {
                    // A copy is passed so the divider does not hold the map's own envelope object.
                    divider.DomainExtent = GeometryUtils.CreateCopy<IEnvelope>(m_appContext.DefaultMapContext.Extent);
                }
                // Do the actual dividing
                divider.DivideAreas();
            }

            // The flag is read after the progress bar is disposed, so the warning appears once the
            // progress display has closed.
            if (divider.IsDividedByOverlappingDevisionElements)
            {
                m_appContext.ShowWarningMessage("Site areas were divided by overlapping 2d model boundaries");
            }

            // Update the editing or active map
            foreach (
                IFogElement element in
                    divider.UpdatedElements.Where(element => element.ESRIFeatureLayer != null))
            {
                m_appContext.DefaultMapContext.Refresh((ILayer)element.ESRIFeatureLayer);

            }
        } 
        #endregion Constructors
    }
}
