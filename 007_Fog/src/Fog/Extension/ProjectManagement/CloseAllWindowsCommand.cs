/*
 * Toolbar command that asks the current project to close its windows, passing a single UID built
 * from the type that the extension environment registers for ILongitudinalProfileDataset. Any
 * failure is shown to the user as the full exception text.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using Fog.Application;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;
using FOG.Project;

namespace Fog.Extension.ProjectManagement
{
  /// <summary>
  /// CloseAllWindowsCommand command handler (abstract version).
  /// </summary>
  public abstract class CloseAllWindowsCommand : FogMxCommand
  {
    protected CloseAllWindowsCommand()
    {
      this.BitmapName = "Fog.Extension.ProjectManagement.res.CloseAllWindowsCommand.bmp";
      this.ResetCaptionMessageTooltip();
      this.CommandName = "ProjectManagement_CloseAllWindowsCommand";
    }

    /// <summary>
    /// This method resets the caption, hint and tooltip and converts abstract command to usable form.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.All, Resources.CLOSE_ALL_WINDOWS_COMMAND, Resources.CLOSE_ALL_WINDOWS_COMMAND_TOOLTIP, Resources.CLOSE_ALL_WINDOWS_COMMAND);
    }

    protected override void OnClicked()
    {
      try
      {

        var application = new FogApplicationFactory().CreateApplication();
        var dwType = ((IDockableWindows)application.ExtensionEnvironment).GetImplementatingType<ILongitudinalProfileDataset>();
        // The B format wraps the GUID in braces, the form in which UID values are written.
        CurrentProject.CloseAllWindows(new UID[]{new UIDClass(){ Value = dwType.GUID.ToString("B")}});
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }
  }
}
