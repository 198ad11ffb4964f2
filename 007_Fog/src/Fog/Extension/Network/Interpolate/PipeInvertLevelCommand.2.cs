/*
 * Command that asks the longitudinal profile dialog to interpolate pipe invert levels, then shows
 * the returned result. It is disabled for Mud projects and whenever the current project is not
 * being edited. A hidden profile only produces an info message.
 */
#region Using

using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

#endregion

namespace FOG.Extension.Network.Interpolate
{
	#region Class Definition

	[ClassInterface(ClassInterfaceType.None)]
	[Guid("237dbf01-353e-4f0c-8e89-f51de80340fd")]
	[ProgId("FOG.Extension.Network.PipeInvertLevelCommand")]
	[ComVisible(true)]
	public sealed class PipeInvertLevelCommand : FOGMxCommand
	{
		#region Constructor

		public PipeInvertLevelCommand()
		{
			// Bitmap, category and caption are set up before the command name, in the same order
			// as the other interpolation commands.
			BitmapName = "FOG.Extension.Network.Interpolate.res.PipeInvertLevelCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_PipeInvertLevelCommand";
		}

	    public override void ResetCaptionMessageTooltip()
	    {
            SetCaptionMessageTooltip((ProjectTypes)(-1), new String[] { Resources.PIPE_INVERT_LEVEL_COMMAND });
	    }

		#endregion


		#region Overriden Class Methods

		protected override void OnClicked()
		{
            // The profile window is fetched from the project structure, and its visibility is
            // checked before its UserData is touched.
            IDockableWindow dockableWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;

            // POUR LE MNU2: on rajoute la validation
            // que le profil est visible
            if (dockableWindow.IsVisible()) // CHANGEMENT R4.6.2
            {
                // The window's UserData is the profile dialog, which carries out the pipe invert
                // interpolation.
                ILongitudalProfileDialog chart = (ILongitudalProfileDialog)dockableWindow.UserData;
                ICommandResult rslt = chart.RunCommandInterpolateBottomPipe();
                // The returned result is shown owned by the application window.
                rslt.Show(Context.ApplicationWnd);
            }
            else
                Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_PROFILE);
		}

		protected override bool IsEnabled()
        {
		    // Mud projects turn this command off, unlike the manhole command. An active edit
		    // session on the current project is also required.
		    return base.IsEnabled() && CurrentProject.ProjectType != ProjectTypes.Mud && base.Extension.Editor.IsEditingCurrentProject;
		}
		#endregion
	}

	#endregion
}
