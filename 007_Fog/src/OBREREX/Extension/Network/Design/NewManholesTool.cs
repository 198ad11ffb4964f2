/*
 * An ArcMap tool that adds one stand-alone manhole per mouse click to the project's manholes
 * feature class. OnClicked caches the manholes layer, its class, the layer's default symbol and a
 * vertex snapping agent, and the mouse handlers use them without null checks, so OnClicked must
 * run first. OnMouseMove snaps the cursor and draws a preview symbol. OnMouseDown snaps again,
 * ignores the click when an existing manhole is within tolerance, and otherwise projects the point
 * and asks the project network to create the manhole. OnDeactivate disposes the snapping agent and
 * clears the cached references.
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
using ESRI.ArcGIS.Display;
using FOG.Interfaces;
using STRUCTURE_CONSTANTS = OBREREXInterfaces::FOG.Interfaces.StructureConstants;
using OBREREX.Project.Network.Construction;

namespace OBREREX.Extension.Network.Design {
	/// <summary>
	/// Summary description for NewManholesTool.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("93211C07-81E8-4147-9490-96F2B7E516E7")]
	[ProgId("OBREREX.Extension.Network.NewManholesTool")]
	[ComVisible(true)]
	public sealed class NewManholesTool : OBREREXMxTool {
		private IFeatureLayer m_manholesLayer;
		private IFeatureClass m_manholesClass;
		private ISymbol m_symbolNewManhole;
		private ObrerexSnappingAgent m_snappingAgent;
		/// <summary>
		/// Created once in the constructor and reconfigured before every lookup in
		/// FindSnappingExistingManhole.
		/// </summary>
		private readonly ObrerexExistingManholeSnapper m_existingManholeSnapper;

		#region Constructor
		public NewManholesTool() {
			CurrentCursor = System.Windows.Forms.Cursors.Cross;
			BitmapName = "OBREREX.Extension.Network.Design.res.NewManholesTool.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "OBREREXDesign_NewManholesTool";
			m_existingManholeSnapper = new ObrerexExistingManholeSnapper();
		}
		#endregion
		public override void ResetCaptionMessageTooltip() {
			base.SetCaptionMessageTooltip(
				FOG.Interfaces.ProjectTypes.None,
				OBREREX.Extension.Properties.Resources.NEW_MANHOLES_TOOL);
		}
		protected override void OnClicked() {
			m_manholesLayer = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME].ESRIFeatureLayer;
			m_manholesClass = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME].ESRIFeatureClass;
			// The agent snaps to vertices of the manholes class only.
			m_snappingAgent = new ObrerexSnappingAgent(Context) { HitType = esriGeometryHitPartType.esriGeometryPartVertex };
			m_snappingAgent.InitializeSnapping(m_manholesClass);
			m_symbolNewManhole = m_manholesLayer.GetDefaultSymbol();
		}
		protected override bool IsEnabled() {
			if (base.IsEnabled()) {
				IFogElement obrerexManholes = CurrentProject.Structure[STRUCTURE_CONSTANTS.Manholes.ELEMENT_NAME];
				// The tool is enabled only when the manholes element exists, is a feature class
				// and has a layer, and the editor is editing the current project.
				if (obrerexManholes != null && obrerexManholes.IsFeatureClass && obrerexManholes.ESRIFeatureLayer != null) {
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
			m_manholesLayer = null;
			m_manholesClass = null;
			m_symbolNewManhole = null;	
			return true;
		}
		public override void OnMouseMove(int button, int shift, int x, int y) {
			IPoint mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
			m_snappingAgent.SnapPoint(mapPoint);
			// The screen is updated before the symbol is drawn at the current point, so each move
			// redraws the preview at the new cursor position.
			Context.DefaultMapContext.UpdateScreen();
			Context.DefaultMapContext.DrawGeometry(mapPoint, m_symbolNewManhole);
		}
		public override void OnMouseDown(int button, int shift, int x, int y) {
			try {
				IPoint mapPoint = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
				m_snappingAgent.SnapPoint(mapPoint);
				IExistingManholeReference existingManhole = FindSnappingExistingManhole(mapPoint);
				// A click on an existing manhole creates nothing and returns silently.
				if (existingManhole != null) { return; }
				Context.DefaultMapContext.UpdateScreen();
				// A copy is projected into the manholes class's spatial reference, so the snapped
				// map point is left unchanged.
				IPoint projectedLocation = GeometryUtils.Project(mapPoint.CreateCopy(), m_manholesClass);
				projectedLocation.Calibrate(mapPoint.SpatialReference);
				CurrentProject.Structure.Network.CreateSeparateManhole(
					new ObrerexNewManholeSource() { ManholeToCreate = new NewManholeToCreate(projectedLocation) }
				);
				// The snapping cache is rebuilt only while the layer is visible, so that the new
				// manhole becomes a snap target.
				if (m_manholesLayer != null && m_manholesLayer.Visible) {
					m_snappingAgent.UpdateSnappingCache(m_manholesClass);
				}
				Context.DefaultMapContext.Refresh(m_manholesLayer);
			}
			catch (Exception exception) {
				// The full exception text, including the stack trace, is shown.
				Context.ShowErrorMessage(exception.ToString());
			}
		}
		/// <summary>
		/// The shared snapper gets the current structure, a tolerance computed for this point and
		/// the map's spatial reference before the query. A null result means no manhole is near.
		/// </summary>
		private IExistingManholeReference FindSnappingExistingManhole(IPoint currentManholePoint) {
			m_existingManholeSnapper.Structure = CurrentProject.Structure;
			m_existingManholeSnapper.SnappingTolerance = m_snappingAgent.ProjectSnappingTolerance(currentManholePoint);
			m_existingManholeSnapper.MapSpatialReference = Context.FocusMap.SpatialReference;
			return m_existingManholeSnapper.FindSnappingExistingManhole(currentManholePoint);
		}

	}
}
