/*
 * Places new manholes at a fixed distance from an existing one, optionally joined to it by a pipe.
 * The tool has two phases, marked by m_mapSelection. While that field is set, a rectangle
 * selection picks a start manhole, and OnStopSelect asks for the distance and options. Once OK
 * clears it, a PipeNetwork seeded with that manhole previews a floating manhole on mouse move,
 * kept at the chosen distance toward the pointer. A click commits the point, creates a pipe path
 * or a single manhole, discards the preview and returns to selection, as Escape also does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project.Network.Construction;
using System.Linq;
using System.Windows.Forms;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using System.Runtime.InteropServices;

namespace FOG.Extension.Network.Design
{

	[ComVisible(true)]
	[Guid("B933AAB6-82AB-4cb4-94EE-03903290F1B4")]
	[ProgId("FOG.Extension.Network.NewManholesAtDistanceTool")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class NewManholesAtDistanceTool : FOGMxTool
	{
		/// <summary>
		/// Snapping tolerance in screen pixels, converted into map units at the clicked point by
		/// ProjectSnappingTolerance.
		/// </summary>
		private const int TOLERANCE = 20;

		private IFeatureLayer m_manholesLayer;

		private IFeatureClass m_manholesClass;

		private IFeatureLayer m_pipesLayer;

		private IFeatureClass m_pipesClass;

		private PipeNetwork m_pipeNetwork;

		private MapCooperationContext m_mapContext;

		/// <summary>
		/// Distance accepted from the dialog, zero until one is given; OnMouseMove draws nothing
		/// while it is zero, and OnDeactivate resets it.
		/// </summary>
		private double m_distance;

		/// <summary>
		/// True only while OnMouseDown processes a placement click, so Escape in OnKeyDown cannot
		/// dispose the network during that work.
		/// </summary>
		private bool m_clicked;

		private bool m_drawPipe = true;

		/// <summary>
		/// Unlike m_drawPipe, OnDeactivate does not reset this option, so it keeps its last dialog
		/// value across activations.
		/// </summary>
		private bool m_copyManholeAttributes = true;

		private readonly FogExistingManholeSnapper m_existingManholeSnapper;

		public NewManholesAtDistanceTool()
		{
			base.CurrentCursor = Cursors.Cross;
			base.BitmapName = "FOG.Extension.Network.Design.res.NewManholesAtDistanceTool.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "FOGDesign_NewManholesAtDistanceTool";
			this.m_existingManholeSnapper = new FogExistingManholeSnapper();
		}

		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(ProjectTypes.ANY_PROJECT, new string[]
			{
				Resources.NEW_MANHOLES_AT_DISTANCE_TOOL
			});
		}

		/// <summary>
		/// Starts in the selection phase and caches the manhole and pipe layers and classes, plus
		/// their default symbols, which are used to draw the preview.
		/// </summary>
		protected override void OnClicked()
		{
			this.m_mapSelection = new FogMapSimpleSelectionByRectangle(base.Context.MxApplication, this);
			this.m_manholesLayer = base.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
			this.m_manholesClass = base.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass;
			this.m_pipesLayer = base.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
			this.m_pipesClass = base.CurrentProject.Structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass;
			this.m_mapContext = new MapCooperationContext(base.Context);
			this.m_mapContext.ManholeSymbol = GraphicalUtils.GetDefaultSymbol(this.m_manholesLayer);
			this.m_mapContext.PipeSymbol = GraphicalUtils.GetDefaultSymbol(this.m_pipesLayer);
		}

		public override bool OnDeactivate()
		{
			this.DisposePipeNetwork();
			this.m_distance = 0.0;
			this.m_drawPipe = true;
			base.Context.DefaultMapContext.UpdateScreen();
			return true;
		}

		/// <summary>
		/// Requires both the manholes and pipes elements with their feature classes and layers, and
		/// an edit session on the current project.
		/// </summary>
		protected override bool IsEnabled()
		{
			if (base.IsEnabled())
			{
				IFogStructure structure = base.CurrentProject.Structure;
				if (structure[StructureConstants.Manholes.ELEMENT_NAME] != null && structure[StructureConstants.Pipes.ELEMENT_NAME] != null && structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureClass != null && structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureClass != null && structure[StructureConstants.Manholes.ELEMENT_NAME].ESRIFeatureLayer != null && structure[StructureConstants.Pipes.ELEMENT_NAME].ESRIFeatureLayer != null)
				{
					return base.Extension.Editor.IsEditingCurrentProject;
				}
			}
			return false;
		}

		public override void OnMouseDown(int button, int shift, int x, int y)
		{
			try
			{
				base.OnMouseDown(button, shift, x, y);
				// During the selection phase the base class handles the click, so placement
				// happens only after a start manhole and distance are set.
				if (this.m_mapSelection != null)
				{
					return;
				}
				try
				{
					this.m_clicked = true;
					IPoint point = this.ToPointAtDistance(x, y);
					IExistingManholeReference existingManhole = this.FindSnappingExistingManhole(point);
					// Answering No returns before the inner try, so the preview network is kept,
					// the selection is not restarted, and the user can click elsewhere.
					if (existingManhole != null && System.Windows.Forms.DialogResult.No == base.Context.ShowMessage(Common.Properties.Resources.DO_YOU_WANT_TO_CREATE_MANHOLE_NEAR_EXISTING, Common.Properties.Resources.QUESTION_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						return;
					}
					try
					{
						this.SubmitFloatingPoint(point);
						// Creation needs a valid network holding more than one manhole; otherwise
						// the click only discards the preview.
						if (this.m_pipeNetwork.IsValid && this.m_pipeNetwork.ManholeCount > 1)
						{
							IList<IManholeToCreate> resultantManholes = this.m_pipeNetwork.GetResultantManholes();
							IEnumerable<IPipeToCreate> resultantPipes = this.m_pipeNetwork.GetResultantPipes();
							IList<IPolyline> pipeGeometries = (from pipe in resultantPipes.Cast<IPipeToCreate>()
							select pipe.AsPolyline()).ToList<IPolyline>();
							// With attribute copying on, the first resultant manhole, read as an
							// existing manhole reference, serves as the prototype; otherwise no
							// prototype is passed.
							IExistingManholeReference manholePrototype = this.m_copyManholeAttributes ? (IExistingManholeReference)resultantManholes[0] : null;
							// Drawing pipes creates the whole path of manholes and pipe polylines
							// and refreshes both layers on success. Otherwise only the last
							// resultant manhole is created, and a returned value of zero or more
							// refreshes the manholes layer.
							if (this.m_drawPipe)
							{
								if (base.CurrentProject.Structure.Network.CreatePipeNetwork(new FogNewNetworkPathSource
								{
									Manholes = resultantManholes,
									PipeGeometries = pipeGeometries,
									ManholePrototype = manholePrototype
								}))
								{
									base.Context.DefaultMapContext.Refresh(this.m_manholesLayer);
									base.Context.DefaultMapContext.Refresh(this.m_pipesLayer);
								}
							}
							else if (base.CurrentProject.Structure.Network.CreateSeparateManhole(new FogNewManholeSource
							{
								ManholeToCreate = resultantManholes.Last<IManholeToCreate>(),
								ManholePrototype = manholePrototype
							}) >= 0)
							{
								base.Context.DefaultMapContext.Refresh(this.m_manholesLayer);
							}
						}
						// The preview is discarded whether or not anything was created, and the
						// finally block returns to selection even if creation throws.
						this.DisposePipeNetwork();
						this.m_mapContext.UpdateScreen();
					}
					finally
					{
						this.m_mapSelection = new FogMapSimpleSelectionByRectangle(base.Context.MxApplication, this);
					}
				}
				finally
				{
					this.m_clicked = false;
				}
			}
			catch (Exception ex)
			{
				base.Context.ShowErrorMessage(ex.ToString());
			}
		}

		/// <summary>
		/// The snapper is reconfigured on each call because the tolerance in map units depends on
		/// the current display at that point.
		/// </summary>
		private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint)
		{
			this.m_existingManholeSnapper.Structure = base.CurrentProject.Structure;
			this.m_existingManholeSnapper.SnappingTolerance = this.ProjectSnappingTolerance(currentManholePoint);
			this.m_existingManholeSnapper.MapSpatialReference = base.Context.FocusMap.SpatialReference;
			return this.m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
		}

		/// <summary>
		/// Converts TOLERANCE pixels into a map distance. The point goes to screen coordinates, is
		/// shifted 20 pixels right, and comes back as a map point projected into the sample's
		/// spatial reference; the X difference is returned. At 0.5 map units per pixel this gives
		/// 10.
		/// </summary>
		private double ProjectSnappingTolerance(IPoint samplePoint)
		{
			System.Drawing.Point mouseCoordFromMapPoint = base.Context.DefaultMapContext.GetMouseCoordFromMapPoint(samplePoint);
			IPoint mapPointFromMouseCoord = base.Context.DefaultMapContext.GetMapPointFromMouseCoord(mouseCoordFromMapPoint.X + TOLERANCE, mouseCoordFromMapPoint.Y);
			GeometryUtils.Project<IPoint>(mapPointFromMouseCoord, samplePoint.SpatialReference);
			return Math.Abs(samplePoint.X - mapPointFromMouseCoord.X);
		}

		/// <summary>
		/// The floating point is moved to the clicked position before it is committed, so the new
		/// manhole lands where the click computed rather than at the last mouse move.
		/// </summary>
		private void SubmitFloatingPoint(IPoint mapPoint)
		{
			this.m_pipeNetwork.MoveFloatingPoint(mapPoint);
			this.m_pipeNetwork.SubmitFloatingPointAsManhole(-1);
		}

		/// <summary>
		/// Previews only in the placement phase with a distance set; any exception is swallowed, so
		/// a failed update during movement shows no message.
		/// </summary>
		public override void OnMouseMove(int button, int shift, int x, int y)
		{
			try
			{
				base.OnMouseMove(button, shift, x, y);
				if (this.m_mapSelection != null || this.m_distance == 0.0 || this.m_pipeNetwork == null)
				{
					return;
				}
				IPoint point = this.ToPointAtDistance(x, y);
				this.m_pipeNetwork.MoveFloatingPoint(point);
				this.m_pipeNetwork.DrawNetwork(this.m_mapContext);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a line from the last manhole to the pointer in the manholes class's spatial
		/// reference and projects it into the calculation reference. It then takes the point at the
		/// requested distance along the line, extending past the pointer when needed. For a last
		/// manhole at (0,0), a pointer at (3,4) and a distance of 10, the result is (6,8), which is
		/// projected back into the focus map's reference.
		/// </summary>
		private IPoint ToPointAtDistance(int x, int y)
		{
			IPoint point = base.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
			IPoint manholesClassPoint = point.CreateCopy<IPoint>().Project(this.m_manholesClass);
			ISpatialReference convertorSpatialReference = base.CurrentProject.Structure.CalculationSpatialReference;
			double distanceInCalculationSpatialReferenceUnits = this.GetDistanceInCalculationSpatialReferenceUnits();
			ILine line = this.m_pipeNetwork.GetLastManholeGeometry().CreateLine(manholesClassPoint);
			GeometryUtils.Project<ILine>(line, convertorSpatialReference);
			IPoint result = GeometryUtils.CreatePoint(0.0, 0.0, convertorSpatialReference);
			line.QueryPoint(esriSegmentExtension.esriExtendTangents, distanceInCalculationSpatialReferenceUnits, false, result);
			return result.CreateCopy<IPoint>().Project(base.Context.FocusMap);
		}

		private double GetDistanceInCalculationSpatialReferenceUnits()
		{
			ISpatialReference calculationSpatialReference = base.CurrentProject.Structure.CalculationSpatialReference;
			double result = this.m_distance;
			// For a projected system the distance is divided by MetersPerUnit. For example, 10
			// with a unit of 0.3048 gives about 32.8. A null or unprojected reference leaves the
			// distance unchanged.
			if (calculationSpatialReference != null && calculationSpatialReference is IProjectedCoordinateSystem)
			{
				IProjectedCoordinateSystem projectedCoordinateSystem = (IProjectedCoordinateSystem)calculationSpatialReference;
				result = this.m_distance / projectedCoordinateSystem.CoordinateUnit.MetersPerUnit;
			}
			return result;
		}

		/// <summary>
		/// Key code 27 is Escape. It is ignored during selection or while a click is processed;
		/// otherwise it drops the preview and restarts the rectangle selection.
		/// </summary>
		public override void OnKeyDown(int keyCode, int shift)
		{
			base.OnKeyDown(keyCode, shift);
			if (this.m_mapSelection != null || this.m_clicked)
			{
				return;
			}
			if (keyCode == 27)
			{
				this.DisposePipeNetwork();
				base.Context.DefaultMapContext.UpdateScreen();
				this.m_mapSelection = new FogMapSimpleSelectionByRectangle(base.Context.MxApplication, this);
			}
		}

		/// <summary>
		/// Runs when a rectangle selection ends; with no usable manhole in it, nothing changes and
		/// selection stays active. Otherwise the dialog opens with the last values. On OK,
		/// m_distance becomes positive, since the dialog refuses anything else, and placement
		/// starts with a new network seeded with that manhole. On Cancel, selection restarts.
		/// </summary>
		public override void OnStopSelect(IGeometry selection)
		{
			IExistingManholeReference existingManholeBySelection = this.GetExistingManholeBySelection(selection);
			if (existingManholeBySelection == null)
			{
				return;
			}
			using (NewManholeAtDistanceDialog newManholeAtDistanceDialog = new NewManholeAtDistanceDialog
			{
				Distance = this.m_distance,
				DrawPipe = this.m_drawPipe,
				CopyManholeAttributes = this.m_copyManholeAttributes
			})
			{
				if (newManholeAtDistanceDialog.ShowDialog(base.Context.ApplicationWnd) == DialogResult.OK)
				{
					this.m_distance = newManholeAtDistanceDialog.Distance;
					this.m_drawPipe = newManholeAtDistanceDialog.DrawPipe;
					this.m_copyManholeAttributes = newManholeAtDistanceDialog.CopyManholeAttributes;
					this.m_mapSelection = null;
					this.m_pipeNetwork = new PipeNetwork(this.m_pipesClass.GetSpatialReference(), this.m_manholesClass.GetSpatialReference())
					{
						MapContext = this.m_mapContext,
						DrawPipes = newManholeAtDistanceDialog.DrawPipe
					};
					this.m_pipeNetwork.SubmitStartManhole(existingManholeBySelection);
				}
				else
				{
					this.DisposePipeNetwork();
					this.m_mapSelection = new FogMapSimpleSelectionByRectangle(base.Context.MxApplication, this);
				}
			}
		}

		/// <summary>
		/// Only the first manhole returned by the intersect search is examined. It yields a
		/// reference carrying its object ID and manhole ID when that ID is non-empty and its shape
		/// is not empty, and null otherwise. The spatial filter is released in every case.
		/// </summary>
		private IExistingManholeReference GetExistingManholeBySelection(IGeometry selection)
		{
			IFogElement fogElement = base.CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
			selection.Calibrate(this.m_manholesClass);
			ISpatialFilter spatialFilter = GdbUtils.CreateSpatialFilter(string.Empty, string.Empty, selection, this.m_manholesClass.ShapeFieldName, esriSpatialRelEnum.esriSpatialRelIntersects);
			try
			{
				using (FOGCursor fOGCursor = FOGCursor.MakeSearchCursor(this.m_manholesClass, spatialFilter, true))
				{
					if (fOGCursor.GetNext())
					{
						IFeature currentFeature = fOGCursor.CurrentFeature;
						string rowValue = fogElement.GetRowValue<string>(currentFeature, StructureConstants.Manholes.MANHOLE_ID);
						if (!string.IsNullOrEmpty(rowValue) && !currentFeature.Shape.IsNullOrEmpty())
						{
							ExistingManholeReference result = new ExistingManholeReference(currentFeature.ShapeCopy as IPoint)
							{
								FeatureOid = currentFeature.OID,
								FeatureId = rowValue
							};
							return result;
						}
						return null;
					}
				}
			}
			finally
			{
				CommonUtils.ReleaseComObject(spatialFilter);
			}
			return null;
		}

		/// <summary>
		/// Works when no network exists and always leaves the field null, which OnMouseMove treats
		/// as nothing to preview.
		/// </summary>
		private void DisposePipeNetwork()
		{
			if (this.m_pipeNetwork != null)
			{
				this.m_pipeNetwork.Dispose();
			}
			this.m_pipeNetwork = null;
		}
	}
}
