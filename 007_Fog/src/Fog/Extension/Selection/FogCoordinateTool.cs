/*
 * Base for tools that report a left-clicked map point to a CoordinateReceiver, tagged with
 * OwnerName. On deactivation the receiver is notified first. If that fails, the error is traced
 * and the tool still reports that it may deactivate.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
	public abstract class FogCoordinateTool : FogMxTool, IFogCoordinateTool
	{
		#region Constructor

		protected FogCoordinateTool()
		{
			CurrentCursor = Cursors.Cross;

			ResetCaptionMessageTooltip();
			CommandName = "FOG_CoordinateTool";
		}

		#endregion

		#region Base members

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(ProjectTypes.Unknown,
				Resources.COORDINATE_TOOL_CAPTION);
		}

		public override void OnMouseDown(int button, int shift, int x, int y)
		{
			// Any button value other than 1 is ignored.
			if (button != 1)
				return;

			try
			{
				// Screen coordinates are converted to a map point through the default map context;
				// any error is shown as a message.
				var pt = this.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
				if (CoordinateReceiver != null)
					CoordinateReceiver.OnPointSelected(pt, OwnerName);
			}
			catch (Exception ex)
			{
                CommonUtils.ShowErrorMessage(CurrentProject?.OwnerHWnd, ex.ToString());
			}
		}

		public override bool OnDeactivate()
		{
			try
			{
				if (CoordinateReceiver != null)
					CoordinateReceiver.OnDeactiveTool();

                return base.OnDeactivate();
            }
			catch (Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}
			// Reached only after an exception was caught; deactivation is still allowed.
			return true;
		}
		#endregion

		#region IFogCoordinateToolMembers Members

		public string OwnerName { get; set;}

		public IFOGCoordinateToolReceiver CoordinateReceiver { get; set; }

		#endregion
	}
}
