/*
 * Enables registered controls and makes registered grid columns editable while the editor is in
 * editing mode, and reverses this when editing stops. Controls and columns are collected through
 * the Add methods, and Initialize then subscribes to the editor's start and stop events. Each
 * event switches every registered item at once. Dispose unsubscribes and releases the lists and
 * the editor reference.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.GUI
{
	public class EditModeOnlyControlsMediator : IDisposable
	{
		List<Control> m_enablebleControls = new List<Control>();
		List<DataGridViewColumn> m_columns = new List<DataGridViewColumn>();

		IFogEditorEvents m_editorEvents;

		~EditModeOnlyControlsMediator()
		{
			Dispose(false);
		}

		public void Initialize(IFogEditorEvents editorEvents)
		{
			m_editorEvents = editorEvents;
			BindEditorEvent();
		}

		private void BindEditorEvent()
		{
			m_editorEvents.OnStartEditing += EditorEvents_OnStartEditing;
			m_editorEvents.OnStopEditing += EditorEvents_OnStopEditing;
		}

		/// <summary>
		/// Failures while unsubscribing are written to the trace output instead of propagating, so
		/// Dispose still goes on to clear the fields.
		/// </summary>
		private void UnbindEditorEvent()
		{
			try
			{
				m_editorEvents.OnStartEditing -= EditorEvents_OnStartEditing;
				m_editorEvents.OnStopEditing -= EditorEvents_OnStopEditing;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.ToString());
			}
		}

		public void AddButton(Button button)
		{
			m_enablebleControls.Add(button);
		}

		public void AddControl(Control control)
		{
			m_enablebleControls.Add(control);
		}

		public void AddColumn(DataGridViewColumn column)
		{
			m_columns.Add(column);
		}

		#region EditorEvents Eventhandler
		/// <summary>
		/// The save flag is ignored because saving and discarding both end editing, so both cases
		/// disable the items.
		/// </summary>
		void EditorEvents_OnStopEditing(bool save)
		{
			SetEnabledState(false);
		}

		void EditorEvents_OnStartEditing()
		{
			SetEnabledState(true);
		}
		#endregion

		/// <summary>
		/// Public so a caller can set the starting state before any editor event arrives. For
		/// example, passing false disables every control and sets every column to ReadOnly.
		/// </summary>
		public void SetEnabledState(bool enabled)
		{
			SetControlEnabledState(enabled);
			SetColumnsEnabledState(enabled);
		}

		private void SetControlEnabledState(bool enabled)
		{
			foreach (Control button in m_enablebleControls)
				button.Enabled = enabled;
		}

		private void SetColumnsEnabledState(bool enabled)
		{
			foreach (DataGridViewColumn column in m_columns)
				column.ReadOnly = enabled == false;
		}

		#region Implementation of IDisposable
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnbindEditorEvent();
				GC.SuppressFinalize(this);
			}

			m_enablebleControls = null;
			m_columns = null;
			m_editorEvents = null;
		}
		#endregion
	}
}
