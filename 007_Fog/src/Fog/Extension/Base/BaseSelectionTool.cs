/*
 * Runs the shared selection logic for the map selection tools. When a drag finishes, OnStopSelect
 * applies the selection shape to every layer picked as selectable in the current project. Key code
 * 27 pressed while no drag is running clears selections: with no modifier only in those picked
 * layers, with any modifier in every valid loaded feature layer. m_startSelect is the state shared
 * by these methods; it is set by OnStartSelect and reset by every other handler, so the key
 * handling only runs between drags.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using System.Windows.Forms;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
	public abstract class BaseSelectionTool : FOGMxTool
	{
        /// <summary>
        /// True from OnStartSelect until the drag ends, breaks, the tool is clicked or it
        /// deactivates; while true, key code 27 is passed to the base without clearing anything.
        /// </summary>
        private bool m_startSelect = false;

        public BaseSelectionTool() {}

        /// <summary>
        /// The Info demo mode is accepted here without the base check; every other mode still goes
        /// through base.ValidateDemoMode.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.Info)
                return;
            base.ValidateDemoMode(demoMode);
        }
        public override void OnKeyDown(int keyCode, int shift)
        {
            try
            {
                if (!m_startSelect && keyCode == 27 && CurrentProject != null)
                {
                    // shift is zero only when no modifier is held; any modifier switches to the
                    // else branch, which reaches beyond the project's picked layers.
                    if (shift == 0)
                    {
                        if (CurrentProject.Structure.SelectableLayerCases != null && CurrentProject.Structure.SelectableLayerCases.SelectedList != null)
                        {
                            var selLayers = CurrentProject.Structure.SelectableLayerCases.SelectedList;
                            foreach (string selLayer in selLayers)
                            {
                                // Names in SelectedList are looked up in the project structure; a
                                // name with no element is skipped.
                                IFogElement fogElement = CurrentProject.Structure[selLayer];
                                if (fogElement != null)
                                {
                                    // Direct cast: an element that is not an IFogDataLayerSet
                                    // throws, the empty catch below stops the loop, and
                                    // base.OnKeyDown is not reached for that key press.
                                    IFeatureLayer featureLayer = ((IFogDataLayerSet)fogElement).ESRIFeatureLayer;
                                    if (featureLayer != null)
                                    {
                                        Context.DefaultMapContext.ClearSelection(featureLayer);
                                        // Only the selection draw phase is redrawn for the layer.
                                        Context.DefaultMapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // Otherwise clear the selection of all loaded feature layers
                        var featureLayers = Context.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                                               .Where(featureLayer => featureLayer.Valid && CartoUtils.HasNotEmptySelection(featureLayer));

                        // Only layers that are valid and already have a selection are cleared, so
                        // layers with nothing selected are not redrawn.
                        foreach (IFeatureLayer featureLayer in featureLayers)
                        {
                            Context.DefaultMapContext.ClearSelection(featureLayer);
                            Context.DefaultMapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                        }
                    }
                }
                // Runs for every key, including 27, unless an exception was thrown above.
                base.OnKeyDown(keyCode, shift);
            }
            catch (Exception)
            { }
        }
        protected override void OnClicked() 
        { 
            m_startSelect = false; 
        }
        public override bool OnDeactivate()
        {
            m_startSelect = false;
            return base.OnDeactivate();
        }
        public override void OnStartSelect()
        {
            m_startSelect = true;
        }
        public override void OnBreakSelect()
        {
            m_startSelect = false;
        }
        /// <summary>
        /// The drag has ended, so the flag is cleared first, before the checks that may return
        /// early.
        /// </summary>
        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                m_startSelect = false;

                if (CurrentProject == null || CurrentProject.Structure.SelectableLayerCases == null)
                {
                    return;
                }
                if (CurrentProject.Structure.SelectableLayerCases.SelectedList == null)
                {
                    return;
                }

                // Starts from the application's chosen combine mode (new, add, subtract and so
                // on).
                var selectionMethod = Context.MxApplication.SelectionEnvironment.CombinationMethod;

                // Equality means Shift alone; Shift with Ctrl or Alt keeps the application's mode
                // instead of XOR.
                if (Control.ModifierKeys == Keys.Shift)
                {
                    selectionMethod = esriSelectionResultEnum.esriSelectionResultXOR;
                }

                var mapContext = Context.DefaultMapContext;

                var structure = CurrentProject.Structure;
                var selectableLayerCases = CurrentProject.Structure.SelectableLayerCases;

                foreach (string selectedLayer in selectableLayerCases.SelectedList)
                {
                    IFogElement fogElement = structure[selectedLayer];
                    if (fogElement != null)
                    {
                        IFeatureLayer featureLayer = ((IFogDataLayerSet)fogElement).ESRIFeatureLayer;
                        // Layers switched to not selectable are skipped even when they are in the
                        // picked list.
                        if (featureLayer != null && featureLayer.Selectable)
                        {
                            // Each layer gets its own copy, so calibrating and projecting for one
                            // layer's spatial reference does not change the shape used for the
                            // next layer.
                            IGeometry geom = GeometryUtils.CreateCopy(selection);
                            // Calibration runs before projection, both against the same layer
                            // spatial reference.
                            GeometryUtils.Calibrate(geom, ((IFogDataLayerSet)fogElement).ESRISpatialReference);
                            GeometryUtils.Project(geom, ((IFogDataLayerSet)fogElement).ESRISpatialReference);

                            mapContext.SelectFeatures(featureLayer, geom, selectionMethod);
                            mapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Unlike OnKeyDown, failures here are shown to the user as the full exception
                // text.
                Context.ShowErrorMessage(e.ToString());
            }
        }
	}
}
