using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.ShapefileProcessing;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Results
{
  /// <summary>
  /// COM-visible command that loads result shapefiles into a group layer.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("40ddc774-9868-4cc2-9d96-9d9d03c6209c")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Results.LoadResultShapefileCommand")]
  public sealed class LoadResultShapefileCommand : FogMxCommand
  {
    public LoadResultShapefileCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Results.res.LoadResultsToView.bmp";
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
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.LOAD_RESULT_SHAPEFILE_COMMAND);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // A new loader is created per click, so no loader state carries over between clicks.
        ShapefileLoader shapefileLoader = new ShapefileLoader();
        shapefileLoader.LoadResultShapefileToGroupLayer();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
