/*
 * Defines an ArcMap application toolbar whose buttons are listed by ProgID in the constructor. The
 * toolbar holds a data-transfer command, then a group with file import and file export commands,
 * then a group with an import help command. The caption is built from a resource string through
 * MakeFullToolbarCaption, and the Name is a fixed string.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.ImportExport
{
    [ProgId(PROG_ID)]
    [ComVisible(true)]
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ImportExportToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// These are constants so the COM attributes above and ImportExportToolbarCommand can share
        /// the same ProgID.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.ImportExport.ImportExportToolbar";
        public const string GUID = "312CAA8F-91B7-48c5-825C-779172A48BFC";

        public ImportExportToolbar()
        {
            AddItem("Fog.HystemExtran.Extension.ImportExport.DataTransferCommand");
            // BeginGroup starts a new group before the next added item, so the order of calls sets
            // the toolbar layout.
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.ImportExport.FogImportFromFileCommand");
            AddItem("Fog.HystemExtran.Extension.ImportExport.FogExportToFileCommand");
            BeginGroup();
            AddItem("FOG.Extension.Help.ImportHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(Resources.IMPORT_EXPORT_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            get { return "FOGImportExportToolbar"; }
        }
    }
}
