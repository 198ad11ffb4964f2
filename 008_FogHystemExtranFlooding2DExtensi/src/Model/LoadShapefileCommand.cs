/*
 * Loads the model shapefile into a group layer through a new ShapefileLoader on each click and
 * shows any exception in full. No IsEnabled override narrows when the command is available.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.ShapefileProcessing;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.Structure;
using CalveNia.HE7Flooding2D.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("45ce3166-83f5-4ae1-8635-79be689ec51b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.LoadShapefileCommand")]
    [ComVisible(true)]
    public sealed class LoadShapefileCommand : FogMxCommand
    {
        public LoadShapefileCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.LoadModelToView.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_LoadShapefileCommand"; 
        }




        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.LOAD_SHAPEFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ShapefileLoader loader = new ShapefileLoader();

                loader.LoadModelShapefileToGroupLayer();
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
