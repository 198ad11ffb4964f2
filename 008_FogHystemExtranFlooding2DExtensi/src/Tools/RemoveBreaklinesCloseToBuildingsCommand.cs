/*
 * Adds a command that runs RemoveBreaklinesCloseToBuildingsTool. Validation and topology toolbox
 * exceptions are shown by their message alone, and any other exception is shown with its full
 * text.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using FOG.Common.Controls;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.TopologyTools;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
  [ComVisible(true)]
  [Guid("2E732817-8637-4A61-BCF3-21765FDEF5F4")]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.RemoveBreaklinesCloseToBuildingsCommand")]
  public class RemoveBreaklinesCloseToBuildingsCommand : FogMxCommand
  {
    public RemoveBreaklinesCloseToBuildingsCommand()
    {
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.REMOVE_BREAKLINES_CLOSE_TO_BUILDINGS_COMMAND);
      // The command name is set here instead of in the constructor, so it is computed again on
      // every caption reset. It is the full class name with dots replaced by underscores.
      CommandName = MethodBase.GetCurrentMethod().DeclaringType.FullName.Replace(".", "_");
    }

    protected override void OnClicked()
    {
      try
      {
        RemoveBreaklinesCloseToBuildingsTool tool = new RemoveBreaklinesCloseToBuildingsTool();
        tool.RemoveBreaklinesCloseToBuildings();
      }
      catch (FogValidationException ex)
      {
        Context.ShowErrorMessage(ex.Message);
      }
      catch (TopologyToolboxException ex)
      {
        Context.ShowErrorMessage(ex.Message);
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    /// <summary>
    /// The command is enabled only if the base allows it, the project type is exactly Project, and
    /// the current project is being edited.
    /// </summary>
    protected override bool IsEnabled()
    {
      return base.IsEnabled() && CurrentProjectType == ProjectTypes.Project && Extension.Editor.IsEditingCurrentProject;
    }
  }
}
