/*
 * Splits catchment features along a polyline drawn by the user. It matches the polygon split tool,
 * except that InstantiateSelectionTool replaces the selection tool with a polyline selector bound
 * to this tool. The finished geometry reaches OnStopSelect, which passes it to the catchment
 * structure's SplitCatchments. IsEnabled records its answer in LastEnabledState on every call.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem.MapSelection;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;


namespace Fog.Extension.Catchment.ToolBarCatchmentConstruction
{
    public abstract class SplitCatchmentsByPolylineTool : CatchmentEditingInteractiveTool
    {
        protected SplitCatchmentsByPolylineTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Catchment.ToolBarCatchmentConstruction.res.SplitCatchmentsByPolylineTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Catchment_SplitCatchmentsByPolylineTool";
        }


        //{endregion}


        //{region overriden methods}

        public override void ResetCaptionMessageTooltip()
        {
            // Three entries for all project types, with the caption resource used first and third;
            // Hystem projects get a single entry.
            SetCaptionMessageTooltip(ProjectTypes.All, new[]
                                                           {
                                                               Resources.SPLIT_AREA_BY_LINE_TOOL,
                                                               Resources.SPLIT_AREA_BY_LINE_TOOL_TOOLTIP,
                                                               Resources.SPLIT_AREA_BY_LINE_TOOL
                                                           });
            SetCaptionMessageTooltip(ProjectTypes.Hystem, new[]
                                                              {
                                                                  Resources.SPLIT_DEMAND_ZONES_BY_LINE_TOOL
                                                              });
        }


        protected override void InstantiateSelectionTool()
        {
            // m_mapSelection holds the selector; this override puts a polyline selector there,
            // created with the MX application and this tool.
            m_mapSelection = new FogMapSimpleSelectionByPolyline(Context.MxApplication, this, true);
        }


        public override void OnStopSelect(IGeometry selection)
        {
            try
            {
                // A geometry that is not an IPolycurve becomes null through the as cast and is
                // passed on as null.
                CurrentProject.Structure.Catchment.SplitCatchments(selection as IPolycurve);
            }
            catch (NotApplicableDataException ex)
            {
                // Unusable data gives a warning with the message only; other exceptions give an
                // error with the message plus the full exception text on a new line.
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
                // The result comes from CanSplitFeatures and is cached in LastEnabledState before
                // it is returned; the false branch below caches false the same way.
                LastEnabledState = CurrentProject.Structure.Catchment.CanSplitFeatures;
                return LastEnabledState;
            }
            LastEnabledState = false;
            return LastEnabledState;
        }

        //{endregion}
    }
}
