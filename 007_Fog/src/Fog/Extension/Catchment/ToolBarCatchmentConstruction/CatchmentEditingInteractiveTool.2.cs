/*
 * Abstract base for catchment editing map tools. A click starts a polygon selection. For projects
 * that are neither ProjectTypes.All nor HystemExtran, it also turns on boundary snapping for the
 * feature classes of the selected runoff area type group. The dictionary records which snap agents
 * this tool switched on, so only those changes are undone later. The SelectionChanged subscription
 * made on click keeps snapping in step with the group selection and is removed on deactivation or
 * project change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geometry;

using FOG.Interfaces;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
    public abstract class CatchmentEditingInteractiveTool : FOGMxTool 
    {
        protected CatchmentEditingInteractiveTool()
            : base() { }

        /// <summary>
        /// Only a real change is acted on. Going from true to false deactivates the tool; setting
        /// the same value does nothing.
        /// </summary>
        protected Boolean LastEnabledState
        {
            get { return m_lastEnabledState; }
            set 
            {
                if (m_lastEnabledState != value)
                {
                    m_lastEnabledState = value;

                    if (!value)
                    {
                        this.OnDeactivate();
                    }
                }
            }
        }

        /// <summary>
        /// Recomputed on every click and cleared on successful deactivation. It decides whether
        /// deactivation has snapping work to undo.
        /// </summary>
        protected Boolean IsAutoSnappingActive
        { 
            get; 
            private set; 
        }

        protected override void OnClicked()
        {
            this.InstantiateSelectionTool();

            // Auto snapping is skipped for ProjectTypes.All and for HystemExtran projects.
            this.IsAutoSnappingActive = this.CurrentProjectType != ProjectTypes.All && !this.IsCurrentProjectHystemExtran;
            if (this.IsAutoSnappingActive)
            {
                // Each click builds a new snapping environment and starts with an empty record of
                // agents this tool changed.
                m_snappingEnvironment = new FogSnappingEnvironment(this.Context);
                this.NullifyCurrentSnapAgents();

                // The subscription is made before the first setup, so later group changes re-run
                // the same setup.
                this.CurrentProject.Structure.RunoffAreaTypes.SelectionChanged += this.CatchmentTypes_SelectionChanged;
                this.SetupFeatureSnapAgents();
            }
        }

        public override bool OnDeactivate()
        {
            // Cleanup happens only when the base class allows deactivation; otherwise the
            // selection and snapping stay as they are.
            Boolean isSucceed = base.OnDeactivate();
            if (isSucceed)
            {
                if (m_mapSelection != null)
                {
                    m_mapSelection.BreakSelect();
                    m_mapSelection = null;
                }

                if (this.IsAutoSnappingActive)
                {
                    if (this.CurrentProject != null)
                    {
                        // The handler can only be removed while a project is still available to
                        // reach RunoffAreaTypes.
                        this.CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= this.CatchmentTypes_SelectionChanged;
                    }

                    if (m_snappingEnvironment != null)
                    {
                        // Agents this tool switched on get the boundary hit removed, then the
                        // snapping window is redrawn to show it.
                        this.DeactivatePreviousSnapAgents();
                        m_snappingEnvironment.RefreshSnappingWindow();
                    }
                    this.NullifyCurrentSnapAgents();
                }
                this.IsAutoSnappingActive = false;
            }
            return isSucceed;
        }

        /// <summary>
        /// This base ignores the finished selection geometry.
        /// </summary>
        public override void OnStopSelect(IGeometry selection)
        {
        }

        /// <summary>
        /// Removes the snapping handler from the current project's runoff area types. It leaves
        /// agent hit types alone.
        /// </summary>
        protected override void OnCurrentProjectChanged()
        {
            if (this.CurrentProject != null)
            {
                this.CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= this.CatchmentTypes_SelectionChanged;
            }
        }

        /// <summary>
        /// The default selection is drawn as a polygon. Being virtual, a derived tool can install a
        /// different selection object.
        /// </summary>
        protected virtual void InstantiateSelectionTool()
        {
            m_mapSelection = new FogMapSimpleSelectionByPolygon(this.Context.MxApplication, this, true);
        }

        private void NullifyCurrentSnapAgents()
        {
            m_currentFeatureSnapAgentsDic.Clear();
        }

        /// <summary>
        /// Changes from the previous group are undone first. Then every snap agent whose feature
        /// class belongs to an area type in the selected group is set to hit boundaries. For
        /// example, an agent without the boundary bit gains it and is recorded true. An agent that
        /// already had it is recorded false, so it keeps the bit on deactivation.
        /// </summary>
        private void SetupFeatureSnapAgents()
        {
            this.DeactivatePreviousSnapAgents();

            IEnumerable<IFogRunoffSourceAreaType> groupItems = this.CurrentProject.Structure.RunoffAreaTypes.SelectedGroupContent;
            // Every area type in the selected group must have an Element, because its feature
            // class is read here.
            var needyFeatureAgents =
                from snapAgent in m_snappingEnvironment.GetAllSnappingAgents()
                where groupItems.Any(areaType => areaType.Element.ESRIFeatureClass == snapAgent.FeatureClass)
                select snapAgent;

            Boolean activatedState;
            foreach (IFeatureSnapAgent featureSnapAgent in needyFeatureAgents)
            {
                activatedState = false;
                if ((featureSnapAgent.HitType & esriGeometryHitPartType.esriGeometryPartBoundary) == 0)
                {
                    featureSnapAgent.HitType |= esriGeometryHitPartType.esriGeometryPartBoundary;
                    activatedState = true;
                }
                m_currentFeatureSnapAgentsDic[featureSnapAgent] = activatedState;
            }
            m_snappingEnvironment.RefreshSnappingWindow();
        }

        /// <summary>
        /// Work happens only if some agent was switched on by this tool. Otherwise the record is
        /// kept, and the next setup overwrites its entries.
        /// </summary>
        private void DeactivatePreviousSnapAgents()
        {
            if (m_currentFeatureSnapAgentsDic.ContainsValue(true))
            {
                Boolean activatedState;
                foreach (IFeatureSnapAgent featureSnapAgent in m_snappingEnvironment.GetAllSnappingAgents())
                {
                    if (m_currentFeatureSnapAgentsDic.TryGetValue(featureSnapAgent, out activatedState))
                    {
                        if (activatedState && (featureSnapAgent.HitType & esriGeometryHitPartType.esriGeometryPartBoundary) > 0)
                        {
                            // Subtracting the flag is safe only because the bit was just checked
                            // as set; it clears just that bit.
                            featureSnapAgent.HitType -= esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                    }
                }
                this.NullifyCurrentSnapAgents();
            }
        }

        /// <summary>
        /// Any change of the selected area type group rebuilds the snapping set for the new group.
        /// </summary>
        private void CatchmentTypes_SelectionChanged(Object sender, EventArgs e)
        {
            this.SetupFeatureSnapAgents();
        }

        #region Fields
        private FogSnappingEnvironment m_snappingEnvironment;
        private Boolean m_lastEnabledState;
        /// <summary>
        /// Maps each snap agent seen during setup to true when this tool added the boundary hit, so
        /// only those agents are restored.
        /// </summary>
        private readonly Dictionary<IFeatureSnapAgent, Boolean> m_currentFeatureSnapAgentsDic = new Dictionary<IFeatureSnapAgent, bool>();
        #endregion
    }
}
