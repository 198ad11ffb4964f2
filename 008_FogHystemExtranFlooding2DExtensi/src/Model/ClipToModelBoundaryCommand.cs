/*
 * Offers a command that clips model elements to the model boundary through MyTopologyToolbox. It
 * is enabled only for Flooding2D projects under edit whose boundaries element is a feature class
 * with a layer.
 */
using System;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.TopologyTools;
using FOG.Project.Structure;
using FOG.Common;
using CalveNia.HE7Flooding2D.Structure;


namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("e0175b60-8d60-49ab-9707-b93c4d1f98a2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.ClipToModelBoundaryCommand")] 
    [ComVisible(true)]
    public sealed class ClipToModelBoundaryCommand : FogMxCommand
    {
        public ClipToModelBoundaryCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.ClipToModelBoundary.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_ClipToModelBoundaryCommand";
        }
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.CLIP_TO_MODEL_BOUNDARY_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                MyTopologyToolbox toptool = new MyTopologyToolbox();
                toptool.ClipElementsToModelBoundary();
            }
            catch (Exception e)
            {
                // Only the exception message is shown here, without the type and stack trace that
                // most sibling commands display.
                Context.ShowErrorMessage(e.Message);
            }
            
        }

        protected override bool IsEnabled()
        {

            if (base.IsEnabled())
            {
                // Each nested condition that fails falls through to the final return false, so
                // only the innermost branch can enable the command. Its result is the feature
                // class flag and the layer presence combined.
                if (CurrentProjectType == ProjectTypes.Flooding2D)
                {
                    if (Extension.Editor.IsEditingCurrentProject)
                    {
                        IFogElement boundaries =
                            CurrentProject.Structure[Flooding2DStructureConstants.Boundaries.ELEMENT_NAME];

                        if (boundaries != null)
                        {
                            return boundaries.IsFeatureClass && (boundaries.ESRIFeatureLayer != null);
                        }
                    }


                }
            }
            
            return false;
            
        }
    }
}
