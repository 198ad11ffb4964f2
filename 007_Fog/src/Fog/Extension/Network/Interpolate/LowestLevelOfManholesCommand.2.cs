/*
 * Command that asks the longitudinal profile dialog to interpolate manhole bottom levels, then
 * shows the result it returns. It can only be run while the current project is being edited, and
 * it does nothing but warn when the profile is hidden.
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
	[Guid("2475b27d-7846-4c19-a9cd-191cd7e36dd0")]
	[ProgId("FOG.Extension.Network.LowestLevelOfManholesCommand")]
	[ComVisible(true)]
	public sealed class LowestLevelOfManholesCommand : FOGMxCommand
	{
		#region Constructor

		public LowestLevelOfManholesCommand()
		{
			BitmapName = "FOG.Extension.Network.Interpolate.res.LowestLevelOfManholesCommand.bmp";
			ResetCategory();
			ResetCaptionMessageTooltip();
			m_commandName = "Network_LowestLevelOfManholesCommand";
		}

	    public override void ResetCaptionMessageTooltip()
	    {
            SetCaptionMessageTooltip((ProjectTypes)(-1), new String[] { Resources.LOWEST_LEVEL_OF_MANHOLES_COMMAND });
	    }

		#endregion


		#region Overriden Class Methods

		protected override void OnClicked()
		{
		    // The profile window is fetched from the project structure. Its UserData is only used
		    // once the window is visible.
		    IDockableWindow dockableWindow = CurrentProject.Structure.LongitudinalSections.EditorDockableWindow;

            // POUR LE MNU2: on rajoute la validation
            // que le profil est visible
		    if (dockableWindow.IsVisible()) // CHANGEMENT R4.6.2
		    {
		        // The window's UserData is the profile dialog, which carries out the
		        // interpolation.
		        ILongitudalProfileDialog chart = (ILongitudalProfileDialog) dockableWindow.UserData;
		        ICommandResult rslt = chart.RunCommandInterpolateBottomManhole();
		        // The result decides how it reports itself, and it is shown owned by the
		        // application window.
		        rslt.Show(Context.ApplicationWnd);
		    }
		    else
		        Context.ShowInfoMessage(FOG.Common.Properties.Resources.NO_PROFILE);
		}

		protected override bool IsEnabled()
		{
			// Enabled only when the base checks pass and an edit session is open on the current
			// project.
			return base.IsEnabled() && base.Extension.Editor.IsEditingCurrentProject;
		}
		#endregion
	}

	#endregion
}
