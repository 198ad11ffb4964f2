/*
 * Provides an ArcMap tool, exposed to COM, that selects a route of pipes and manholes from
 * rectangle or click selections. The route logic lives in a RouteFunctionality created when the
 * tool is clicked. Each finished selection geometry drives PerformStep repeatedly; afterwards, the
 * route's OID arrays are copied into the project's routing selection and both layers are redrawn.
 * Deactivation or a project change disposes the route and unsubscribes the view handler, and
 * Escape clears the route while the tool stays active.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.SystemUI;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.Controls;
using FOG.Extension.Base;
using FOG.GraphControls;
using FOG.Interfaces;

namespace FOG.Extension.Selection
{
    [Guid("28145A46-05F7-4e34-93EF-AD1E8262C297")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.RouteSelectionTool")]
    [ComVisible(true)]
    public sealed class RouteSelectionTool : FOGMxTool
    {
        #region Fields

        /// <summary>
        /// Created in OnClicked and disposed by ReleaseAll; null until the tool is clicked, and
        /// OnStopSelect then does nothing.
        /// </summary>
        private RouteFunctionality m_routeFunctionality;
        #endregion

        #region Constructor

        public RouteSelectionTool()
        {
            CurrentCursor = System.Windows.Forms.Cursors.Cross;

            BitmapName = "FOG.Extension.Selection.res.RouteSelectionTool.bmp";

            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "FOG.Selection.RouteSelectionTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            // Set message strings - captions etc.
            SetCaptionMessageTooltip(ProjectTypes.NONE,
                FOG.Extension.Properties.Resources.ROUTE_SELECTION_TOOL
                );
        }
        #endregion

        #region ToolbarFunctions

        protected override void OnClicked()
        {
            // Selection helper for this tool; it is broken off by BreakSelect when no route start
            // is held or the view loses its selection.
            m_mapSelection = new FogMapSelectAndClickRectangularSelection(this.Context.Application, this);

            m_routeFunctionality = new RouteFunctionality(this.CurrentProject);
            // Lets SelectionChanged break the pending map selection when neither manholes nor
            // pipes stay selected.
            this.Extension.ActiveViewEvents.SelectionChanged += new IFOGActiveViewEvents_SelectionChangedEventHandler(SelectionChanged);
        }

        public override bool OnContextMenu(int x, int y)
        {
            // Returning true marks the right click as handled by the tool.
            return true;
        }

        public override bool OnDeactivate()
        {
            ReleaseAll();

            return true;
        }

        protected override void OnCurrentProjectChanged()
        {
            ReleaseAll();
        }

        public override void OnKeyDown(int keyCode, int shift)
        {

            switch (keyCode)
            {
                case (int)Keys.Escape:
                    if (m_routeFunctionality != null)
                    {
                        m_routeFunctionality.ClearSelection();
                    }
                    break;
            }
        }

        public override void OnStopSelect(IGeometry selection)
        {
            if (m_routeFunctionality == null)	// should not happen, force solve
            {
                return;
            }

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                int foundSelections = 0;
                // A fresh start wipes any leftover map and routing selection before the first
                // manhole is sought.
                if (m_routeFunctionality.LastSelectedManholeOID < 0)
                {
                    m_routeFunctionality.ClearSelection();
                }

                int previousStepType = 0;
                int stepType;
                // The same geometry is stepped repeatedly, so one selection can run along several
                // manholes until no step is possible. The loop also stops after a reversal, where
                // a forward and a backward step sum to 0, as with previous 1 then -1; repeated
                // steps in one direction continue.
                while ((stepType = m_routeFunctionality.PerformStep(selection, previousStepType)) != 0)
                {
                    foundSelections++;

                    if ((stepType + previousStepType) == 0)
                    {
                        break;
                    }

                    previousStepType = stepType;
                }

                // Only a run with at least one step updates the routing selection and redraws; the
                // arrays are in route order, oldest first.
                if (foundSelections > 0)
                {
                    // Set these values so that functions that need to work with these values can get them
                    IFogRoutingSelectionOids routingSelection = this.CurrentProject.Structure.ObjectGroupFactory.RoutingSelection;
                    routingSelection.SelectedManholeOids = m_routeFunctionality.SelectedManholeOIDs;
                    routingSelection.SelectedPipeOids = m_routeFunctionality.SelectedPipeOIDs;

                    IFeatureLayer pipeFeatureLayer = this.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
                    Context.DefaultMapContext.Refresh(pipeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
                    Context.DefaultMapContext.RefreshTocSelectionView(pipeFeatureLayer);

                    IFeatureLayer manholeFeatureLayer = this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
                    Context.DefaultMapContext.Refresh(manholeFeatureLayer, esriViewDrawPhase.esriViewGeoSelection);
                    Context.DefaultMapContext.RefreshTocSelectionView(manholeFeatureLayer);
                }

                // Still having no start manhole means the first selection found no manhole or
                // several of them.
                if (m_routeFunctionality.LastSelectedManholeOID < 0)
                {
                    // Free mapselection since first selection failed
                    m_mapSelection.BreakSelect();
                }
            }
            catch (FogValidationException vex)
            {
                // Validation problems are shown as warnings and anything else as an error with its
                // full text; the wait cursor is reset either way.
                this.Context.ShowWarningMessage(vex.Message);
            }
            catch (Exception ex)
            {
                this.Context.ShowErrorMessage(ex.ToString());
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        #region Events

        /// <summary>
        /// Breaks the pending map selection once neither manholes nor pipes have a selection, or
        /// when no project is open.
        /// </summary>
        private void SelectionChanged()
        {
            if (m_mapSelection != null)
            {
                if (this.CurrentProject == null ||
                    (!this.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].IsExistSelection &&
                     !this.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].IsExistSelection
                    ))
                {
                    // Case: selections are not made, break selection
                    m_mapSelection.BreakSelect();
                }
            }
        }
        #endregion

        #region other

        /// <summary>
        /// Disposes the route, which removes its own view handler, then removes this tool's
        /// handler; m_mapSelection is dropped without calling BreakSelect.
        /// </summary>
        private void ReleaseAll()
        {
            if (m_routeFunctionality != null)
            {
                m_routeFunctionality.Dispose();
                m_routeFunctionality = null;
            }

            m_mapSelection = null;

            if (this.Extension != null)
            {
                this.Extension.ActiveViewEvents.SelectionChanged -= SelectionChanged;
            }
        }
        #endregion
        #endregion
    }
}
