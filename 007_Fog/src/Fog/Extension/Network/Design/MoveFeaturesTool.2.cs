/*
 * Drags the selected network features across the map, leaving the moving logic to a move strategy.
 * Activating the tool builds a fresh strategy from the current project structure. Mouse down
 * starts a move, moves with a button held update it, and mouse up completes it, each with the
 * pointer converted to a map point and projected into the focus map's spatial reference.
 * Deactivation disposes the strategy and clears it, so the mouse handlers rely on a preceding
 * activation.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project.Network;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Editor;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using System.Runtime.InteropServices;

namespace FOG.Extension.Network.Design
{
	[ComVisible(true)]
	[Guid("9FA80CDB-F98B-42b5-835F-531D5FB69315")]
	[ProgId("FOG.Extension.Network.MoveFeaturesTool")]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class MoveFeaturesTool : FOGMxTool
	{
		private FogMoveFeatureStrategy MoveStrategy { get; set; }

		public MoveFeaturesTool()
		{
			base.CurrentCursor = Cursors.SizeAll;
			base.BitmapName = "FOG.Extension.Network.Design.res.MoveFeaturesTool.bmp";
			base.ResetCategory();
			this.ResetCaptionMessageTooltip();
			this.m_commandName = "FOGDesign_MoveFeaturesTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			base.SetCaptionMessageTooltip(ProjectTypes.ANY_PROJECT, new string[]
			{
				Resources.MOVE_NETWORK_FEATURES_TOOL
			});
		}

		protected override void OnClicked()
		{
			this.MoveStrategy = new FogMoveFeatureStrategy
			{
				Structure = base.CurrentProject.Structure,
				Context = base.Context,
				OperationName = Resources.MOVE_NETWORK_FEATURES_TOOL
			};
			this.MoveStrategy.Initialize();
		}

		protected override bool IsEnabled()
		{
			// Enabled only while the current project is being edited and at least one valid
			// feature layer in the default map has a non-empty selection.
			return base.IsEnabled() && base.Extension.Editor.IsEditingCurrentProject && (from layer in base.Context.DefaultMapContext.GetLayers(ArcMapLayerType.FEATURE_LAYER).OfType<IFeatureLayer>()
			where layer.Valid && layer.HasNotEmptySelection()
			select layer).Any<IFeatureLayer>();
		}

		public override bool OnDeactivate()
		{
			if (this.MoveStrategy != null)
			{
				this.MoveStrategy.Dispose();
			}
			this.MoveStrategy = null;
			return true;
		}

		public override void OnMouseDown(int button, int shift, int x, int y)
		{
			IPoint point = base.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
			point.Project(base.Context.FocusMap);
			this.MoveStrategy.StartMoving(point, (IFogElement)null, (string)null, (string)null);
		}

		public override void OnMouseMove(int button, int shift, int x, int y)
		{
			// Moves are ignored while no move is in progress, and a button value of 0 means
			// nothing is held, so hovering leaves the network unchanged.
			if (!this.MoveStrategy.IsMovingInProcess)
			{
				return;
			}
			if (button > 0)
			{
				IPoint point = base.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
				point.Project(base.Context.FocusMap);
				this.MoveStrategy.UpdateMovingNetworkAtPoint(point);
			}
		}

		public override void OnMouseUp(int button, int shift, int x, int y)
		{
			IPoint point = base.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
			point.Project(base.Context.FocusMap);
			this.MoveStrategy.CompleteMoving(point);
		}
	}
}
