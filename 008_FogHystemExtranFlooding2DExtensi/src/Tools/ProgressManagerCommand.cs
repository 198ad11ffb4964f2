/*
 * Adds a command that brings up the process manager window held by the Fog2DStructureContext
 * singleton. On click it shows the window, owned by the application window, if it is hidden, or
 * restores it if it is minimized. A window that is visible and not minimized is left as it is.
 * Exceptions are shown as their full text.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.ProcessManagement;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("64cee7f2-f82e-4905-befc-a3826723d3b3")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.ProgressManagerCommand")]
  public sealed class ProgressManagerCommand : FogMxCommand
  {
    public ProgressManagerCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Tools.res.ProcessManager.bmp";
      ResetCaptionMessageTooltip();
      CommandName = MethodBase.GetCurrentMethod().DeclaringType.FullName.Replace(".", "_");
    }

    #region Overriden Class Methods

    /// <summary>
    /// Makes sure that there are labels (captions), tooltip and messages where there should be. For example
    /// the status bar call these method to aquire the messages.
    /// </summary>
    public override void ResetCaptionMessageTooltip()
    {
        SetCaptionMessageTooltip(ProjectTypes.Any, Resources.PROCESS_MANAGER_COMMAND);
    }

    protected override void OnClicked()
    {
      try
      {
          // The form comes from the context singleton rather than being created here, so this
          // command never constructs its own window.
          ProcessManagerForm manager = Fog2DStructureContext.Instance.ProcessManagerWindow;
          if (!manager.Visible)
          {
              Fog2DStructureContext.Instance.ProcessManagerWindow.Show(Fog2DStructureContext.Instance.GetApplicationContext().ApplicationWnd);
          }
          else if (manager.WindowState == FormWindowState.Minimized)
          {
              // Only the minimized case is handled; a visible window in the normal or maximized
              // state is not changed or activated.
              manager.WindowState = FormWindowState.Normal;
          }
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
