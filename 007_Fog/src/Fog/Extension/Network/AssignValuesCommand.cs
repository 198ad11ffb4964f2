/*
 * Adds a combobox-type command tied to the assign toolbar, which it registers as its docked
 * toolbar under ProjectTypes.Unknown. It has no click action of its own and is enabled only during
 * an edit session on the current project.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Network
{
	/// <summary>
	/// Command calls Assign toolbar
	/// </summary>
	[ProgId("FOG.Extension.Network.AssignValuesCommand"), ComVisible(true), Guid("705122ff-ee7c-4be0-94ec-87dad1c5773d"), ClassInterface(ClassInterfaceType.None)]
	public sealed class AssignValuesCommand : FOGMxCommand
	{
		public AssignValuesCommand()
		{
			ButtonType = FOG.Interfaces.FogButtonTypes.Combobox;			
			// The toolbar is referred to by its ProgID string, so renaming that toolbar's ProgId
			// means changing this literal too.
			SetDockedToolBarProgIDs(ProjectTypes.Unknown, new string[] {"FOG.Extension.Network.AssignToolbar"});
			BitmapName = "FOG.Extension.Network.res.AssignValuesCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_AssignValuesCommand";
		}


		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.ASSIGN_VALUES_COMMAND);						
		}
		#endregion
		

		protected override bool IsEnabled()
		{
            return
                base.IsEnabled() &&
                Extension.Editor.IsEditingCurrentProject;
		}
	}
}
