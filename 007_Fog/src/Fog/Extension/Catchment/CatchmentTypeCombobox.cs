/*
 * Hosts a CatchmentTypeComboboxControl on the toolbar, binds it to the current project's
 * RunoffAreaTypes and writes the user's choice back to that collection. OnCreated builds the
 * control and wires its events before the first UpdateUnderlyingControl. Project changes and
 * activations under a different MXD path repeat the update. A selection change writes either the
 * chosen area type or the group index to the collection. The visibility checkbox sets
 * ShowCatchmentOfSelectedTypeOnly; when it is on, a selection change refreshes layer visibility.
 * Both handlers complete a pending completion notification only for changes that did not come from
 * the control itself.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.Framework;
using Fog.Extension.Impl;
using Fog.Extension.Properties;
using FOG.Interfaces;
using FOG.Project;
using static FOG.Interfaces.ProjectTypes;

namespace Fog.Extension.Catchment
{
	public abstract class CatchmentTypeCombobox : FogToolControl
	{
		protected CatchmentTypeComboboxControl m_toolControl;

		protected CatchmentTypeCombobox()
		{
			BitmapName = "Fog.Extension.Catchment.res.Control_ComboBox.bmp";
			SetCaptionMessageTooltip(ALL, new[]
			{
				Resources.AREA_TYPE_COMBO_CAPTION, Resources.AREA_TYPE_COMBO_CAPTION_TOOLTIP,
				Resources.AREA_TYPE_COMBO_CAPTION
			});
			CommandName = "FOG_Extension_Catchment_CatchmentTypeCombobox";
		}

		protected override void OnCreated()
		{
			try
			{
				base.OnCreated();
				LoadControl();
				UpdateUnderlyingControl();
			}
			catch (Exception exception)
			{
				Context.ShowErrorMessage(exception.ToString());
			}
		}

		/// <summary>
		/// The collection currently bound to the control; null means unbound, and IsEnabled then
		/// reports false.
		/// </summary>
		private IFogConnectableAreaTypesCollection m_catchmentTypes;
		/// <summary>
		/// Last MXD path seen on activation, so the control is rebound only when the path changes.
		/// </summary>
		private string m_projectPath;

		private void LoadControl()
		{
			m_toolControl = new CatchmentTypeComboboxControl();
			m_toolControl.SelectedCatchmentTypeChanged += m_toolControl_SelectedCatchmentTypeChanged;
			m_toolControl.VisibilityCheckboxValueChanged += m_toolControl_VisibilityCheckboxValueChanged;
			m_toolControl.ActivationChanged += OnControlActivationChanged;
			SetControl(m_toolControl);
		}

		public override void ReloadControlView()
		{
			m_toolControl.ReloadContol();
		}

		private void m_toolControl_VisibilityCheckboxValueChanged(object sender, EventArgs e)
		{
			// Only user-made changes complete the pending notification, and clearing it makes it
			// fire once.
			if (m_completionNotify != null && !m_toolControl.IsInternalChange)
			{
				m_completionNotify.SetComplete();
				m_completionNotify = null;
			}

			if (m_toolControl != null)
			{
				CurrentProject.Structure.Catchment.ShowCatchmentOfSelectedTypeOnly =
					m_toolControl.ShowOnlySelectedItem;
			}
		}

		private void m_toolControl_SelectedCatchmentTypeChanged(object sender, EventArgs e)
		{
			try
			{
				if (m_completionNotify != null && !m_toolControl.IsInternalChange)
				{
					m_completionNotify.SetComplete();
					m_completionNotify = null;
				}

				if (m_toolControl != null)
				{
					// In simple mode the area type is written even when null; in grouped mode a
					// missing area type means a whole group was chosen, so its index is stored
					// instead.
					if (m_toolControl.IsSimple)
					{
						m_catchmentTypes.SelectedItem = m_toolControl.SelectedAreaType;
					}
					else
					{
						var areaType = m_toolControl.SelectedAreaType;
						if (areaType != null)
						{
							m_catchmentTypes.SelectedItem = areaType;
						}
						else
						{
							m_catchmentTypes.SelectedGroupIndex = m_toolControl.SelectedGroupIndex;
						}
					}


					if (CurrentProject.Structure.Catchment.ShowCatchmentOfSelectedTypeOnly)
					{
						CurrentProject.Structure.Catchment.UpdateCatchmentLayerVisibility();
					}
				}
			}
			catch (Exception ex)
			{
				// Failures here are only traced, not shown to the user.
				Trace.WriteLine(ex);
			}
		}

		protected override bool IsEnabled()
		{
			if (!base.IsEnabled())
			{
				// Disabling drops the binding and resets simple mode, so the next
				// UpdateUnderlyingControl rebinds because m_catchmentTypes is null.
				m_catchmentTypes = null;
				m_toolControl.CatchmentTypes = null;
				m_toolControl.IsSimple = true;
				return false;
			}

			return m_catchmentTypes != null;
		}

		protected virtual void UpdateUnderlyingControl()
		{
			var project = CurrentProject;
			if (project == null || project.Structure.RunoffAreaTypes == null)
			{
				return;
			}

			// Rebinding happens only when the project's collection instance differs by reference
			// from the cached one.
			if (m_catchmentTypes == null || (!ReferenceEquals(m_catchmentTypes, project.Structure.RunoffAreaTypes)))
			{
				m_catchmentTypes = project.Structure.RunoffAreaTypes;
				m_toolControl.IsSimple = !IsCurrentProjectHystemExtran;
				m_toolControl.CatchmentTypes = m_catchmentTypes;
			}

			// EPANET projects always use the combobox-only mode, whatever is selected.
			if (project.ProjectType == ProjectTypes.N30_EPANET)
			{
				m_toolControl.IsComboboxOnlyMode = true;
				return;
			}

			var currentItem = project.Structure.RunoffAreaTypes.SelectedItem;
			// Non-Hystem-Extran projects use the first item of the selected group; combobox-only
			// mode applies when no item is found.
			if (!IsCurrentProjectHystemExtran)
			{
				currentItem = project.Structure.RunoffAreaTypes.FirstOrDefaultItemInSelectedGroup;
			}

			m_toolControl.IsComboboxOnlyMode = (currentItem == null);
		}

		protected override void OnCurrentProjectChanged()
		{
			base.OnCurrentProjectChanged();
			UpdateUnderlyingControl();
		}

		private void OnControlActivationChanged(object sender, EventArgs eventArgs)
		{
			try
			{
				var projectPath = CurrentProject?.MxdFilePath;
				// An unchanged path skips the update; this includes two consecutive activations
				// with no project, where both paths are null.
				if (m_projectPath == projectPath)
				{
					return;
				}

				m_projectPath = projectPath;
				UpdateUnderlyingControl();
			}
			catch (Exception exception)
			{
				Context.ShowErrorMessage(exception.ToString());
			}
		}
	}
}
