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
  /// COM-visible command that builds the animation from exported images; it uses the same bitmap as
  /// ExportMovieCommand.
  /// </summary>
  [Guid("9c5a3aa7-f403-40c5-8695-8143ddc3a152")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Results.GenerateAnimationCommand")]
  public sealed class GenerateAnimationCommand : FogMxCommand
  {
    public GenerateAnimationCommand()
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
      SetCaptionMessageTooltip(ProjectTypes.Any, Resources.GENERATE_MOVIE_COMMAND);
    }

    /// <summary>
    /// Called when the command is clicked. 
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        // Works on images produced by ExportMovieCommand, which comes before it in the results
        // menu.
        ShapefileLoader.MakeMovieFromImages();
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.ToString());
      }
    }

    #endregion
  }
}
