using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Provides strategy specific to various UI workflows to create area type instances.
    /// </summary>
    public class FogAreaConstructionFromUiWorkflow : IFogAreaConstructionFromUiWorkflow
    {
        public FogAreaConstructionFromUiWorkflow(IFogStructure structure)
        {
            Structure = structure;
        }

        /// <summary>
        /// Gets reference to main structure.
        /// </summary>
        public IFogStructure Structure { get; private set; }
        /// <summary>
        /// Gets or sets FogExtension needed to obtain request objects from main ArcMap View.
        /// </summary>
        public IFogExtension Extension { get; set; }
        private IFogSettingsManager Settings
        {
            // Throws NullReferenceException if Extension has not been assigned before use.
            get { return Extension.Options; }
        }
        protected IFogCatchmentCreator CatchmentCreator
        {
            get { return Structure.Catchment.CatchmentEditor.Creator; }
        }
        public virtual bool CanCreateArea
        {
            get
            {
                // Only the first area type of the selected group is checked, so other types in the
                // group do not affect the result.
                var fogRunoffSourceAreaType = Structure.RunoffAreaTypes.FirstOrDefaultItemInSelectedGroup;
                return IsAreaTypeConnectedToMapAndDatabase(fogRunoffSourceAreaType);
            }
        }

        /// <summary>
        /// Requires an element that is a feature class and also has a map layer; a null area type
        /// or element gives false.
        /// </summary>
        protected static bool IsAreaTypeConnectedToMapAndDatabase(IFogRunoffSourceAreaType areaType)
        {
            if (areaType != null)
            {
                var element = areaType.Element;
                return element != null && element.IsFeatureClass && element.ESRIFeatureLayer != null;
            }
            return false;
        }

        /// <summary>
        /// Creates a new area at structure using given geometry and default construction parameters.
        /// </summary>
        public void CreateNewAreaFromUi(IGeometry geometry)
        {
            // Copies the auto-assign options onto the shared creator before every create, so
            // changes to the settings take effect on the next area.
            CatchmentCreator.AutoAssignCatchmentsAfterCreating = Settings.ProjectSettings.AutoAssignCatchmentsAfterCreating;
            CatchmentCreator.AutoAssignDistance = Settings.ProjectSettings.AutoAssignDistance;
            // Default parameters, so ShowDialog is true and there is no parent row, custom values
            // or connections.
            var newAreaOid = CatchmentCreator.CreateCatchment(geometry, new FogAreaConstructionParameters());
            OnNewAreaCreated(newAreaOid);
        }

        /// <summary>
        /// Hook for derived workflows; receives the object id returned by CreateCatchment.
        /// </summary>
        protected virtual void OnNewAreaCreated(int areaOid)
        {
        }
    }
}
