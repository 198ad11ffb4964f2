using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D;
using CalveNia.HE7Flooding2D.SegmentAndGroundClassEditing;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.HystemExtran7.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Simulation
{
  /// <summary>
  /// Command that opens the segment and ground class editor.
  /// </summary>
  [Guid("cdf62775-05d6-41ca-9aed-a0a28fefe90b")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Simulation.EditSegmentAndGroundClassesCommand")]
  public sealed class EditSegmentAndGroundClassesCommand : FogMxCommand
  {
    /// <summary>
    /// Guid and ProgId register this command with the host through COM.
    /// </summary>
    public EditSegmentAndGroundClassesCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Simulation.res.EditTable.bmp";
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
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.EDIT_SEGMENT_AND_GROUND_CLASSES_COMMAND);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // The structure is fetched on every click rather than cached, so it reflects the currently
        // open project.
        HystemExtran7Structure hystemExtran7Structure = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
        // The application context supplies the main window handle used to own the dialog.
        var appContext = new FOG.Common.ApplicationContext(hystemExtran7Structure.Application);
        var editionDialog = new SegmentAndGroundclassEditorForm();
        // Show (not ShowDialog) opens the editor modeless; each click creates another editor
        // instance.
        editionDialog.Show(appContext.ApplicationWnd);
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion

  }
}
