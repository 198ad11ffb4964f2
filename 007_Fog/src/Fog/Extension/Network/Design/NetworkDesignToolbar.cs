using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Common.Project;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Design
{
    /// <summary>
    /// Design toolbar; items are added in display order, and each BeginGroup puts a separator
    /// before the next item.
    /// </summary>
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    public sealed class NetworkDesignToolbar : FogApplicationToolbar
    {
        public const string PROG_ID = "FOG.Extension.Network.NetworkDesignToolbar";
        public const string GUID = "59DE6299-8CAB-4315-9065-AB5016B67866";

        public NetworkDesignToolbar()
        {
            AddItem("FOG.Extension.Network.NewManholesTool");
            AddItem("FOG.Extension.Network.NewManholesAtDistanceTool");
            // This item is added by type while the others use ProgId strings; the strings must
            // match the ProgId attributes of those commands.
            AddItem(typeof(SplitPipeByNewManholeTool));
            AddItem("FOG.Extension.Network.NewPipeNetworkTool");
            BeginGroup();
            AddItem("FOG.Extension.Network.DeletePipeNetworkTool");
            BeginGroup();
            AddItem("FOG.Extension.Network.SplitAndPasteTool");
            AddItem("FOG.Extension.Network.MoveFeaturesTool");
            AddItem("FOG.Extension.Network.ToolBarDesign.SnappingPipeToManholeCommand");
            AddItem("FOG.Extension.Network.ToolBarDesign.RecalculateSlopeCommand");
            AddItem("FOG.Extension.Network.CopyManholesCommand");
            AddItem("FOG.Extension.Network.CreateMissingManholesCommand");
            BeginGroup();
            AddItem("FOG.Extension.Network.NetworkErrorCheckingCommand");
            BeginGroup();
            AddItem("FOG.Extension.Help.DesignNetworkHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(Resources.NETWORK_DESIGN_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            // Fixed internal name, kept separate from the localized caption.
            get { return @"FOGNetworkDesignToolbar"; }
        }
    }
}
