using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.LaserscanTools;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
  /// <summary>
  /// COM-visible command that clips elevation data to the model boundary.
  /// </summary>
  [Guid("32373655-3015-4ad2-a9a4-3637c860f896")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.LaserscanClipCommand")]
  public sealed class LaserscanClipCommand : FogMxCommand
  {
    public LaserscanClipCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Tools.res.ClipElevationData.bmp";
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
      // Caption comes from the project-level Resources class, not this extension's Resources
      // class.
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.CLIP_LASERSCAN_COMMAND);
    }

    protected override void OnClicked()
    {
      try
      {
        LaserscanClipManager laserscanClipManager = new LaserscanClipManager();
        // Clipping runs synchronously on the click; any exception is reported by the catch below.
        laserscanClipManager.ClipElevationDataToModelBoundary();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
