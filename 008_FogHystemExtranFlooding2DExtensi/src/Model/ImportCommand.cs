/*
 * Shows the project's data transfer dialog for 2D import. Only an importer that also implements
 * ICalveNiaDataImporter2 offers that dialog. For any other importer, including a null
 * DataTransferer, the type test is false and a click does nothing visible.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D;
using FOG.Common;
using Fog.Extension.Impl;
using FOG.Interfaces;
using FOG.Project.Structure;
using CalveNia.HE7Flooding2D.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("042ed0f8-0ee7-4223-9ec7-b83057911a6a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.ImportCommand")]
    [ComVisible(true)]
    public sealed class ImportCommand : FogMxCommand
    {
        public ImportCommand()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.DataTransferCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_ImportCommand";
        }
        
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.IMPORT_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ICalveNiaDataImporter importer = CurrentProject.DataTransferer;
                // The is test followed by the cast means the cast cannot fail; a plain importer
                // skips the block without an error message.
                if(importer is ICalveNiaDataImporter2)
                {
                    ICalveNiaDataImporter2 importer2 = (ICalveNiaDataImporter2)importer;

                    // The name passed in comes from the CalveNia library's IMPORTNAME_2D resource,
                    // not from this extension's Properties.
                    importer2.ShowDataTransferDialog(CalveNia.HE7Flooding2D.Properties.Resources.IMPORTNAME_2D);
                    }
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
