/*
 * A COM-visible menu command titled from a resource string, which sets its category, texts,
 * command name and menu name in the constructor. It is enabled only when the base checks pass and
 * the current project is an Epanet project.
 */
using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Framework;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet.Commands
{
	/// <summary>
	/// This class pops up a menu that allows the user to perform certain
	/// tasks on the epanet control
	/// </summary>
	[Guid("E87E9DA0-A0A4-40df-A945-CA9C532364E1")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("FOG.Extension.Curves.EpanetControlsMenu")]
	[ComVisible(true)]
	public sealed class EpanetControlsMenu : FOGBaseExternalMenu
	{
		#region Constructor

		public EpanetControlsMenu()
        {
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Curves_EpanetControlsMenu";
            m_menuName = "Control";
            MenuCaption = Properties.Resources.EPANET_CONTROL_MENU;
		}
		#endregion

		#region Overridden Class Methods

		public override void ResetCaptionMessageTooltip()
        {
            // One resource string is registered for ProjectTypes.Any, so the same text applies
            // whatever the project type.
            SetCaptionMessageTooltip(ProjectTypes.Any, new string[] {Properties.Resources.EPANET_CONTROL_MENU});
		}

		protected override bool IsEnabled()
        {
            // A failed base check wins: the menu stays disabled even in an Epanet project.
            if (base.IsEnabled() == false)
                return false;

            return (CurrentProjectType == ProjectTypes.Epanet);
		}

		#endregion
	}
}
