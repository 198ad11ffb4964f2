/*
 * Implements a map tool that places new inlet points where the user clicks. OnClicked prepares a
 * preview symbol from the inlets layer, a snapping environment and an InletCreator. OnMouseMove
 * snaps and draws the cursor point with that symbol, while OnMouseDown snaps, projects and stores
 * the point. OnDeactivate clears all three fields, so the mouse handlers depend on OnClicked
 * having run since the last deactivation.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.Design;
using FOG.Project.Structure;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("532f8858-8dc7-4c6d-b4fa-367872743215")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.CreateInletTool")]
    [ComVisible(true)]
    public sealed class CreateInletTool : FogMxTool
    {
        /// <summary>
        /// These three fields are set together in OnClicked and cleared together in OnDeactivate,
        /// and they hold state only for one activation of the tool.
        /// </summary>
        private ISymbol m_symbol;
        private InletCreator m_inletCreator;
        private FogSnappingEnvironment m_snappingEnvironment;


        public CreateInletTool()
        {
            CurrentCursor = Cursors.Cross;

            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.CreateInlet.bmp"; 
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_CreateInletTool";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.NEW_INLETS_TOOL);
        }

        protected override void OnClicked()
        {
            // There is no null check here; the lookup relies on the same inlets element that
            // IsEnabled requires to be a feature class with a layer.
            IFogElement inlets = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
            m_symbol = GraphicalUtils.GetDefaultSymbol(inlets.ESRIFeatureLayer);
            m_snappingEnvironment = new FogSnappingEnvironment(Context);
            m_inletCreator = new InletCreator();
        }

        public override bool OnDeactivate()
        {
            m_symbol = null;
            // OnMouseMove calls UpdateScreen before each preview draw, so the same call here runs
            // when the tool is switched off, after its last preview was drawn.
            Context.DefaultMapContext.UpdateScreen();
            m_snappingEnvironment = null;
            m_inletCreator = null;
            return base.OnDeactivate();
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                if (CurrentProjectType == ProjectTypes.Flooding2D)
                {
                    if (Extension.Editor.IsEditingCurrentProject)
                    {
                        IFogElement inlets =
                            CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];

                        if (inlets != null)
                        {
                            // The tool is enabled only for Flooding2D projects under edit with an
                            // inlets feature class and layer, the same gate the boundary commands
                            // apply to boundaries.
                            return inlets.IsFeatureClass && (inlets.ESRIFeatureLayer != null);
                        }
                    }    
                }
            }
            return false;
        }

        public override void OnMouseMove(int button, int shift, int x, int y)
        {
            // The mouse position becomes a map point that is snapped in place. The screen is
            // updated before drawing, so each move shows the preview at the current point.
            IPoint pointOriginal = Context.DefaultMapContext.GetMapPointFromMouseCoord(x,y);
            m_snappingEnvironment.SnapPoint(pointOriginal);
            Context.DefaultMapContext.UpdateScreen();
            Context.DefaultMapContext.DrawGeometry(pointOriginal, m_symbol);
        }

        public override void OnMouseDown(int button, int shift,  int x, int y)
        {
            try
            {

                // The click point is passed to SnapPoint, so the stored inlet matches the snapped
                // preview.
                IPoint pointOriginal = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                m_snappingEnvironment.SnapPoint(pointOriginal);
                Context.DefaultMapContext.UpdateScreen();

             
                IFogElement inlets = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                // The snapped point is passed with the inlets feature class to CopyAndProject, so
                // InletCreator receives it in that feature class's coordinate system rather than
                // in map coordinates.
                IPoint projectedPoint = GeometryUtils.CopyAndProject(pointOriginal, inlets.ESRIFeatureClass);
                m_inletCreator.Create(projectedPoint);

                // Only the inlets layer is refreshed after creation, which is the layer the new
                // point was added to.
                Context.DefaultMapContext.Refresh(inlets.ESRIFeatureLayer);
            }
            catch (Exception e)
            {

                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
