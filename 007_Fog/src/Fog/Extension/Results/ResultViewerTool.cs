/*
 * Base for tools that show simulation results for a network element the user picks on the map.
 * OnClicked starts a rectangle selection. When it ends, OnStopSelect widens a click-sized
 * selection into a circle and queries the feature class named by the selected time-series
 * description for intersecting features with non-empty ids. If several match, the user picks one,
 * and the id goes to the abstract ShowResultInfo. The tool is enabled only when a simulation and a
 * selected description exist.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;
using FOG.Project;

namespace Fog.Extension.Results
{
	public abstract class ResultViewerTool : FogMxTool
	{
	    #region Constants

		/// <summary>
		/// Screen radius, in pixels, of the search circle used when the selection is effectively a
		/// single click.
		/// </summary>
		private const int TOLERANCE_IN_PIXELS = 12;

        #endregion

		#region Properties

		protected abstract string ChooseSingleElementDialogCaption { get; }

		#endregion

		#region Geometry related methods

        /// <summary>
        /// Returns the selection unchanged unless its envelope spans fewer than 4 pixels both
        /// across and down on screen. In that case it returns a circle around the envelope centre,
        /// with a radius equal to the map distance covered by 12 pixels to the right of the centre.
        /// Example: a click whose corners map to the same screen point becomes a circle 12 pixels'
        /// worth of map units wide in radius.
        /// </summary>
        private IGeometry ConstructSearchArea(IGeometry originalGeometry)
		{
			var result = originalGeometry;
			var originalEnvelope = originalGeometry.Envelope;
			var centerPoint = GeometryUtils.GetCenterPoint(originalGeometry.Envelope);

			var ulScreenPoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(originalEnvelope.UpperLeft);
			var lrScreenPoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(originalEnvelope.LowerRight);

			// Если разница между экранными координатами меньше нескольких пикселей,
			// то ищем в определённом радиусе
			if (Math.Abs(ulScreenPoint.X - lrScreenPoint.X) < 4
				&& Math.Abs(ulScreenPoint.Y - lrScreenPoint.Y) < 4)
			{
				var centerScreenPoint = Context.DefaultMapContext.GetMouseCoordFromMapPoint(centerPoint);
				var tolerancePoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(centerScreenPoint.X + TOLERANCE_IN_PIXELS, centerScreenPoint.Y);
				// The tolerance point is brought into the centre point's spatial reference so the
				// radius is measured in one coordinate system.
				GeometryUtils.Project(tolerancePoint, centerPoint.SpatialReference);
				result = GeometryUtils.CreateCirclePolygon(centerPoint,
					Math.Sqrt(Math.Pow(centerPoint.X - tolerancePoint.X, 2) + Math.Pow(centerPoint.Y - tolerancePoint.Y, 2)));
			}
			
			return result;
		}

		#endregion

		#region Selection methods

		protected ResultViewerTool()
		{
			this.CurrentCursor = Cursors.Cross;
		}

		protected override void OnClicked()
		{
			this.m_mapSelection =
				new FogMapSimpleSelectionByRectangle(
					this.Context.MxApplication, this);
		}

		/// <summary>
		/// Cancels any selection still in progress before the base deactivation runs.
		/// </summary>
		public override bool OnDeactivate()
		{
			if (this.m_mapSelection != null)
			{
				m_mapSelection.BreakSelect();
				this.m_mapSelection = null;
			}

			return base.OnDeactivate();
		}

		protected override bool IsEnabled()
		{
			return
				base.IsEnabled()
                && CurrentProject.Structure.Simulation != null
                && CurrentProject.Structure.SimulationTimeSeriesTypes != null
                && CurrentProject.Structure.SimulationTimeSeriesTypes.Count > 0
                && CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription != null;
		}

		void SelectResultsBySearchPolygon(IGeometry selection, IPoint clickPoint)
		{
			// A CurrentIndex below zero means no description is chosen, and nothing is shown.
			if (CurrentProject.Structure.SimulationTimeSeriesTypes.CurrentIndex < 0)
				return;

			//  получаем информацию, какие объекты сетей мы выбираем
			var currentDescription = CurrentProject.Structure.SimulationTimeSeriesTypes.SelectedDescription;
			if (currentDescription == null)
				return;

			var currentObjectClassName = currentDescription.ObjectClassName;
			if (string.IsNullOrEmpty(currentObjectClassName))
				return;

			// Stays null when nothing matches; ShowResultInfo is still called with it.
			string itemId = null;
			IFogElement dataLayer = CurrentProject.Structure[currentObjectClassName];

			// проецируем геометрию результатов на объекты сетей
			GeometryUtils.Project(selection, dataLayer.ESRIFeatureClass);

			// делаем запрос
			itemId = LocateNearestId(selection, dataLayer);

		    // создаём форму результата
            ShowResultInfo(currentDescription, itemId, clickPoint);
		}

        protected abstract void ShowResultInfo(IFogTimeSeriesDescription selectedDescription, string itemId, IPoint clickPoint);

	    /// <summary>
        /// Выбор элементов среди полученных результатов
        /// </summary>
        private string LocateNearestId(IGeometry selection, IFogElement fogElement)
	    {
	        // Null is returned when the element is missing, has no object group or id field, or no
	        // feature matches. A single match returns its id without asking the user.
	        string result = null;

	        if (fogElement == null)
	            return result;

	        var group = fogElement.FogObjectGroup;
	        var idFieldIndex = fogElement.Fields.IDField.ESRIIndex;
	        if (@group == null
	            || idFieldIndex <= -1)
	            return result;

	        var list = new FogGroupObjectNamesList();

	        // Works on a copy so the caller's geometry keeps its projection.
	        var clone = selection.CreateCopy();
	        clone.Project(fogElement.ESRISpatialReference);
	        var filter = GdbUtils.CreateSpatialFilter(
	            FOGCursor.MakeFieldsList(fogElement, true, true, fogElement.Fields.IDFieldName),
	            string.Format("{0} IS NOT NULL", fogElement.Fields.IDField.ESRIName),
	            clone,
	            fogElement.Fields.ShapeFieldName,
	            esriSpatialRelEnum.esriSpatialRelIntersects);

	        using (var rows = FOGCursor.MakeSearchCursor(fogElement.ESRIFeatureClass, filter, true))
	        {
	            var geometryIsEmpty = GeometryUtils.IsNullOrEmpty(clone);
	            var shapeAndIdPairs =
	                from IFeature feature in rows.Features
	                select new {feature, id = (string)GdbUtils.GetRowValue(feature, idFieldIndex)};
	            // Features with empty shapes are dropped only when the search geometry is
	            // non-empty; features without an id are always dropped.
	            var ids =
	                from shapeAndIdPair in geometryIsEmpty ? shapeAndIdPairs : from p in shapeAndIdPairs where !p.feature.Shape.IsNullOrEmpty() select p
	                where !string.IsNullOrEmpty(shapeAndIdPair.id)
	                select @group.CreateObjectName(shapeAndIdPair.id, shapeAndIdPair.feature.OID);

	            foreach (var name in ids)
	            {
	                list.Add(name);
	            }
	        }

	        // The filter is released only after the cursor's using block has disposed the rows.
	        CommonUtils.ReleaseComObject(filter);
	        filter = null;

	        if (list.Count == 0)
	            return null;

	        if (list.Count == 1)
	            return list[0].ID;

	        var nameSelection = new FOGObjectNameSelection();
	        nameSelection.Add(list);

	        using (var idDialog = new FOGIntermediateIdentifyForm(CurrentProject, nameSelection))
	        {
	            idDialog.Text = ChooseSingleElementDialogCaption;
	            // Cancelling the chooser throws OperationAbortedException, which OnStopSelect
	            // catches without a message.
	            if (idDialog.ShowDialog(Context.ApplicationWnd) != DialogResult.OK)
	                throw new OperationAbortedException();
	            System.Windows.Forms.Application.DoEvents();
	            if (string.IsNullOrEmpty(idDialog.SelectedGroupName) || string.IsNullOrEmpty(idDialog.SelectedId))
	                return null;
	            return idDialog.SelectedId;
	        }
	    }

		public override void OnStopSelect(IGeometry selection)
		{
			try
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;

					base.OnStopSelect(selection);

					// The click point is taken from the original selection's envelope centre,
					// before any widening.
					var clickPoint = selection.Envelope.GetCenterPoint();
					var searchArea = ConstructSearchArea(selection);

					SelectResultsBySearchPolygon(searchArea, clickPoint);
				}
				finally
				{
					// The wait cursor is reset even when the search or the dialog throws.
					Cursor.Current = Cursors.Default;
				}
			}
			catch (FOG.Common.OperationAbortedException)
			{
			}
			catch (Exception ex)
			{
			    Context.ShowErrorMessage(ex.Message);
			}
		}

		#endregion
	}
}
