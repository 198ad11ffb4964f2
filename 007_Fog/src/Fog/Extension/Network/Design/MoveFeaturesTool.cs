/*
 * Lets the user drag the selected network features on the map through a FogMoveFeatureStrategy.
 * OnClicked builds and initializes a new strategy for the current project structure. Mouse down
 * starts the move, mouse moves with a button held update it, and mouse up completes it. Each
 * handler first converts the cursor position to a map point and projects it into the focus map's
 * spatial reference. OnDeactivate disposes the strategy and clears it, so the mouse handlers
 * depend on OnClicked having run first.
 */
using System.Linq;
using System.Windows.Forms;

using Fog.Extension.Network.Design;

using Fog.Extension.Properties;
using Fog.Extension.Impl;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.ArcMapUI;

using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;

using FOG.Project.Network;
using FOG.Extension.Network;

namespace Fog.Extension.Network.Design
{
    /// <summary>
    /// Инструмент перемещения объектов сети.
    /// </summary>
    public abstract class MoveFeaturesTool : FogMxTool
    {
        #region -==================СВОЙСТВА===================-

        /// <summary>
        /// Recreated on every OnClicked and set to null by OnDeactivate.
        /// </summary>
        FogMoveFeatureStrategy MoveStrategy
        {
            get;
            set;
        }

        #endregion

        #region -==================ИНИЦИАЛИЗАЦИЯ===================-

        /// <summary>
        /// Создает новый инструмент.
        /// </summary>
        public MoveFeaturesTool()
        {
            CurrentCursor = Cursors.SizeAll;
            BitmapName = "Fog.Extension.Network.Design.res.MoveFeaturesTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_MoveFeaturesTool";
        }

        #endregion

        #region -==================МЕТОДЫ===================-

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any,
                Resources.MOVE_NETWORK_FEATURES_TOOL,
                Resources.MOVE_NETWORK_FEATURES_TOOL_TOOLTIP,
                Resources.MOVE_NETWORK_FEATURES_TOOL);
        }

        protected override void OnClicked()
        {
            MoveStrategy = new FogMoveFeatureStrategy()
            {
                Structure = CurrentProject.Structure,
                Context = Context,
                OperationName =  Resources.MOVE_NETWORK_FEATURES_TOOL,
            };

            MoveStrategy.Initialize();
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled() || !Extension.Editor.IsEditingCurrentProject)
                return false;

            // Besides editing the current project, at least one valid feature layer in the default
            // map must have a non-empty selection; otherwise there is nothing to move.
            return Context.DefaultMapContext.GetLayers(ArcMapLayerType.FeatureLayer).OfType<IFeatureLayer>()
                .Any(layer => layer.Valid && layer.HasNotEmptySelection());
        }

        public override bool OnDeactivate()
        {
            if (MoveStrategy != null)
                MoveStrategy.Dispose();

            MoveStrategy = null;
            return true;
        }

        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            IPoint pt = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            pt.Project(Context.FocusMap);
            // Only the start point is passed; the other three arguments are left null.
            MoveStrategy.StartMoving(pt, null, null, null);
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            // Moves before the start or after completion are ignored.
            if (!MoveStrategy.IsMovingInProcess)
                return;

            // A non-zero button mask means a button is held, so plain hovering never updates the
            // move.
            if (button > 0)
            {
                IPoint mapPt = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                mapPt.Project(Context.FocusMap);

                MoveStrategy.UpdateMovingNetworkAtPoint(mapPt);
            }
        }

        public override void OnMouseUp(int button, int shift, int x, int y)
        {
            IPoint mapPt = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
            mapPt.Project(Context.FocusMap);

            // The release point is projected the same way as the start, so the move is measured
            // within one spatial reference.
            MoveStrategy.CompleteMoving(mapPt);
        }

        #endregion
    }
}
