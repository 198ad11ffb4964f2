/*
 * An ArcMap tool that digitizes a chain of manholes joined by pipes and stores it through the
 * project network. OnClicked caches the manholes and pipes layers and classes, builds a
 * MapCooperationContext holding both default symbols, starts a vertex snapping agent on manholes,
 * and creates a PipeNetwork buffer bound to that context. Mouse moves drag the buffer's floating
 * point, snapped first to map vertices and then to manholes already in the chain. A left click
 * submits the point as a manhole, or as an intermediate pipe vertex when a modifier is held.
 * Backspace, Escape and Space undo, clear or finish the chain. Finishing resnaps the resulting
 * manholes to existing ones, moves pipe ends onto them, creates the network and empties the
 * buffer.
 */
extern alias CalveNia;
extern alias OBREREXInterfaces;
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using OBREREX.Common;
using OBREREX.Common.ArcGisSystem;
using OBREREX.Common.GraphicalControls;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using STRUCTURE_CONSTANTS = OBREREXInterfaces::FOG.Interfaces.StructureConstants;
using OBREREX.Project.Network.Construction;

namespace OBREREX.Extension.Network.Design {
	/// <summary>
	/// Summary description for PipeNetworkTool.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("53595ADF-002C-479e-A9A9-B5EF31796D82")]
	[ProgId("OBREREX.Extension.Network.NewPipeNetworkTool")]
	[ComVisible(true)]
	public sealed class NewPipeNetworkTool : OBREREXMxTool {
		private IFeatureLayer m_manholesLayer;
		private IFeatureClass m_manholesClass;
		private IFeatureLayer m_pipesLayer;
		private IFeatureClass m_pipesClass;
		private ObrerexSnappingAgent m_snappingAgent;
		private readonly ObrerexExistingManholeSnapper m_existingManholeSnapper;
		/// <summary>
		/// Every mouse and key handler returns early while this is null, that is, until OnClicked
		/// has created it.
		/// </summary>
		private MapCooperationContext m_mapContext;
		private PipeNetwork m_pipeNetwork;

		#region Constructor
		public NewPipeNetworkTool() {
			CurrentCursor = System.Windows.Forms.Cursors.Cross;
			BitmapName = "OBREREX.Extension.Network.Design.res.NewPipeNetworkTool.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "OBREREXDesign_NewPipeNetworkTool";
			m_existingManholeSnapper = new ObrerexExistingManholeSnapper();
		}
		#endregion
		public override void ResetCaptionMessageTooltip() {
			base.SetCaptionMessageTooltip(
				FOG.Interfaces.ProjectTypes.None,
				OBREREX.Extension.Properties.Resources.NEW_PIPE_NETWORK_TOOL);
		}
		protected override void OnClicked() {
			try {
				m_manholesLayer = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
				m_manholesClass = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME].ESRIFeatureClass;
				m_pipesLayer = CurrentProject.Structure[STRUCTURE_CONSTANTS.Pipes.ELEMENT_NAME].ESRIFeatureLayer;
				m_pipesClass = CurrentProject.Structure[STRUCTURE_CONSTANTS.Pipes.ELEMENT_NAME].ESRIFeatureClass;
				m_mapContext = new MapCooperationContext(Context);
				m_mapContext.ManholeSymbol = m_manholesLayer.GetDefaultSymbol();
				m_mapContext.PipeSymbol = m_pipesLayer.GetDefaultSymbol();
				m_snappingAgent = new ObrerexSnappingAgent(Context) { HitType = esriGeometryHitPartType.esriGeometryPartVertex };
				m_snappingAgent.InitializeSnapping(m_manholesClass);
				// The buffer keeps both class spatial references and draws through the shared map
				// context.
				m_pipeNetwork = new PipeNetwork(m_pipesClass.GetSpatialReference(), m_manholesClass.GetSpatialReference()) { MapContext = m_mapContext };
			} catch (Exception exception) {
				// Only the exception message is shown, and any fields assigned before the failure
				// keep their values.
				Context.ShowErrorMessage(exception.Message);
			}
		}
		protected override bool IsEnabled() {
			if(base.IsEnabled()) {
				FOG.Interfaces.IFogElement obrerexManholes = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME];
				FOG.Interfaces.IFogElement obrerexPipes = CurrentProject.Structure[STRUCTURE_CONSTANTS.Pipes.ELEMENT_NAME];
				if(obrerexManholes != null && obrerexPipes != null &&
					obrerexManholes.IsFeatureClass && obrerexPipes.IsFeatureClass &&
					obrerexManholes.ESRIFeatureLayer != null && obrerexPipes.ESRIFeatureLayer != null) {
					return Extension.Editor.IsEditingCurrentProject;
				}
			}
			return false;
		}
		public override bool OnDeactivate() {
			Context.DefaultMapContext.UpdateScreen();
			if (m_snappingAgent != null) {
				m_snappingAgent.DisposeSnapping();
			}
			m_snappingAgent = null;
			if (m_pipeNetwork != null) {
				m_pipeNetwork.Dispose();
			}
			if (m_mapContext != null) {
				m_mapContext.Dispose();
			}
			m_manholesLayer = null;
			m_manholesClass = null;
			m_pipesLayer = null;
			m_pipesClass = null;
			return true;
		}
		public override void OnMouseMove(int button, int shift, int x, int y) {
			try {
				// Errors during a move are swallowed, so a failing move simply skips the redraw.
				if (m_mapContext == null) { return; }
				IPoint mapPoint = m_mapContext.GetMapPoint(x, y);
				m_snappingAgent.SnapPoint(mapPoint);
				mapPoint = SnapToExistingNewManhole(mapPoint);
				m_pipeNetwork.MoveFloatingPoint(mapPoint);
				m_pipeNetwork.DrawNetwork(m_mapContext);
			} catch(Exception) {
			}
		}
		public override void OnMouseDown(int button, int shift, int x, int y) {
			try {
				if (m_mapContext == null) { return; }
				// Only the left button (1) submits a point. Other buttons only redraw the network.
				if (button == 1) {
					IPoint mapPoint = m_mapContext.GetMapPoint(x, y);
					m_snappingAgent.SnapPoint(mapPoint);
					SubmitFloatingPoint(mapPoint, shift != 0);
				}
				m_pipeNetwork.DrawNetwork(m_mapContext);
			}
			catch (Exception ex) {
				Context.ShowErrorMessage(ex.Message);
			}
		}
		/// <summary>
		/// originalIndex is the chain manhole within snapping tolerance, or -1 when there is none.
		/// The floating point is moved onto that manhole. Without a modifier it becomes a manhole
		/// only if CanSubmitAsManholeIfLastEqualPointIs allows it for the last reference index.
		/// With a modifier it becomes an intermediate vertex of the floating pipe.
		/// </summary>
		private void SubmitFloatingPoint(IPoint mapPoint, bool isShift) {
			int originalIndex = FindExistingManholeIndexForSnapping(mapPoint);
			int snappingReferenceIndex = FindLastCopyOfExistingManholeIndex(originalIndex);
			mapPoint = SnapToExistingNewManhole(mapPoint, originalIndex);
			m_pipeNetwork.MoveFloatingPoint(mapPoint);
			if (!isShift) {
				if (m_pipeNetwork.CanSubmitAsManholeIfLastEqualPointIs(snappingReferenceIndex)) {
					m_pipeNetwork.SubmitFloatingPointAsManhole(originalIndex);
				}
			}
			else {
				m_pipeNetwork.SubmitFloatingPointAsIntermediateForFloatingPipe();
			}
		}
		public override void OnKeyDown(int keyCode, int shift) {
			if (m_mapContext == null) { return; }
			// 8, 27 and 32 are the Backspace, Escape and Space key codes. Backspace removes the
			// last point, Escape clears the chain and Space finishes it as a double-click does.
			// Other keys do nothing and cause no redraw.
			if (keyCode == 8 || keyCode == 27 || keyCode == 32) {
				if (keyCode == 8) {
					m_pipeNetwork.RallbackLastPoint();
				} else if (keyCode == 27) {
					m_pipeNetwork.DeleteAll();
				} else if (keyCode == 32) {
					this.OnDblClick();
				}
				m_pipeNetwork.DrawNetwork(m_mapContext);
			}
		}
		public override void OnDblClick() {
			try {
				if (m_mapContext == null) { return; }
				// Too short a chain leaves the buffer untouched.
				if(!m_pipeNetwork.EnoughToCreatePath) { return; }
				// The floating manhole's location is copied into the map spatial reference,
				// because SubmitFloatingPoint expects map coordinates such as mouse points.
				IPoint lastPoint = GeometryUtils.Project(
					((IManholeToCreate)m_pipeNetwork.FloatingManhole).Location.CreateCopy(),
					m_mapContext.MapSpatialReference
				);
				SubmitFloatingPoint(lastPoint, false);
				if (m_pipeNetwork.IsValid) {
					IList<IManholeToCreate> recalculatedManholes = m_pipeNetwork.GetResultantManholes();
					IEnumerable<IPipeToCreate> recalculatedPipes = m_pipeNetwork.GetResultantPipes();
					// Geometries are index-aligned with the resultant pipes, and they are the
					// objects that get edited and then passed on.
					IList<IPolyline> correspondingPipeGeometries = recalculatedPipes.Cast<IPipeToCreate>().Select(pipe => pipe.AsPolyline()).ToList();
					// Resnapping must come first, because the pipe correction acts only on entries
					// replaced by IExistingManholeReference.
					ResnapNewManholesToExistingOnes(recalculatedManholes);
					CorrectPipePositionsToRecentlyResnappedManholes(recalculatedManholes, correspondingPipeGeometries);
					// The snapping cache and the layers are refreshed only when creation reports
					// success.
					if(CurrentProject.Structure.Network.CreatePipeNetwork(
						new ObrerexNewNetworkPathSource() { Manholes = recalculatedManholes, PipeGeometries = correspondingPipeGeometries })) {
						if (m_manholesLayer != null && m_manholesLayer.Visible) {
							m_snappingAgent.UpdateSnappingCache(m_manholesClass);
						}
						Context.DefaultMapContext.Refresh(m_manholesLayer);
						Context.DefaultMapContext.Refresh(m_pipesLayer);
					}
				}
				// The buffer is emptied whether or not the network was valid or created, but it is
				// left as it is if an exception occurs earlier.
				m_pipeNetwork.DeleteAll();
			}
			catch (Exception exception) {
				Context.ShowErrorMessage(exception.Message);
			}
		}
		/// <summary>
		/// Each manhole located within tolerance of an existing manhole is replaced in the list by
		/// the reference to that existing manhole. The loop bound comes from the buffer's
		/// ManholeCount, not from the list's own count.
		/// </summary>
		private void ResnapNewManholesToExistingOnes(IList<IManholeToCreate> manholes) {
			for (int i = 0; i < m_pipeNetwork.ManholeCount; i++) {
				IManholeToCreate manhole = manholes[i];
				IPoint projectedPoint = GeometryUtils.Project(
					manhole.Location.CreateCopy(),
					m_mapContext.MapSpatialReference
				);
				IExistingManholeReference existingManhole = FindSnappingExistingManhole(projectedPoint);
				if (existingManhole != null) {
					manholes[i] = existingManhole;
				}
			}
		}
		/// <summary>
		/// Pipe i runs from manhole i to manhole i+1. For example, with three manholes and two
		/// pipes, a resnapped manhole 1 becomes both the end of pipe 0 and the start of pipe 1.
		/// </summary>
		private void CorrectPipePositionsToRecentlyResnappedManholes(IList<IManholeToCreate> manholes, IList<IPolyline> pipeGeometries) {
			for (int i = 0; i < manholes.Count; i++) {
				if (manholes[i] is IExistingManholeReference) {
					IExistingManholeReference manhole = (IExistingManholeReference)manholes[i];
					if (manhole.Location != null) {
						// The existing location is projected into the pipes class's spatial
						// reference. A second copy is made so that the two pipes do not share one
						// point instance.
						IPoint manholeLocation = GeometryUtils.Project(manhole.Location.CreateCopy(), m_pipesClass);
						manholeLocation.Calibrate(m_mapContext.MapSpatialReference);
						IPoint manholeLocationCopy = manholeLocation.CreateCopy();
						if (i > 0) {
							pipeGeometries[i - 1].ToPoint = manholeLocation;
						}
						// The last manhole starts no pipe, so only its incoming pipe is adjusted.
						if (i < pipeGeometries.Count) {
							pipeGeometries[i].FromPoint = manholeLocationCopy;
						}
					}
				}
			}
		}
		/// <summary>
		/// Configures the shared snapper with the current structure, a tolerance for this point and
		/// the map spatial reference, then returns the nearby existing manhole or null.
		/// </summary>
		private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint) {
			m_existingManholeSnapper.Structure = CurrentProject.Structure;
			m_existingManholeSnapper.SnappingTolerance = m_snappingAgent.ProjectSnappingTolerance(currentManholePoint);
			m_existingManholeSnapper.MapSpatialReference = Context.FocusMap.SpatialReference;
			return m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
		}
		private IPoint SnapToExistingNewManhole(IPoint point) {
			int manholeIndex = FindExistingManholeIndexForSnapping(point);
			return SnapToExistingNewManhole(point, manholeIndex);
		}
		/// <summary>
		/// A copy is projected into the manholes class only to compute the tolerance, while the
		/// search itself uses the original point. A non-positive tolerance yields -1, meaning no
		/// snap.
		/// </summary>
		private int FindExistingManholeIndexForSnapping(IPoint point) {
			IPoint projectedPoint = point.CreateCopy();
			GeometryUtils.Project(projectedPoint, m_manholesClass);
			double snappingDistance = m_snappingAgent.ProjectSnappingTolerance(projectedPoint);
			if (snappingDistance > 0) {
				return m_pipeNetwork.FindExistingManholeIndexForSnapping(point, snappingDistance);
			}
			return -1;
		}
		private int FindLastCopyOfExistingManholeIndex(int originalIndex) {
			return m_pipeNetwork.FindLastReferenceToExistingManholeIndex(originalIndex);
		}
		private IPoint SnapToExistingNewManhole(IPoint point, int manholeIndex) {
			// A negative index leaves the point unchanged.
			if (manholeIndex < 0) { return point; }
			return m_pipeNetwork.SnapToExistingManhole(point, manholeIndex);
		}
	}

	/// <summary>
	/// Adapts the application context to the map-drawing interfaces used by PipeNetwork: drawing,
	/// screen updates and coordinate conversion are forwarded to the default map context. The
	/// symbols are set by the tool.
	/// </summary>
	internal class MapCooperationContext : IDisposable, IMapCooperationContext, IWeakMapCooperationContext {
		private ApplicationContext m_appContext;
		public MapCooperationContext(ApplicationContext context) {
			m_appContext = context;
		}

		public ESRI.ArcGIS.Display.ISymbol ManholeSymbol { get; set; }
		public ESRI.ArcGIS.Display.ISymbol PipeSymbol { get; set; }
		/// <summary>
		/// Read from the focus map on every access, so it follows changes to the map.
		/// </summary>
		public ESRI.ArcGIS.Geometry.ISpatialReference MapSpatialReference {
			get { return m_appContext.FocusMap.SpatialReference; }
		}
		public ESRI.ArcGIS.esriSystem.esriUnits MapUnits {
			get { return m_appContext.FocusMap.MapUnits; }
		}
		public void UpdateScreen() {
			m_appContext.DefaultMapContext.UpdateScreen();
		}
		public void DrawGeometryInActiveView(
			ESRI.ArcGIS.Geometry.IGeometry geometry,
			ESRI.ArcGIS.Display.ISymbol symbol) {
			m_appContext.DefaultMapContext.DrawGeometry(geometry, symbol);
		}
		public ESRI.ArcGIS.Geometry.IPoint GetMapPoint(int x, int y) {
			return m_appContext.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
		}
		/// <summary>
		/// Converts a map point into pixel coordinates, returned through the two out parameters.
		/// </summary>
		public void GetMouseCoordFromMapPoint(ESRI.ArcGIS.Geometry.IPoint point, out int x, out int y) {
			System.Drawing.Point result = m_appContext.DefaultMapContext.GetMouseCoordFromMapPoint(point);
			x = result.X;
			y = result.Y;
		}

		#region IDisposable Members
		/// <summary>
		/// Dispose only drops the two symbol references, and the application context stays
		/// referenced.
		/// </summary>
		public void Dispose() {
			ManholeSymbol = null;
			PipeSymbol = null;
		}
		#endregion
	}
}
