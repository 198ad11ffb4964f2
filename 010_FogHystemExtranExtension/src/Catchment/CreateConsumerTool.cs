/*
 * Map tool that places point sources by mouse click. OnClicked loads the default symbol of the
 * point-source layer and creates a snapping environment. OnMouseMove snaps the cursor point and
 * draws a preview with that symbol. OnMouseDown projects the clicked point into the layer's
 * spatial reference and asks the catchment engine to create a sanitary site there. OnDeactivate
 * clears both fields again, so the mouse handlers depend on OnClicked having run first.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Interfaces;
using FOG.Project.DorneTia;

namespace Fog.HystemExtran.Extension.Catchment
{
  [ProgId("Fog.HystemExtran.Extension.Catchment.CreateConsumerTool")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("849bad06-fd9a-4302-b3ac-69455af379d2")]
  public sealed class CreateConsumerTool: Fog.Extension.Impl.FogMxTool
  {
    /// <summary>
    /// Preview symbol, set in OnClicked and cleared in OnDeactivate.
    /// </summary>
    private ISymbol m_symbol;
    /// <summary>
    /// Snapping helper for the preview; OnMouseMove uses it without a null check.
    /// </summary>
    private FogSnappingEnvironment m_snappingEnvironment;

    public CreateConsumerTool()
    {
      CurrentCursor = Cursors.Cross;
      BitmapName = "Fog.HystemExtran.Extension.Catchment.res.CreateConsumerTool.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "Fog_HystemExtran_Extension_Catchment_CreateConsumerTool";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Resources.CREATE_POINT_SOURCE_TOOL_CAPTION
      });
    }

    /// <summary>
    /// Resolves the element whose name the runoff dataset stores; null when there is no project
    /// structure.
    /// </summary>
    private IFogElement PointSourceElement
    {
      get
      {
        if (CurrentProjectStructure == null)
          return null;
        // Assumes the runoff dataset implements IHe7RunoffDataset.
        string name = ((IHe7RunoffDataset) CurrentProjectStructure.RunoffDataset).PointSourceElementName;
        return CurrentProjectStructure[name];
      }
    }

    protected override void OnClicked()
    {
      m_symbol = GraphicalUtils.GetDefaultSymbol(PointSourceElement.ESRIFeatureLayer);
      m_snappingEnvironment = new FogSnappingEnvironment(Context);
    }

    public override bool OnDeactivate()
    {
      m_symbol = null;
      Context.DefaultMapContext.UpdateScreen();
      m_snappingEnvironment = null;
      return base.OnDeactivate();
    }

    protected override bool IsEnabled()
    {
      // Enabled only for a project being edited whose point-source element is a feature class with
      // a loaded layer; OnClicked and OnMouseDown rely on that element and layer.
      if (base.IsEnabled()
        && CurrentProjectType == ProjectTypes.Project
        && Extension.Editor.IsEditingCurrentProject)
      {
        IFogElement elem = PointSourceElement;

        if (elem != null)
          return (elem.IsFeatureClass) && (elem.ESRIFeatureLayer != null);
      }

      return false;
    }

    public override void OnMouseMove(int button, int shift, int x, int y)
    {
      IPoint pt = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);

      m_snappingEnvironment.SnapPoint(pt);
      // UpdateScreen runs before DrawGeometry, so the preview is drawn onto the refreshed screen
      // rather than being overwritten by it.
      Context.DefaultMapContext.UpdateScreen();
      Context.DefaultMapContext.DrawGeometry(pt, m_symbol);
    }

    public override void OnMouseDown(int button, int shift, int x, int y)
    {
      // The site is created from the raw mouse position; only the preview in OnMouseMove is
      // snapped.
      IPoint realpt = Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
      Context.DefaultMapContext.UpdateScreen();

      IFogElement elem = PointSourceElement;
      // CopyAndProject leaves realpt in map coordinates and returns a copy in the layer's
      // reference.
      IPoint pt = realpt.CopyAndProject(elem.ESRISpatialReference);
      pt.Calibrate(realpt.SpatialReference);

      InsertConsumer(pt);

      // The point-source layer is redrawn after the insert, and the connection-line layer is
      // redrawn only when it is loaded.
      Context.DefaultMapContext.Refresh(elem.ESRIFeatureLayer);

      IFogElement elemConnectionLine = CurrentProjectStructure[HeStructureConstants.ConnectionLines.ELEMENT_NAME];

      if (elemConnectionLine.ESRIFeatureLayer != null)
        Context.DefaultMapContext.Refresh(elemConnectionLine.ESRIFeatureLayer);
    }

    private void InsertConsumer(IPoint point)
    {
      ((IHe7CatchmentEngine) CurrentProject.Structure.Catchment).CreateSanitarySite(point);
    }
  }
}
