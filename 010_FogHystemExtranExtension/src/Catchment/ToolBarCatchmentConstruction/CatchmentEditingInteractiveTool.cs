/*
 * Base class for catchment editing tools. On click it creates a polygon selection helper. For
 * project types other than All and HystemExtran it also turns on boundary snapping for the feature
 * classes of the selected runoff area types, recording which snap agents it changed so that
 * deactivation undoes only those changes. It rebuilds the agent set whenever the runoff area type
 * selection changes.
 */
using Fog.Extension.Impl;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fog.HystemExtran.Extension.Catchment.ToolBarCatchmentConstruction
{
    public abstract class CatchmentEditingInteractiveTool : FogMxTool
    {
        /// <summary>
        /// Maps each snap agent this tool configured to true when the tool itself added the
        /// boundary hit type, and to false when boundary snapping was already on.
        /// </summary>
        private readonly Dictionary<IFeatureSnapAgent, bool> m_currentFeatureSnapAgentsDic =
            new Dictionary<IFeatureSnapAgent, bool>();

        private FogSnappingEnvironment m_snappingEnvironment;

        private bool m_lastEnabledState;
        protected bool LastEnabledState
        {
            get { return m_lastEnabledState; }
            // Deactivation runs only on a change to false; assigning the same value again does
            // nothing.
            set
            {
                if (m_lastEnabledState != value)
                {
                    m_lastEnabledState = value;

                    if (!value)
                    {
                        OnDeactivate();
                    }
                }
            }
        }

        protected bool IsAutoSnappingActive { get; private set; }

        protected override void OnClicked()
        {
            InstantiateSelectionTool();

            // For example, a HystemExtran project or the project type All leaves auto snapping
            // off, so none of the snapping setup below runs.
            IsAutoSnappingActive = (CurrentProjectType != ProjectTypes.All) && !IsCurrentProjectHystemExtran;

            if (IsAutoSnappingActive)
            {
                m_snappingEnvironment = new FogSnappingEnvironment(Context);

                NullifyCurrentSnapAgents();

                CurrentProject.Structure.RunoffAreaTypes.SelectionChanged += CatchmentTypes_SelectionChanged; 

                SetupFeatureSnapAgents();
            }
        }

        public override bool OnDeactivate()
        {
            var success = base.OnDeactivate();

            if (success)
            {
                // If after OnDeactivate and OnStopSelect the exeception was thrown
                // the selection box remained on screen...
                if (m_mapSelection != null)
                {
                    m_mapSelection.BreakSelect();
                    m_mapSelection = null;
                }

                if (IsAutoSnappingActive)
                {
                    if (CurrentProject != null)
                    {
                        CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= CatchmentTypes_SelectionChanged;
                    }

                    if (m_snappingEnvironment != null)
                    {
                        DeactivatePreviousSnapAgents();
                        m_snappingEnvironment.RefreshSnappingWindow();
                    }
                    NullifyCurrentSnapAgents();
                }

                // This is reset in every case, so a later deactivation without a new click skips
                // the snapping cleanup.
                IsAutoSnappingActive = false;
            }

            return success;
        }

        public override void OnStopSelect(IGeometry selection)
        {
        }

        /// <summary>
        /// This only unsubscribes from the project that is current at this point; the handler is
        /// added again on the next click when auto snapping is active.
        /// </summary>
        protected override void OnCurrentProjectChanged()
        {
            // cannot add to it previously... so try to remove only
            if (CurrentProject != null)
            {
                CurrentProject.Structure.RunoffAreaTypes.SelectionChanged -= CatchmentTypes_SelectionChanged;
            }
        }

        protected virtual void InstantiateSelectionTool()
        {
            m_mapSelection = new FogMapSimpleSelectionByPolygon(Context.MxApplication, this, true);
        }


        private void NullifyCurrentSnapAgents()
        {
            m_currentFeatureSnapAgentsDic.Clear();
        }

        private void SetupFeatureSnapAgents()
        {
            // Earlier changes are undone first, so an agent that drops out of the new selection
            // does not keep a boundary flag this tool added.
            DeactivatePreviousSnapAgents();

            var groupItems = CurrentProject.Structure.RunoffAreaTypes.SelectedGroupContent;

            // Now setup/activate snap agents only from features to be edited
            var currentSnapAgents = m_snappingEnvironment.GetAllSnappingAgents().Where(
                snapAgent => groupItems.Any(areaType => areaType.Element.ESRIFeatureClass == snapAgent.FeatureClass));

            // Agents are matched by feature class against the elements of the selected runoff area
            // group.
            foreach (var snapAgent in currentSnapAgents)
            {
                var needToDisableState = false;
                // Example: an agent whose HitType has only the vertex flag gets the boundary flag
                // ORed in and is stored as true; an agent that already snaps to boundaries is
                // stored as false and left unchanged.
                if ((snapAgent.HitType & esriGeometryHitPartType.esriGeometryPartBoundary) == 0)
                {
                    snapAgent.HitType |= esriGeometryHitPartType.esriGeometryPartBoundary;
                    needToDisableState = true;
                }
                m_currentFeatureSnapAgentsDic[snapAgent] = needToDisableState;
            }

            m_snappingEnvironment.RefreshSnappingWindow();
        }

        private void DeactivatePreviousSnapAgents()
        {
            if (m_currentFeatureSnapAgentsDic.ContainsValue(true))
            {
                bool needToDisableState;
                foreach (var snapAgent in m_snappingEnvironment.GetAllSnappingAgents())
                {
                    if (m_currentFeatureSnapAgentsDic.TryGetValue(snapAgent, out needToDisableState))
                    {
                        if (needToDisableState && ((snapAgent.HitType & esriGeometryHitPartType.esriGeometryPartBoundary) > 0))
                        {
                            // Subtraction removes only the boundary flag, because the check above
                            // ensures it is set, and it happens only where this tool added that
                            // flag.
                            snapAgent.HitType -= esriGeometryHitPartType.esriGeometryPartBoundary;
                        }
                    }
                }
                NullifyCurrentSnapAgents();
            }
        }


        private void CatchmentTypes_SelectionChanged(object sender, EventArgs e)
        {
            // Rebuilds the agent set while the tool is subscribed, that is, between a click with
            // auto snapping and the following deactivation.
            SetupFeatureSnapAgents();
        }
    }
}
