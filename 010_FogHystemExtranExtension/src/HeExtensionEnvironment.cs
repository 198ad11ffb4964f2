/*
 * Supplies the application-specific parts that the FogExtensionEnvironment base asks for. These
 * are the extension category and name, the COM GUIDs of the coordinate and selection tools, and
 * factories for the direction-line, dynamic-result-layer and profile display objects. The
 * constructor registers, for each dataset interface, the dockable window type that shows it. The
 * registrations are made once, when the environment is built.
 */
using Fog.Application;
using Fog.Extension;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using Fog.HystemExtran.Extension.Customization.DirectionLine;
using Fog.HystemExtran.Extension.Customization.DynamicLayer;
using Fog.HystemExtran.Extension.Customization.LongitudinalProfile;
using Fog.HystemExtran.Extension.Dockables;
using Fog.HystemExtran.Extension.Properties;
using Fog.HystemExtran.Extension.Selection;

namespace Fog.HystemExtran.Extension
{
  /// <summary>
  /// The HystemExtran front end of the application: the command category, the hidden coordinate
  /// and selection tools, the customization objects and the dockable window for each dataset type.
  /// </summary>
  public sealed class HeExtensionEnvironment: FogExtensionEnvironment
  {
    public HeExtensionEnvironment(IFogExtensionLocator extensionLocator)
      : base(extensionLocator)
    {
      // Each line maps a dataset interface to the window class that displays it, so a dataset of
      // that interface opens in that window; a second registration for the same interface would be
      // a duplicate mapping.
      Dockables.RegisterImplementation<ILongitudinalProfileDataset>(typeof(FogLongitudinalProfile));
      Dockables.RegisterImplementation<ICrossSectionEditorFormSetting>(typeof(FogCrossingSectionsEditor));
      Dockables.RegisterImplementation<IFogTabularDataCollection>(typeof(TabularDataEditorWindow));
      Dockables.RegisterImplementation<IFOGTimeSeriesViewer>(typeof(FogTimeSeriesViewer));
      Dockables.RegisterImplementation<IFOGTimeSeries>(typeof(FogTimeSeriesEditorWindow));
    }

    public override string ExtensionCategory
    {
      get
      {
        return Resources.EXTENSION_CATEGORY;
      }
    }

    public override string Name
    {
      get
      {
        // The extension takes its name from the application description instead of a resource
        // string.
        return AbstractApplicationDescription.ApplicationName;
      }
    }

    public override string CoordinateToolGuid
    {
      get
      {
        // The tool is identified by its class's COM GUID in the braced "B" form, with hyphens;
        // renaming the class keeps it, while changing its Guid does not.
        return typeof(FogCoordinateTool).GUID.ToString("B");
      }
    }

    public override string SelectionToolGuid
    {
      get
      {
        return typeof(FogSelectionTool).GUID.ToString("B");
      }
    }

    public override IFOGDirectionLineRenderer CreateDirectionLineRenderer()
    {
      // Each factory call returns a new object; none are cached or shared.
      return new FogDirectionLineRendererWithDirectedSymbol();
    }

    public override IDynamicResultLayer CreateDynamicLiveLinkResultLayer()
    {
      return new DynamicLiveLinkResultLayer();
    }

    public override IDynamicResultLayer CreateDynamicPresetDataResultLayer()
    {
      return new DynamicPresetDataResultLayer();
    }

    public override IFOGDirectedLineSymbol CreateDirectedLineSymbol()
    {
      return new HystemExtranDirectionLineSymbol();
    }

    public override IIndependentProfileGraphicElement CreateLongitudinalProfileDispayElement()
    {
      return new LongitudinalProfileDispayElement();
    }
  }
}
