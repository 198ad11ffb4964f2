/*
 * Shared base for the catchment editing map tools. A click creates a polygon selection and, when
 * the project type is not Unknown and IsCurrentProjectHystemExtran is false, turns on
 * auto-snapping. For every snap agent whose feature class belongs to the selected runoff area type
 * group, it adds the boundary hit type and records which agents it changed, so deactivation undoes
 * only its own changes. It subscribes to RunoffAreaTypes.SelectionChanged so the snapped set
 * follows the group selection, and unsubscribes on deactivation or project change. Derived tools
 * supply OnStopSelect and feed IsEnabled into LastEnabledState, whose drop to false deactivates
 * the tool.
 */
using System;
using System.Collections.Generic;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Impl;
using FOG.Interfaces;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Editor;
using System.Linq;

namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    /// <summary>
    /// Base class for all catchment editing tools, including auto-snapping
    /// </summary>
    public abstract class CatchmentEditingInteractiveTool : FogMxTool
    {
        /// <summary>
        /// Maps each snap agent matched by the last setup to whether this tool added its boundary
        /// flag; only true entries are reverted on deactivation.
        /// </summary>
        private readonly Dictionary<IFeatureSnapAgent, bool> m_currentFeatureSnapAgentsDic = new Dictionary<IFeatureSnapAgent, bool>();
        /// <summary>
        /// Created anew on each click while auto-snapping is active, and null before the first such
        /// click.
        /// </summary>
        private FogSnappingEnvironment m_snappingEnvironment;

        /// <summary>
        /// Starts false, so a first IsEnabled result of false is no change and does not call
        /// OnDeactivate.
        /// </summary>
        private bool m_lastEnabledState;
        
        /// <summary>
        /// State of canCreateArea variable at last "IsEnabled" call
        /// </summary>
        protected bool LastEnabledState
        {
            get
            {
                return this.m_lastEnabledState;
            }

            set
            {
                // Only a real change acts: a switch to false calls OnDeactivate, so a tool that
                // loses its enabling condition mid-use drops its selection and snapping setup,
                // while repeated false results do nothing.
                if (this.m_lastEnabledState != value)
                {
                    this.m_lastEnabledState = value;
                    if (!value)
                    {
                        this.OnDeactivate();
                    }
                }   
            }
        }

        /// <summary>
        /// Indicate if current tools support auto-snapping
        /// </summary>
        protected bool IsAutoSnappingActive { get; private set; }

        /// <summary>
        /// Calls when catchment tool is selected
        /// </summary>
        protected override void OnClicked()
        {
            InstantiateSelectionTool();
            IsAutoSnappingActive = CurrentProjectType != ProjectTypes.Unknown &&
                                   !this.IsCurrentProjectHystemExtran;
            if (this.IsAutoSnappingActive)
            {
                m_snappingEnvironment = new FogSnappingEnvironment(this.Context);
                // Discards records left from an earlier activation, so the
                // DeactivatePreviousSnapAgents call at the start of SetupFeatureSnapAgents has
                // nothing to revert.
                NullifyCurrentSnapAgents();
                CurrentProject.Structure.RunoffAreaTypes.SelectionChanged += CatchmentTypes_SelectionChanged;
                SetupFeatureSnapAgents();
            }
        }

        /// <summary>
        /// Calls on when tool deactivated
        /// </summary>
        /// <returns></returns>
        public override bool OnDeactivate()
        {
            // Selection and snapping cleanup runs only when the base class allows deactivation;
            // otherwise all state is kept.
            var base_res = base.OnDeactivate();
            if (base_res)
            {
                if (m_mapSelection != null)
                {
                    // BreakSelect discards any partly drawn polygon before the selection object is
                    // dropped.
                    m_mapSelection.BreakSelect();
                    m_mapSelection = null;
                }

                if (this.IsAutoSnappingActive)
                {
                    if (CurrentProject != null) // may be deactivated after project destruction
                    {
                        CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= CatchmentTypes_SelectionChanged;
                    }

                    if (m_snappingEnvironment != null)
                    {
                        // Removes the boundary flag only from agents this tool changed, then
                        // refreshes the snapping window so it shows the restored settings.
                        DeactivatePreviousSnapAgents();
                        m_snappingEnvironment.RefreshSnappingWindow();
                    }

                    NullifyCurrentSnapAgents();
                }

                // Reset so a second OnDeactivate, for example one raised by LastEnabledState,
                // skips the snapping cleanup.
                IsAutoSnappingActive = false;
            }

            return base_res;
        }

        /// <summary>
        /// Calls when selection mode finished.
        /// </summary>
        /// <param name="selection">Selected geometry</param>
        public override void OnStopSelect(IGeometry selection)
        {
        }

        /// <summary>
        /// Should be called when current project type is changed
        /// </summary>
        protected override void OnCurrentProjectChanged()
        {
            // We do not want to process any event in disabled object
            if (CurrentProject != null)
            {
                // Unsubscribes from the project's area type selection, so the handler no longer
                // re-runs snapping setup for it; a later click subscribes again.
                CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= CatchmentTypes_SelectionChanged;
            }
        }

        /// <summary>
        /// Before user will work will tools, we need to initialize SelectionTool
        /// </summary>
        protected virtual void InstantiateSelectionTool()
        {
            // Virtual so derived tools can use another selection mode; this one collects a
            // polygon.
            m_mapSelection = new FogMapSimpleSelectionByPolygon(Context.MxApplication, this, true);
        }

        private void NullifyCurrentSnapAgents()
        {
            m_currentFeatureSnapAgentsDic.Clear();
        }

        private void SetupFeatureSnapAgents()
        {
            DeactivatePreviousSnapAgents();
            IEnumerable<IFogRunoffSourceAreaType> groupItems = CurrentProject.Structure.RunoffAreaTypes.SelectedGroupContent;
            // An agent is picked when its feature class is the same object as the feature class of
            // any area type in the selected group; the query runs lazily inside the foreach.
            IEnumerable<IFeatureSnapAgent> selectedSnapAgents =
                from snapAgent in m_snappingEnvironment.GetAllSnappingAgents()
                where groupItems.Any(areaType => areaType.Element.ESRIFeatureClass == snapAgent.FeatureClass)
                select snapAgent;
            foreach (IFeatureSnapAgent snapAgent in selectedSnapAgents)
            {
                bool wasChanged = false;
                // Example: an agent snapping only to vertices lacks the boundary bit, gets it
                // added and is stored as true; an agent that already had it is stored as false and
                // left alone later.
                if ((snapAgent.HitType & esriGeometryHitPartType.esriGeometryPartBoundary) == 0)
                {
                    snapAgent.HitType |= esriGeometryHitPartType.esriGeometryPartBoundary;
                    wasChanged = true;
                }

                m_currentFeatureSnapAgentsDic[snapAgent] = wasChanged;
            }

            m_snappingEnvironment.RefreshSnappingWindow();
        }

		private void DeactivatePreviousSnapAgents()
		{
            // When no stored agent was changed by this tool, nothing is reverted and the stored
            // entries are kept.
            if (m_currentFeatureSnapAgentsDic.ContainsValue(true))
            {
                bool value;
                foreach (var snapAgent in m_snappingEnvironment.GetAllSnappingAgents())
                {
                    if (m_currentFeatureSnapAgentsDic.TryGetValue(snapAgent, out value))
                    {
                        // XOR toggles the bit, so the check that it is still set keeps the flip
                        // from switching boundary snapping back on if it was already cleared.
                        if (value
                            &&
                            (
                                (snapAgent.HitType &
                                 esriGeometryHitPartType.esriGeometryPartBoundary)
                                >
                                0
                            ))
                        {
                            snapAgent.HitType ^= esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                    }
                }

                NullifyCurrentSnapAgents();
            }
		}


        /// <summary>
        /// Fires when the runoff area type selection changes: reverts the previous group's agents
        /// and applies boundary snapping to the new group.
        /// </summary>
        private void CatchmentTypes_SelectionChanged(object sender, System.EventArgs e)
        {
            SetupFeatureSnapAgents();
        }

    }
}
