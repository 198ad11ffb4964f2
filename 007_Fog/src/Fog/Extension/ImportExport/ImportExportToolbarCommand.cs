/*
 * Defines a command button that opens the import/export toolbar docked for all project types. It
 * uses one caption resource and leaves enabling to the base class.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.ImportExport
{
    [Guid("3A725752-F14D-43f4-AB45-DC61D0CB9A7B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("FOG.Extension.ImportExport.ImportExportToolbarCommand")]
    public sealed class ImportExportToolbarCommand : FOGMxCommand
    {
        public ImportExportToolbarCommand()
        {
           ButtonType = FogButtonTypes.Command;
           // The ProgID comes from the toolbar's own constant, so the button and the toolbar
           // registration cannot drift apart. Registering under ProjectTypes.Unknown applies it
           // generally.
           SetDockedToolBarProgIDs(ProjectTypes.Unknown, ImportExportToolbar.PROG_ID);
           BitmapName =  "FOG.Extension.ImportExport.res.ImportExportToolbarCommand.bmp";

           ResetCategory();
           ResetCaptionMessageTooltip();

           m_commandName = "ImportExport_ImportExportToolbarCommand";
        }

        /// <summary>
        /// Вызывается для всех проектов
        /// </summary>
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.IMPORT_EXPORT_TOOLBAR_COMMAND_CAPTION);
        }
    }
}
