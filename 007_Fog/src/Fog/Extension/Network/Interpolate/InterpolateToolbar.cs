/*
 * A COM-registered toolbar that lists interpolation commands by ProgID: four level interpolation
 * commands, then a group of two undo commands, then the help command. Each BeginGroup call starts
 * a separated group before the next item added.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Interpolate
{
	[Guid(GUID)]
	[ComVisible(true)]
	[ProgId(PROG_ID)]
	[ClassInterface(ClassInterfaceType.None)]
	public class InterpolateToolbar : FogApplicationToolbar
	{
		/// <summary>
		/// These constants feed the class attributes, so the registration values are defined only
		/// once.
		/// </summary>
		public const string PROG_ID = "FOG.Extension.Network.InterpolateToolbar";
		public const string GUID = "981EB2C7-2C2F-4309-936C-653FB227FB0A";

		public InterpolateToolbar()
			: base()
		{
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.LowestLevelOfManholesCommand");
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.PipeInvertLevelCommand");
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.TopLevelOfManholesCommand");
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.PipeTopLevelCommand");
			BeginGroup();
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.UndoManholeLevelsCommand");
			AddItem("Fog.HystemExtran.Extension.Network.Interpolate.UndoPipeLevelsCommand");
			BeginGroup();
			AddItem("FOG.Extension.Help.InterpolateHelpCommand");
		}

		public override string Caption
		{
			get { return MakeFullToolbarCaption(Resources.INTERPOLATE_TOOLBAR_CAPTION); }
		}

		public override string Name
		{
			// Fixed identifier, independent of the localized caption.
			get { return "FOGInterpolateToolbar"; }
		}
	}
}
