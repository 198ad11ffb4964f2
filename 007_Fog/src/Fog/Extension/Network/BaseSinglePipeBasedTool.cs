/*
 * Lets the user pick one pipe on the map and hands its object ID to a subclass. A click creates a
 * rectangle selector in m_mapSelection, which lives until deactivation. When the drag ends,
 * OnStopSelect ignores line-shaped boxes, widens a bare click into a small circle and calls
 * FindSelectedPipes to query the pipes feature class. One hit goes straight to DoActionWithPipe,
 * several open a dialog to choose one, and none shows a warning.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Project;

using FOGObjectNames = FOG.Project.FogGroupObjectNamesList;
using IFOGObjectNames = FOG.Interfaces.IFOGGroupObjectNamesList;

namespace Fog.Extension.Network
{
	/// <summary>
	/// Базовый класс для выделения одного трубопровода
	/// </summary>
	public abstract class BaseSinglePipeBasedTool : Fog.Extension.Impl.FogMxTool
	{
		/// <summary>
		/// Receives the OID of the single chosen pipe; subclasses decide what to do with it.
		/// </summary>
		protected abstract void DoActionWithPipe(int pipeOid);

		protected override void OnClicked()
		{
			m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
		}

		/// <summary>
		/// Нахождение выборки трубы или труб
		/// </summary>
		/// <param name="selection">Геометрия выборки</param>
		protected virtual IFOGObjectNames FindSelectedPipes(IGeometry selection)
		{
			// Stays empty when the pipes element, its object group or its ID field index is
			// missing, and keeps only what was added so far if the query throws, since exceptions
			// are discarded.
			IFOGObjectNames selectedPipes = new FOGObjectNames();

			var pipesElement = CurrentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME];

			if (pipesElement != null)
			{
				var pipObjectGroup = pipesElement.FogObjectGroup;
				var idFieldIndex = pipesElement.Fields.FaceIDField.ESRIIndex;

				if (pipObjectGroup != null && idFieldIndex > -1)
				{
					try
					{
						// The copy is projected instead of the argument, so the caller's geometry
						// keeps its own spatial reference.
						var selectionCopy = GeometryUtils.CreateCopy(selection);
						GeometryUtils.Project(selectionCopy, pipesElement.ESRISpatialReference);

						// Matches pipes whose ID field is not null and whose shape intersects the
						// selection.
						var pipesSpatialFilter = GdbUtils.CreateSpatialFilter(
							FOGCursor.MakeFieldsList(
							pipesElement, true, true, pipesElement.Fields.IDFieldName),
							string.Format("{0} IS NOT NULL", pipesElement.Fields.IDField.ESRIName),
							selectionCopy,
							pipesElement.Fields.ShapeFieldName,
							esriSpatialRelEnum.esriSpatialRelIntersects);

						using (var pipsCursor = FOGCursor.MakeSearchCursor(pipesElement.ESRIFeatureClass, pipesSpatialFilter))
							if (!selectionCopy.IsNullOrEmpty())
							{
								// Features with empty shapes and rows with a null or empty ID
								// string are skipped; each remaining pipe becomes an object name
								// built from its ID and OID.
								var pipes = pipsCursor.Features.Where(feature => !feature.Shape.IsNullOrEmpty())
										.Select(feature => new
										{
											feature = feature,
											id = (string)GdbUtils.GetRowValue(feature, idFieldIndex)
										})
										.Where(e => !string.IsNullOrEmpty(e.id))
										.Select(e => pipObjectGroup.CreateObjectName(e.id, e.feature.OID));

								foreach (var objectName in pipes)
									selectedPipes.Add(objectName);
							}
							else
							{
								// Same mapping as the other branch, but without the empty-shape
								// check.
								var pipes = pipsCursor.Features
										.Select(feature => new
										{
											feature = feature,
											id = (string)GdbUtils.GetRowValue(feature, idFieldIndex)
										})
										.Where(e => !string.IsNullOrEmpty(e.id))
										.Select(e => pipObjectGroup.CreateObjectName(e.id, e.feature.OID));
								foreach (var objectName in pipes)
									selectedPipes.Add(objectName);
							}
						CommonUtils.ReleaseComObject(pipesSpatialFilter);
						CommonUtils.ReleaseComObject(selectionCopy);
					}
					catch (Exception)
					{
					}
				}
			}
			return selectedPipes;
		}

		public override bool OnDeactivate()
		{
			if (m_mapSelection != null)
			{
				m_mapSelection.BreakSelect();
				m_mapSelection = null;
			}

			return true;
		}

		public override void OnStopSelect(IGeometry selection)
		{
			try
			{
				if (CurrentProject == null)
					return;

				var envelope = selection.Envelope;
				// A box with zero size in exactly one direction is a line, not a click or an area,
				// and is ignored.
				if (envelope.Width == 0d && envelope.Height > 0d || envelope.Width > 0d && envelope.Height == 0d)
					return;

				if (envelope.Width == 0d && envelope.Height == 0d)
				{
					// A click gives a zero-size box, which becomes a circle around that point with
					// a radius equal to the map distance of 7 screen pixels; for example, pixels 0
					// and 7 at X 1000 and 1014 give a radius of 14 map units.
					var tolerance = Math.Abs(Context.DefaultMapContext.GetMapPointFromMouseCoord(0, 0).X
						- Context.DefaultMapContext.GetMapPointFromMouseCoord(7, 0).X);
					selection = ((ITopologicalOperator)selection.Envelope.UpperLeft).Buffer(tolerance);
				}

				GeometryUtils.Calibrate(selection,
					CurrentProject.Structure[FOG.Interfaces.StructureConstants.Pipes.ELEMENT_NAME].ESRISpatialReference);

				var selectedPipes = FindSelectedPipes(selection);
				if (selectedPipes.Count == 0)
				{
					Context.ShowWarningMessage(FOG.Common.Properties.Resources.ERROR_YOU_SHOULD_SELECT_AT_LEAST_ONE_PIPE);
				}
				else if (selectedPipes.Count == 1)
				{
					DoActionWithPipe(selectedPipes[0].OID);
				}
				else
				{
					FOG.Interfaces.IFOGObjectNameSelection objectNameSelection = new FOGObjectNameSelection();
					objectNameSelection.Add(selectedPipes);
					using (var identifyForm = new FOGIntermediateIdentifyForm(CurrentProject, objectNameSelection))
					{
						if (identifyForm.ShowDialog(Context.ApplicationWnd) == DialogResult.OK)
						{
							// Lets pending window messages run after the dialog closes, before the
							// action starts.
							System.Windows.Forms.Application.DoEvents();
							// Acts only if the dialog reports a group name and a non-negative OID.
							if (!string.IsNullOrEmpty(identifyForm.SelectedGroupName) && identifyForm.SelectedOid > -1)
								DoActionWithPipe(identifyForm.SelectedOid);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Context.ShowErrorMessage(ex.ToString());
			}
		}
	}
}
