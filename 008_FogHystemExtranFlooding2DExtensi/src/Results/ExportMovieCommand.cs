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
  /// COM-visible command that exports images for a movie; it shares its bitmap with
  /// GenerateAnimationCommand.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("e0eda4de-21c8-43f1-aa4b-f5fffd258658")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Results.ExportMovieCommand")]
  public sealed class ExportMovieCommand : FogMxCommand
  {
    public ExportMovieCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Results.res.CreateAnimation.bmp";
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
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.EXPORT_IMAGES_FOR_MOVIE_COMMAND);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // Static call on ShapefileLoader; no loader instance is created here, unlike
        // LoadResultShapefileCommand.
        ShapefileLoader.ExportImagesForMovie();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
