/*
 * Adds a command that, during an edit session on the current project, has the network's level
 * assigner set manhole bottom levels from the ground level. Its caption reads differently for
 * EPANET projects. A not-applicable-data exception is shown as an information message with its
 * text, and any other failure as an error with the full exception text.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Common.Controls;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.Commands;
using FOG.Project.LevelAssigning;
using ESRI.ArcGIS.SystemUI;

namespace FOG.Extension.Network.AssignValues
{
	/// <summary>
	/// Command adjusts the bottom level of manholes
    /// to the ground level.
	/// </summary>
	[ProgId("FOG.Extension.Network.LowestLevelFromTerrainCommand"), ComVisible(true), Guid("66F310A2-907F-4c4d-B812-0B812FF3986F"), ClassInterface(ClassInterfaceType.None)]
	public sealed class LowestLevelFromTerrainCommand : FOGMxCommand
	{
		public LowestLevelFromTerrainCommand()
		{
			BitmapName = "FOG.Extension.Network.AssignValues.res.LowestLevelFromTerrainCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_LowestLevelFromTerrainCommand";
		}


		#region implementing abstract members
		public override void ResetCaptionMessageTooltip()
		{
			// EPANET projects show an elevation caption, other types the lowest-level caption.
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.LOWEST_LEVEL_FROM_TERRAIN_COMMAND);			
            SetCaptionMessageTooltip(ProjectTypes.EPANET,
                Resources.ELEVATION_FROM_TERRAIN_COMMAND);			
		}
		#endregion
		

		protected override void OnClicked()
		{
			try
			{
                ILevelAssignerWithGui levelManager = CurrentProject.Structure.Network.LevelAssignerGui;
                // The command's own caption, read through the ESRI ICommand interface, is passed
                // to the assigner, so it carries whichever caption the project type selected.
                levelManager.AdjustManholeBottomLevelToGroundLevel(((ICommand)this).Caption);
			}
			catch (NotApplicableDataException e)
			{
				Context.ShowInfoMessage(e.Message);
			}
			catch (Exception ex)
			{                
                Context.ShowErrorMessage(ex.ToString());
			}
		}

		protected override bool IsEnabled()
		{
            // Enabled only inside an edit session on the current project, the opposite of the
            // import and data transfer commands.
            return
                base.IsEnabled() &&
                Extension.Editor.IsEditingCurrentProject;
		}
	}
}
