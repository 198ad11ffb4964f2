/*
 * ArcMap toolbar command, registered with COM, that asks the current project's network to snap
 * pipes onto manholes and reports the outcome in message boxes. It can only be run while the
 * current project is being edited.
 */
#region Using

using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;
using FOG.Project;

#endregion

namespace FOG.Extension.Network.Design
{
	#region Class Definition

	[ClassInterface(ClassInterfaceType.None)]
	[Guid("af35fb4e-c20f-4313-9598-909c81ead67a")]
	[ProgId("FOG.Extension.Network.ToolBarDesign.SnappingPipeToManholeCommand")]
	[ComVisible(true)]
	public sealed class SnappingPipeToManholeCommand : FOGMxCommand
	{
		#region Class Constants

		public const string COMMAND_NAME = "FOGDesign_SnappingPipeToManholeCommand";

		#endregion


		#region Constructor

		public SnappingPipeToManholeCommand()
		{
			// The bitmap is set first, and then category and caption are reset, so the button's
			// look is filled in before the command name is stored.
			BitmapName = "FOG.Extension.Network.Design.res.SnappingPipeToManholeCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = COMMAND_NAME;
		}

		#endregion
		
		
		#region Overriden Class Methods

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip((ProjectTypes)(-1), new String[] { Resources.SNAPPING_PIPE_TO_MANHOLE_COMMAND });
        }

		/// <summary>
		/// The network object does the snapping. This handler only turns failures into messages.
		/// </summary>
		protected override void OnClicked()
		{
			try
			{
				CurrentProject.Structure.Network.SnapPipesToManholes();
			}
			catch (OperationAbortedException)
			{
				// A user cancel shows a short info note rather than an error, and a
				// NotApplicableDataException shows its own message text.
				Context.ShowInfoMessage(Common.Properties.Resources.USER_CANCELED);
			}
		    catch (NotApplicableDataException e)
		    {
		        Context.ShowInfoMessage(e.Message);
		    }
			catch (Exception e)
			{
				// Any other exception shows its full text, stack trace included, as an error.
				Context.ShowErrorMessage(e.ToString());
			}
		}

		protected override bool IsEnabled()
		{
			// Both the base checks and an active edit session on the current project are needed,
			// so the button greys out outside editing.
			return base.IsEnabled() && base.Extension.Editor.IsEditingCurrentProject;
		}
		#endregion
	}

	#endregion
}
