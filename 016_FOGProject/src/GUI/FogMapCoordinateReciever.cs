/*
 * Links a form's check-box tool button to the map coordinate tool. Checking the button activates
 * the tool with this object as receiver, and unchecking it deactivates the tool. Subclasses supply
 * ProcessMapPoint, which is given each picked point, and the tool is switched off again after a
 * point is handled. A private reentrancy counter marks activation and deactivation as in progress,
 * so callbacks raised while the current tool changes do not start a second deactivation.
 * ToolButton and Context must be assigned before Initialize is called.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using IDisposable = System.IDisposable;

namespace FOG.Project.GUI
{
	public abstract class FogMapCoordinateReciever : IFOGCoordinateToolReceiver
	{
		/// <summary>
		/// Counts nested Enter scopes. While the count is above zero, DeactivateMapPointTool and
		/// OnDeactiveTool return without doing anything.
		/// </summary>
		readonly SimpleMonitor m_mapCoordinateToolMonitor = new SimpleMonitor();

		protected abstract void ProcessMapPoint(IPoint point);

		public void Initialize()
		{
			if (ToolButton == null)
				throw new InvalidOperationException("Can't initialize without tool button");

			if (Context == null)
				throw new InvalidOperationException("Can't initialize without application context");

			ToolButton.CheckedChanged += OnToolButtonCheckedChanged;
		}

		public ApplicationContext Context { get; set; }

		public CheckBox ToolButton { get; set; }

		public void ActivateMapPointTool()
		{
			var commandItem = GetCoordinateToolCommandItem();
			if (commandItem == null)
			{
				throw new Exception("commandItem is null");
			}
			var coordinateTool = commandItem.Command as IFogCoordinateTool;
			if (coordinateTool == null)
			{
				throw new Exception("Selected tool doesn't support IFogCoordinateTool");
			}
			// Registers this object as the tool's receiver before the tool is made current.
			coordinateTool.CoordinateReceiver = this;
			coordinateTool.OwnerName = null;

			// Inside this scope, any call into DeactivateMapPointTool or OnDeactiveTool made while
			// the current tool is being switched returns early.
			using (m_mapCoordinateToolMonitor.Enter())
			{
				Context.CurrentTool = commandItem;
			}
		}
		

		public void DeactivateMapPointTool()
		{
			if (m_mapCoordinateToolMonitor.InProcess)
				return;

			using (m_mapCoordinateToolMonitor.Enter())
			{
				// The handler is detached while Checked is reset, so the change does not raise
				// OnToolButtonCheckedChanged and come back into this method.
				ToolButton.CheckedChanged -= OnToolButtonCheckedChanged;
				ToolButton.Checked = false;
				ToolButton.CheckedChanged += OnToolButtonCheckedChanged;

				var commandItem = GetCoordinateToolCommandItem();
				if (commandItem != null)
				{
					var coordinateTool = commandItem.Command as IFogCoordinateTool;
					// The receiver is cleared only if it still points to this object, so another
					// receiver already set on the shared tool is kept.
					if (coordinateTool != null && coordinateTool.CoordinateReceiver == this)
						coordinateTool.CoordinateReceiver = null;

					// The current tool is cleared only when its ID matches the coordinate tool's
					// ID, so any other tool the user has picked stays active.
					if (Context.CurrentTool != null && ((IUID)Context.CurrentTool.ID).Compare(commandItem.ID))
						DeactivateCurrentTool();
				}

				if (Context != null)
					Context.StatusBarText = string.Empty;
			}
		}

		private void OnToolButtonCheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (ToolButton.Checked)
					ActivateMapPointTool();
				else
					DeactivateMapPointTool();
			}
			catch(Exception ex)
			{
				ShowErrorMessageSafe(ex);
			}
		}

		private void ShowErrorMessageSafe(Exception ex)
		{
			ShowErrorMessageSafe(ex.ToString());
		}

		/// <summary>
		/// Falls back to CommonUtils with no owner when Context is missing, so errors are still
		/// shown before a context exists.
		/// </summary>
		private void ShowErrorMessageSafe(string message)
		{
			if (Context != null)
				Context.ShowErrorMessage(message);
			else
				CommonUtils.ShowErrorMessage(null, message);
		}

		/// <summary>
		/// Deactivates current tool without checking whether it's appropriate in fact
		/// </summary>
		private void DeactivateCurrentTool()
		{
			try
			{
				Context.CurrentTool = null;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Looks up the command item by the coordinate tool GUID taken from the application's
		/// extension environment. It throws when Context is missing or no item matches.
		/// </summary>
		private ICommandItem GetCoordinateToolCommandItem()
		{
			if (Context == null)
				throw new InvalidOperationException("Context is not specified");

			var application = new Fog.Application.FogApplicationFactory().CreateApplication();
			var toolGuid = application.ExtensionEnvironment.CoordinateToolGuid;
			var commandItem = Context.GetCommandItem(toolGuid);
			if (commandItem == null)
				throw new Exception("Could not find the tool corresponding to GUID=" + toolGuid);
			return commandItem;
		}


		#region IFogCoordinateReceiver Members

		void IFOGCoordinateToolReceiver.OnDeactiveTool()
		{
			try
			{
				if (!m_mapCoordinateToolMonitor.InProcess)
				{
					DeactivateMapPointTool();
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Empty points are rejected before ProcessMapPoint runs. After a successful call the tool
		/// is deactivated, so each activation yields one point. Errors from either step are shown
		/// to the user.
		/// </summary>
		void IFOGCoordinateToolReceiver.OnPointSelected(IPoint selectedPoint, string ownerName)
		{
			try
			{

				if (GeometryUtils.IsNullOrEmpty(selectedPoint))
					throw new Exception("Empty geometry is not allowed");

				ProcessMapPoint(selectedPoint);

				DeactivateMapPointTool();
			}
			catch (Exception ex)
			{
				ShowErrorMessageSafe(ex);
			}
		}
		#endregion

		/// <summary>
		/// Enter increments the count and returns this object, so a using block decrements it on
		/// exit. Two nested scopes give a count of 2, and InProcess stays true until both have
		/// ended.
		/// </summary>
		private class SimpleMonitor : IDisposable
		{
			private int m_counter;
			public bool InProcess
			{
				get { return m_counter > 0; }
			}

			public IDisposable Enter()
			{
				m_counter++;
				return this;
			}

			public void Dispose()
			{
				m_counter--;
			}
		}
	}
}
