/*
 * Delegates the division of site areas along 2D model boundaries to
 * SiteAreaDividerBy2DModelBoundaries. An aborted operation and data the division does not apply to
 * are reported as info messages with their text only. Any other exception appears as an error with
 * its full text. The command is enabled only for Flooding2D projects under edit whose boundaries
 * element is a feature class with a layer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.TopologyTools;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Structure;
using CalveNia.HE7Flooding2D.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("2a4c5cd8-e038-4c9a-a972-add796ddeb75")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.DivideSiteAreasByModelBoundariesCommand")]
    [ComVisible(true)]
    public sealed class DivideSiteAreasByModelBoundariesCommand : FogMxCommand
    {   
        public DivideSiteAreasByModelBoundariesCommand( )
        {
            ResetCaptionMessageTooltip();
            CommandName =
                "Fog_HystemExtran_Flooding2D_Extension_Model_DivideSiteAreasByModelBoundariesCommand";
        }


        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All,
                Properties.Resources.DIVIDE_SITE_AREAS_ALONG_2D_MODEL_BOUNDARIES_CAPTION);
        }
        protected override void OnClicked()
        {
            // The two specific catches must stay above catch (Exception); C# rejects a catch for a
            // derived type placed after one that already handles its base type.
            try
            {
               SiteAreaDividerBy2DModelBoundaries divider = new SiteAreaDividerBy2DModelBoundaries();
               divider.DivideSiteAreasOnCatchmentBorder();
               

            }
            catch (OperationAbortedException ex)
            {
                Context.ShowInfoMessage(ex.Message);
            }
            catch (NotApplicableDataException ex)
            {
                Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            
            
            // This applies the same gate as ClipToModelBoundaryCommand: project type, then edit
            // session, then a boundaries feature class with a layer. Any step that fails ends at
            // return false.
            if (base.IsEnabled())
            {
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
