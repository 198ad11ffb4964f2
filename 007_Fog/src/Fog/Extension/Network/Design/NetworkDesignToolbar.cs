/*
 * Defines the network design toolbar as a COM-visible application toolbar whose buttons are listed
 * by ProgID. Items appear in the order they are added, and BeginGroup starts a separated group
 * before the next item. The toolbar's Name is a fixed string, while its Caption is a localized
 * resource passed through MakeFullToolbarCaption.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Design
{
    [Guid(GUID)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId(PROG_ID)]
    public sealed class NetworkDesignToolbar : FogApplicationToolbar
    {
        /// <summary>
        /// These constants feed the ProgId and Guid attributes on the class, so the registration
        /// identity and the code agree.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Network.NetworkDesignToolbar";
        public const string GUID = "59DE6299-8CAB-4315-9065-AB5016B67866";

        public NetworkDesignToolbar()
        {
            // The ProgID strings must match the ProgIds registered by the commands and tools;
            // changing the order here moves the buttons.
            AddItem("Fog.HystemExtran.Extension.Network.Design.NewManholesTool");
            AddItem("Fog.HystemExtran.Extension.Network.Design.NewManholesAtDistanceTool");
            AddItem("Fog.HystemExtran.Extension.Network.Design.SplitPipeByNewManholeTool");
            AddItem("Fog.HystemExtran.Extension.Network.Design.NewPipeNetworkTool");
            // Each BeginGroup puts a separator before the item added next, giving five groups in
            // all.
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Network.Design.DeletePipeNetworkCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Network.Design.SplitAndPasteTool");
            AddItem("Fog.HystemExtran.Extension.Network.Design.MoveFeaturesTool");
            AddItem("Fog.HystemExtran.Extension.Network.Design.SnappingPipeToManholeCommand");
            AddItem("Fog.HystemExtran.Extension.Network.Design.RecalculateSlopeCommand");
            // This entry uses the FOG.Extension prefix, matching the ProgId declared on
            // CopyManholesCommand, unlike the neighbouring entries.
            AddItem("FOG.Extension.Network.CopyManholesCommand");
            AddItem("Fog.HystemExtran.Extension.Network.Design.CreateMissingManholesCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Network.Design.NetworkErrorCheckingCommand");
            BeginGroup();
            AddItem("Fog.HystemExtran.Extension.Help.DesignNetworkHelpCommand");
        }

        public override string Caption
        {
            get { return MakeFullToolbarCaption(Resources.NETWORK_DESIGN_TOOLBAR_CAPTION); }
        }

        public override string Name
        {
            // A fixed, non-localized identifier, unlike Caption.
            get { return @"FOGNetworkDesignToolbar"; }
        }
    }
}
