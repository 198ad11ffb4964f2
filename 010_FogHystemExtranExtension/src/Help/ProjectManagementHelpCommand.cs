/*
 * COM-visible help command for project management. It sets a resource caption, a command name and
 * the ProjectManagement HelpCode. Opening the topic is done by the HelpCommand base. The fixed
 * Guid and ProgId are what COM uses to find it.
 */
using System.Runtime.InteropServices;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Help
{
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("Fog.HystemExtran.Extension.Help.ProjectManagementHelpCommand")]
  [Guid("9ed3e237-6ea9-458f-b241-363f70bb3941")]
  public class ProjectManagementHelpCommand: Fog.Extension.Help.HelpCommand
  {
    public ProjectManagementHelpCommand()
    {
      // The name is the ProgId with dots replaced by underscores.
      CommandName = "Fog_HystemExtran_Extension_Help_ProjectManagementHelpCommand";
      ResetCaptionMessageTooltip();
    }

    public override void ResetCaptionMessageTooltip()
    {
      // One caption applies to every project type.
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Fog.HystemExtran.Extension.Properties.Resources.PROJECT_MANAGEMENT_HELP_COMMAND
      });
    }

    /// <summary>
    /// Opens the project management help topic.
    /// </summary>
    protected override FogHelpCodes HelpCode
    {
      get
      {
        return FogHelpCodes.ProjectManagement;
      }
    }
  }
}
