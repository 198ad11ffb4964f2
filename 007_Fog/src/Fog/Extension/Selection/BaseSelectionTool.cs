/*
 * Selects features in the project's selectable layers using a geometry the user draws, and clears
 * selections on Escape. m_startSelect is set when a drag starts and reset when it ends, is
 * aborted, or the tool is clicked or deactivated. Escape clears selections only while no drag is
 * in progress. Subclasses supply the drawing selector, and OnStopSelect applies its geometry to
 * each selectable layer.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Tool, который предоставляет общий функционал для выделения обьектов
	/// </summary>
	public abstract class BaseSelectionTool : Fog.Extension.Impl.FogMxTool
	{
		/// <summary>
		/// True only between OnStartSelect and the end or abort of that drag.
		/// </summary>
		bool m_startSelect = false;

		/// <summary>
		/// Проверка demoMode
		/// </summary>
		protected override void ValidateDemoMode(DemoModeUsage demoMode)
		{
			// Read-only demo mode skips the base check, so selecting stays available; every other
			// mode is validated by the base class.
			if (demoMode == DemoModeUsage.ReadOnly)
				return;
			
			base.ValidateDemoMode(demoMode);
		}

		public override void OnKeyDown(int keyCode, int shift)
		{
			try
			{
				if (!m_startSelect && keyCode == (int)System.Windows.Forms.Keys.Escape && CurrentProject != null)
				{
					// Escape alone clears only the layers listed as selectable in the project;
					// with any modifier held, every valid feature layer on the map that has a
					// selection is cleared.
					if (shift == 0)
					{
						if (CurrentProject.Structure.SelectableLayerCases != null && CurrentProject.Structure.SelectableLayerCases.SelectedList != null)
						{
							var elementList = CurrentProject.Structure.SelectableLayerCases.SelectedList;
							foreach (var elementName in elementList)
							{
								var element = CurrentProject.Structure[elementName];
								if (element != null)
								{
									var featureLayer = element.ESRIFeatureLayer;
									if (featureLayer != null)
									{
										Context.DefaultMapContext.ClearSelection(featureLayer);
										Context.DefaultMapContext.Refresh(featureLayer, ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
									}
								}

							}
						}
					}
					else
					{
						var featureLayers = Context.DefaultMapContext.GetLayers(ArcMapLayerType.Feature)
							.OfType<IFeatureLayer>()
							.Where((IFeatureLayer featureLayer) => featureLayer.Valid && featureLayer.HasNotEmptySelection());
						foreach (var featureLayer in featureLayers)
						{
							Context.DefaultMapContext.ClearSelection(featureLayer);
							Context.DefaultMapContext.Refresh(featureLayer, ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
						}
					}
				}

				// Runs for every key, after any clearing; exceptions from either step are
				// discarded.
				base.OnKeyDown(keyCode, shift);
			}
			catch (Exception)
			{
			}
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

		public override void OnStopSelect(IGeometry selection)
		{
			try
			{
				m_startSelect = false;
				if (CurrentProject == null || CurrentProject.Structure.SelectableLayerCases == null)
					return;

				if (CurrentProject.Structure.SelectableLayerCases.SelectedList == null)
					return;

				var combinationMethod = Context.MxApplication.SelectionEnvironment.CombinationMethod;

				// Holding Shift alone, with no other modifier, toggles features in and out of the
				// selection instead of using the application's combination method.
				if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
					combinationMethod = esriSelectionResultEnum.esriSelectionResultXOR;

				var mapControl = Context.DefaultMapContext;

				foreach (var elementName in CurrentProject.Structure.SelectableLayerCases.SelectedList)
				{
					var element = CurrentProject.Structure[elementName];
					if (element != null)
					{
						var featureLayer = element.ESRIFeatureLayer;
						if (featureLayer != null && featureLayer.Selectable)
						{
							// Each layer gets its own copy, calibrated and projected to that
							// layer's spatial reference, so layers with different references
							// neither change the drawn geometry nor each other's input.
							var selectionCopy = GeometryUtils.CreateCopy(selection);
							GeometryUtils.Calibrate(selectionCopy, element.ESRISpatialReference);
							GeometryUtils.Project(selectionCopy, element.ESRISpatialReference);
							mapControl.SelectFeatures(featureLayer, selectionCopy, combinationMethod);
							mapControl.Refresh(featureLayer, ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Context.ShowErrorMessage(ex.ToString());
			}
		}
	}
}
