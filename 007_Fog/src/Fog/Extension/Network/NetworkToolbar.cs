/*
 * Builds the network toolbar from command ProgIDs, added in display order and split into groups by
 * BeginGroup calls. Its caption is built from a resource string, and its Name is a fixed
 * identifier.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Toolbar of FOG for Network
	/// </summary>
	[ProgId("FOG.Extension.Network.NetworkToolbar"), ComVisible(true), Guid("33339D34-90B2-405e-8B57-D01D995E2640"), ClassInterface(ClassInterfaceType.None)]
	public sealed class NetworkToolbar : FogApplicationToolbar
	{
        /// <summary>
        /// These constants repeat the ProgId and Guid attributes and must stay equal to them.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Network.NetworkToolbar";
        public const string GUID = "33339D34-90B2-405e-8B57-D01D995E2640";
		public NetworkToolbar()
		{
			AddItem("FOG.Extension.Network.InterpolateCommand");
            AddItem("FOG.Extension.Network.AssignValuesCommand");
			AddItem("FOG.Extension.Network.DesignCommand");			
			// Each BeginGroup starts a new group with the next added item. This makes the three
			// toolbar-opening commands the first group and the help command the last.
			BeginGroup();
            AddItem("FOG.Extension.Network.CrossingSectionEditorCommand");		
            BeginGroup();
			AddItem("FOG.Extension.Network.NetworkStatisticsCommand");
            BeginGroup();
            AddItem("FOG.Extension.Network.ArbitraryInfoItemTool");
            BeginGroup();
			AddItem("FOG.Extension.Help.NetworkHelpCommand");			
		}

		#region implementing abstract members
		public override string Caption
		{
			get
			{
				return MakeFullToolbarCaption(Resources.NETWORK_TOOLBAR);
			}
		}

		public override string Name
		{
			get
			{
				return "NetworkToolbar";
			}
		}
		#endregion
	}
}
