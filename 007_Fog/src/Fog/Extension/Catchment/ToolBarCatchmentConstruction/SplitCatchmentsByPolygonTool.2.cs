/*
 * Provides an interactive map tool that splits catchment features with a geometry the user draws.
 * When tracking finishes, the base tool calls OnStopSelect. That method casts the geometry to a
 * polycurve and hands it to the current project's catchment structure. The caption depends on the
 * project type. The tool is enabled only while the current project is being edited and the
 * catchment structure reports that its features can be split.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;
using FOG.Extension.Properties;

namespace FOG.Extension.Catchment.ToolBarCatchmentConstruction
{
	[Guid("618740B4-CF93-4cf3-B8A8-1A285261B812")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[ProgId("FOG.Extension.Catchment.SplitCatchmentsByPolygonTool")]
	public sealed class SplitCatchmentsByPolygonTool : CatchmentEditingInteractiveTool
	{
		#region Implementation
		/// <summary>
		/// Конструктор
		/// </summary>
		public SplitCatchmentsByPolygonTool()
		{
			CurrentCursor = System.Windows.Forms.Cursors.Cross;
			BitmapName = "FOG.Extension.Catchment.ToolBarCatchmentConstruction.res.SplitCatchmentsByPolygonTool.bmp";
			ResetCategory();

			ResetCaptionMessageTooltip();

			m_commandName = "Catchment_SplitCatchmentsByPolygonTool";
		}

		#region Interaction with FOGCommand system

		/// <summary>
		/// Вызывается для всех проектов
		/// </summary>
		public override void ResetCaptionMessageTooltip()
		{
			// Captions are registered for ProjectTypes.Unknown and for Epanet, with demand-zone
			// wording for Epanet. The HystemExtran text goes through its own setter.
			SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.SPLIT_CATCHMENTS_BY_POLYGON_TOOL);
			SetCaptionMessageTooltip(ProjectTypes.Epanet, Resources.SPLIT_DEMAND_ZONES_BY_POLYGON_TOOL);
			SetHystemExtranCaptionMessageTooltip(Resources.SPLIT_AREA_BY_POLYGON_TOOL);
		}

		/// <summary>
		/// Обработка завершения отслеживания
		/// </summary>
		public override void OnStopSelect(IGeometry selection)
		{
			try
			{
				// The as-cast gives null instead of throwing when the tracked geometry is not a
				// polycurve.
				CurrentProject.Structure.Catchment.SplitCatchments(selection as IPolycurve);
			}
			catch (FOG.Project.NotApplicableDataException ex)
			{
				// NotApplicableDataException is treated as a user-level warning and shows only its
				// message. Every other exception is shown as an error with both the message and
				// the full exception text.
				Context.ShowWarningMessage(ex.Message);
			}
			catch (Exception ex)
			{
				Context.ShowErrorMessage(ex.Message + Environment.NewLine + ex.ToString());
			}
		}

		/// <summary>
		/// Проверяет доступность инструмента
		/// </summary>
		protected override bool IsEnabled()
		{
			if (base.IsEnabled() && Extension.Editor.IsEditingCurrentProject)
			{
				// LastEnabledState is written on both branches, so it always matches the value
				// just returned.
				LastEnabledState = CurrentProject.Structure.Catchment.CanSplitFeatures;
				return LastEnabledState;
			}
			else
			{
				LastEnabledState = false;
				return LastEnabledState;
			}
		}

		#endregion

		#endregion
	}
}
