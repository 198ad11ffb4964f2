/*
 * Provides the shared behaviour of the map selection tools: a finished drag selects features on
 * each selectable layer of the current project, and Escape clears selections. A flag set by
 * OnStartSelect and reset by OnStopSelect, OnBreakSelect, OnClicked and OnDeactivate marks a
 * gesture in progress, during which Escape clears nothing. Demo mode is accepted for the selection
 * usage without asking the base check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fog.WaPlaWrapper.MS4;
using FOG.Extension.Impl;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Basedata;
using CalveNia.DataBaseImplementation.Common;
using CalveNia.ModelControl;

using Fog.Extension.Impl;
using CalveNia.CostumerObjects;
using CalveNia.ModelControl.Entities;
using FOG.Common;
using Fog.Common;
using System.Windows.Forms;
using Fog.HystemExtran.Extension.Properties;
using Fog.Common.ModelObjects;
using Fog.Interfaces.ExchangeFormats.WaPlaXML;
using FOG.WaPlaXML.Interfaces;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.ArcMapUI;

namespace Fog.HystemExtran.Extension.Selection {
    public abstract class BaseSelectionTool : FogMxTool {

        /// <summary>
        /// True between the start of a selection gesture and its end or cancellation; OnKeyDown
        /// reads it to leave selections alone while a gesture runs.
        /// </summary>
        private bool m_startSelect = false;

        protected override void ValidateDemoMode(DemoModeUsage demoMode) {
            // Selection is allowed in demo mode, so this usage returns before the base check;
            // every other usage is still validated by the base.
            if (demoMode == DemoModeUsage.DEMO_SELECTION) {
                return;
            }
            base.ValidateDemoMode(demoMode);
        }

        public override void OnKeyDown(int keyCode, int shift) {
            try {
                // Only Escape, pressed outside a running gesture with a project open, clears
                // selections; shift carries the modifier state, and zero means none is held.
                if (!m_startSelect && (keyCode == (int)Keys.Escape) && CurrentProject != null) {
                    if (shift == 0) { // ohne Modifier, nur selektierbare Layer
                        if (CurrentProject.Structure.SelectableLayerCases != null && CurrentProject.Structure.SelectableLayerCases.SelectedList != null) {
                            IList<string> selectableLayers = CurrentProject.Structure.SelectableLayerCases.SelectedList;
                            foreach (string elementName in selectableLayers) {
                                IFogElement element = CurrentProject.Structure[elementName];
                                // Names whose element or feature layer is missing are skipped
                                // instead of ending the loop.
                                if (element == null) { continue; }
                                IFeatureLayer featureLayer = element.ESRIFeatureLayer;
                                if (featureLayer == null) { continue; }
                                Context.DefaultMapContext.ClearSelection(featureLayer);
                                Context.DefaultMapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                            }
                        }
                    }
                    else { // alle Layer
                        // With any modifier held, each valid feature layer of the map that has a
                        // non-empty selection is cleared, whether or not it is in the project's
                        // selectable list.
                        IEnumerable<IFeatureLayer> selectedLayers = from layer in Context.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                                                                    where layer.Valid && CartoUtils.HasNotEmptySelection(layer)
                                                                    select layer;
                        foreach (IFeatureLayer featureLayer in selectedLayers) {
                            Context.DefaultMapContext.ClearSelection(featureLayer);
                            Context.DefaultMapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                        }
                    }
                }
                // The key reaches the base handler unless an exception was raised first;
                // exceptions are swallowed without a message.
                base.OnKeyDown(keyCode, shift);
            }
            catch (Exception) {
            }
        }

        protected override void OnClicked() {
            m_startSelect = false;
        }

        public override bool OnDeactivate() {
            m_startSelect = false;
            return base.OnDeactivate();
        }

        public override void OnStartSelect() {
            m_startSelect = true;
        }

        public override void OnBreakSelect() {
            m_startSelect = false;
        }

        public override void OnStopSelect(IGeometry selection) {
            try {
                m_startSelect = false;

                // Nothing is selected without a project, a selectable layer list and its selected
                // names.
                if (CurrentProject == null) { return; }
                if (CurrentProject.Structure.SelectableLayerCases == null) { return; }
                IList<string> selectedLayers = CurrentProject.Structure.SelectableLayerCases.SelectedList;
                if (selectedLayers == null) { return; }

                esriSelectionResultEnum combinationMode = Context.MxApplication.SelectionEnvironment.CombinationMethod;
                // Holding Shift alone toggles features with XOR; any other modifier combination
                // keeps the application's configured combination method.
                if (Control.ModifierKeys == Keys.Shift) {
                    combinationMode = esriSelectionResultEnum.esriSelectionResultXOR;
                }

                MapContext mapContext = Context.DefaultMapContext;
                IList<string> selectableLayers = CurrentProject.Structure.SelectableLayerCases.SelectedList;
                foreach (string elementName in selectableLayers) {
                    IFogElement element = CurrentProject.Structure[elementName];
                    if (element == null) { continue; }
                    IFeatureLayer featureLayer = element.ESRIFeatureLayer;
                    if (featureLayer == null) { continue; }
                    if (!featureLayer.Selectable) { continue; }
                    // Each layer gets a fresh copy because Calibrate and Project change the
                    // geometry in place and layers may use different spatial references; reusing
                    // one copy would carry the previous layer's projection forward.
                    IGeometry geometryCopy = selection.CreateCopy<IGeometry>();
                    geometryCopy.Calibrate(element.ESRISpatialReference);
                    GeometryUtils.Project(geometryCopy, element.ESRISpatialReference);
                    mapContext.SelectFeatures(featureLayer, geometryCopy, combinationMode);
                    mapContext.Refresh(featureLayer, esriViewDrawPhase.esriViewGeoSelection);
                }
            }
            catch (Exception ex) {
                // Any failure is shown to the user with the full exception text.
                Context.ShowErrorMessage(ex.ToString());
            }
        }
    }
}
