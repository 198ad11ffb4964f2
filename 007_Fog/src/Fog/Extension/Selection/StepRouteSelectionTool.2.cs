/*
 * A map tool that builds a pipe-and-manhole route step by step from rectangle or click selections.
 * Clicking the tool creates the map selection helper and a RouteFunctionality for the current
 * project, and subscribes to selection changes. Each finished selection performs one route step,
 * copies the selected manhole and pipe OIDs into the project's routing selection and redraws both
 * layers. Deactivating the tool or switching project releases all of this through ReleaseAll, and
 * Escape clears the route built so far.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.Controls;
using FOG.Extension.Base;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Selection
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("08DA2D4E-ABD5-43E8-A27B-8ABB1F8BED6D")]
	[ComVisible(true)]
	[ProgId("FOG.Extension.Base.StepRouteSelectionTool")]
	public sealed class StepRouteSelectionTool : FOGMxTool
	{
		// Fields
		private RouteFunctionality m_routeFunctionality;

		// Constructors
		public StepRouteSelectionTool()
		{
			CurrentCursor = Cursors.Cross;
			BitmapName = "FOG.Extension.Selection.res.StepRouteSelectionTool.bmp";

			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "FOGDesign_StepRouteSelectionTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.All, Resources.STEP_ROUTE_SELECTION_TOOL);
		}

		protected override void OnClicked()
		{
			m_mapSelection = new FogMapSelectAndClickRectangularSelection(Context.Application, this);
			m_routeFunctionality = new RouteFunctionality(CurrentProject);
			Extension.ActiveViewEvents.SelectionChanged += SelectionChanged;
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

		/// <summary>
		/// Key code 27 is Escape; other keys are ignored.
		/// </summary>
		public override void OnKeyDown(int keyCode, int shift)
		{
			switch(keyCode)
			{
				case 27:
					// If the tool was released or never clicked, the route state is null and there
					// is nothing to discard.
					if (m_routeFunctionality != null)
						m_routeFunctionality.ClearSelection();
					break;
			}
		}

		public override void OnStopSelect(IGeometry selection)
		{
			// Ignore selections made before the tool was clicked or after it was released.
			if (m_routeFunctionality == null)
				return;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// With no last manhole (negative OID), the previous selection is cleared before
				// the step.
				if (m_routeFunctionality.LastSelectedManholeOID < 0)
				{
					m_routeFunctionality.ClearSelection();
				}

				// Only a nonzero step result updates the routing selection and redraws.
				if (m_routeFunctionality.PerformStep(selection, 0) != 0)
				{
					IFogRoutingSelectionOids routing = CurrentProject.Structure.ObjectGroupFactory.RoutingSelection;

					routing.SelectedManholeOids = m_routeFunctionality.SelectedManholeOIDs;
					routing.SelectedPipeOids = m_routeFunctionality.SelectedPipeOIDs;

					var layer = CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
                    Context.DefaultMapContext.Refresh(layer, ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
					Context.DefaultMapContext.RefreshTocSelectionView(layer);

					var layer2 = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
                    Context.DefaultMapContext.Refresh(layer2, ESRI.ArcGIS.Carto.esriViewDrawPhase.esriViewGeoSelection);
					Context.DefaultMapContext.RefreshTocSelectionView(layer2);
				}

				// If the step left no last manhole, the current map selection is ended.
				if (m_routeFunctionality.LastSelectedManholeOID < 0)
				{
					m_mapSelection.BreakSelect();
				}
			}
			catch (FogValidationException ex)
			{
				Context.ShowWarningMessage(ex.Message);
			}
			catch (Exception ex)
			{
				Context.ShowErrorMessage(ex.ToString());
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void SelectionChanged()
		{
			if (m_mapSelection != null)
			{
				// Ends the interactive selection once neither the manhole nor the pipe layer has
				// any selection.
				if (!CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].IsExistSelection &&
				!CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].IsExistSelection)
				{
					m_mapSelection.BreakSelect();
				}
			}
		}

		private void ReleaseAll()
		{
			// Each step tolerates an already released state, so both OnDeactivate and a project
			// change may run it; unsubscribing stops SelectionChanged from firing after release.
			if (m_routeFunctionality != null)
			{
				m_routeFunctionality.Dispose();
				m_routeFunctionality = null;
			}
			m_mapSelection = null;
			if (Extension != null)
			{
				Extension.ActiveViewEvents.SelectionChanged -= SelectionChanged;
			}
		}
	}
}
