/*
 * Interactive tool that splits catchments along a polyline the user draws.
 * InstantiateSelectionTool replaces the default selection with a polyline sketch. The sketch's
 * geometry reaches OnStopSelect and is passed to the catchment model's SplitCatchments. Data the
 * split cannot use is reported as a warning, and any other failure as an error. IsEnabled follows
 * the model's CanSplitFeatures flag.
 */
using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using FOG.Project.ArcGis;

using Cursors = System.Windows.Forms.Cursors;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
  /// <summary>
  /// Summary description for SplitCatchmentsByPolylineTool.
  /// </summary>
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true), Guid("8B90DEC9-0D0B-47ef-B66D-1C47162B52AD")]
  [ProgId("FOG.Extension.Catchment.SplitCatchmentsByPolylineTool")]
  public sealed class SplitCatchmentsByPolylineTool : CatchmentEditingInteractiveTool
  {

    #region Constructor

    public SplitCatchmentsByPolylineTool()
    {
      CurrentCursor = Cursors.Cross;

      BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.SplitCatchmentsByPolylineTool.bmp";

      ResetCategory();

      ResetCaptionMessageTooltip();

      m_commandName = "Catchment_SplitCatchmentsByPolylineTool";
    }

    #endregion

    #region base overrides

    public override
      void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Any, new[]{Resources.SPLIT_CATCHMENTS_BY_LINE_TOOL});
      SetCaptionMessageTooltip(ProjectTypes.SewerageNetwork, new[]{Resources.SPLIT_DEMAND_ZONES_BY_LINE_TOOL});
      SetHystemExtranCaptionMessageTooltip(new[]{Resources.SPLIT_AREA_BY_LINE_TOOL});
    }

    protected override
      void InstantiateSelectionTool()
    {
      // Replaces the selection object used by the base tool, so the user draws a polyline instead
      // of the default shape.
      m_mapSelection = new FogMapSimpleSelectionByPolyline(Context.MxApplication, this, true);
    }

    public override
      void OnStopSelect(IGeometry selection)
    {
      try
      {
        // The cast uses as, so a geometry that is not an IPolycurve is passed on as null.
        CurrentProject.Structure.Catchment.SplitCatchments(selection as IPolycurve);
      }
      catch (NotApplicableDataException ex)
      {
        // This specific catch must come before the general one; it shows only the message, as a
        // warning, without the exception text.
        Context.ShowWarningMessage(ex.Message);
      }
      catch (Exception ex)
      {
        Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex);
      }
    }


    protected override bool IsEnabled()
    {
      if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
      {
        // Cached in LastEnabledState as well as returned; the false branch below does the same.
        LastEnabledState = CurrentProject.Structure.Catchment.CanSplitFeatures;
        return LastEnabledState;
      }

      LastEnabledState = false;
      return LastEnabledState;
    }

    #endregion

  }
}
