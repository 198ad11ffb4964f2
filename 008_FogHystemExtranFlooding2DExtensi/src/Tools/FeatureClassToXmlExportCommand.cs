using System.Reflection;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.XMLSerialization;
using Fog.HystemExtran.Flooding2D.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
  /// <summary>
  /// COM-visible export command; it reuses the model boundary bitmap.
  /// </summary>
  [Guid("a38d4041-1a0c-40b8-9485-b6ec6c0c9265")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.FeatureClassToXmlExportCommand")]
  public sealed class FeatureClassToXmlExportCommand : FogMxCommand
  {
    public FeatureClassToXmlExportCommand()
    {
        BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Tools.res.DefineModelBoundaryCommand.bmp";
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
      // Caption is a literal string, not a resource, so it is not localized.
      SetCaptionMessageTooltip(ProjectTypes.Any, "Feature Class Xml Export");
    }

    /// <summary>
    /// There is no try/catch here, unlike the other commands, so exceptions from the export
    /// propagate to the caller.
    /// </summary>
    protected override void OnClicked()
    {
      FeatureClassToXmlExporter exporter = new FeatureClassToXmlExporter();
      exporter.Export();
    }

    #endregion
  }
}
