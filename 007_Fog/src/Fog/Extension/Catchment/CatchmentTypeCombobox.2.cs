/*
 * A COM tool control that hosts CatchmentTypeComboboxControl and keeps it in step with the current
 * project's RunoffAreaTypes collection. OnCreated builds the control, wires its events and pushes
 * the collection into it. Project changes, and activation with a changed MXD path, push the
 * collection again. Selections made in the control are written back as the collection's
 * SelectedItem or SelectedGroupIndex. The checkbox state is written to
 * ShowCatchmentOfSelectedTypeOnly. A pending m_completionNotify is completed by the first change
 * the user makes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid(GUID)]
    [ProgId(PROG_ID)]
    public sealed class CatchmentTypeCombobox : FogToolControl
    {
        #region Constants

        /// <summary>FOG toolbar GUID.</summary>
        public const string GUID = "27CE5FAD-3D87-4b6c-9B24-2785626E5C95";
        /// <summary>FOG toolbar Prog ID.</summary>                                                       
        public const string PROG_ID = "FOG.Extension.Catchment.CatchmentTypeCombobox";

        #endregion

        #region Fields

        /// <summary>
        /// Null until LoadControl runs in OnCreated.
        /// </summary>
        private CatchmentTypeComboboxControl m_toolControl;
        /// <summary>
        /// The collection last handed to the control, kept so a reload happens only when the
        /// project supplies a different object.
        /// </summary>
        private IFogConnectableAreaTypesCollection m_catchmentTypes;
        /// <summary>
        /// The MXD path seen by the last activation, used to skip reloads while the same document
        /// stays open.
        /// </summary>
        private string m_projectPath;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the new instance of the <see cref="CatchmentTypeCombobox"/> class.
        /// </summary>
        public CatchmentTypeCombobox()
        {
            ResetCategory();
            BitmapName = "FOG.Extension.Base.res.Control_ComboBox.bmp";
            SetCaptionMessageTooltip(ProjectTypes.Any, Resources.CATCHMENT_TYPE_COMBO_CAPTION);
            // Translations for HDE
            SetHystemExtranCaptionMessageTooltip(Resources.AREA_TYPE_COMBO_CAPTION);
            m_commandName = "FOG_Extension_Catchment_CatchmentTypeCombobox";
        }

        #endregion

        protected override void OnCreated()
        {
            try
            {
                // The base runs first. LoadControl must come before UpdateUnderlyingControl, which
                // dereferences m_toolControl. Any failure is shown as an error message instead of
                // reaching the host.
                base.OnCreated();
                LoadControl();
                UpdateUnderlyingControl();
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        private void LoadControl()
        {
            m_toolControl = new CatchmentTypeComboboxControl();
            m_toolControl.SelectedCatchmentTypeChanged += m_toolControl_SelectedCatchmentTypeChanged;
            m_toolControl.VisibilityCheckboxValueChanged += m_toolControl_VisibilityCheckboxValueChanged;
            m_toolControl.ActivationChanged += OnControlActivationChanged;
            // Handlers are attached before SetControl, so the control's first events already reach
            // this class.
            SetControl(m_toolControl);
        }

        public override void ReloadControlView()
        {
            m_toolControl.ReloadContol();
        }

        private void m_toolControl_VisibilityCheckboxValueChanged(object sender, EventArgs e)
        {
            // IsInternalChange is true while the control refills itself or sets the checkbox in
            // code. Only a user change completes the notification, and nulling it makes that
            // happen once.
            if (m_completionNotify != null && !m_toolControl.IsInternalChange)
            {
                m_completionNotify.SetComplete();
                m_completionNotify = null;
            }

            if (m_toolControl != null)
            {
                // The project takes the checkbox state as its show-selected-type-only flag.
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
                    // In simple mode SelectedAreaType is the first type of the chosen group, or
                    // null. In tree mode a child node yields its type, while a group node yields
                    // null, so the group index is stored instead.
                    if (m_toolControl.IsSimple)
                    {
                        m_catchmentTypes.SelectedItem = m_toolControl.SelectedAreaType;
                    }
                    else
                    {
                        IFogRunoffSourceAreaType selectedType = m_toolControl.SelectedAreaType;
                        if (selectedType != null)
                            m_catchmentTypes.SelectedItem = selectedType;
                        else
                            m_catchmentTypes.SelectedGroupIndex = m_toolControl.SelectedGroupIndex;
                    }

                    // Layer visibility is refreshed only while the show-selected-only flag is on.
                    if (CurrentProject.Structure.Catchment.ShowCatchmentOfSelectedTypeOnly)
                    {
                        CurrentProject.Structure.Catchment.UpdateCatchmentLayerVisibility();
                    }
                }
            }
            catch (Exception x)
            {
                // Failures from a selection change are only written to trace output.
                Trace.WriteLine(x);
            }
        }

        /// <summary>
        /// When the base reports disabled, both the cache and the control are cleared. The next
        /// UpdateUnderlyingControl therefore sees a null cache and refills. Otherwise the tool is
        /// enabled only once a collection is cached.
        /// </summary>
        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
            {
                m_catchmentTypes = null;
                m_toolControl.CatchmentTypes = null;
                m_toolControl.IsSimple = true;
                return false;
            }
            return m_catchmentTypes != null;
        }

        private void UpdateUnderlyingControl()
        {
            ICalveNia project = CurrentProject;
            if ((project != null) && (project.Structure.RunoffAreaTypes != null))
            {
                // ReferenceEquals means the same collection object is never refilled, which keeps
                // the control's current items and selection.
                if ((m_catchmentTypes == null) ||
                    (!ReferenceEquals(m_catchmentTypes, project.Structure.RunoffAreaTypes)))
                {
                    m_catchmentTypes = project.Structure.RunoffAreaTypes;
                    // HystemExtran projects get the tree dropdown, and all other project types get
                    // the flat combobox.
                    m_toolControl.IsSimple = !IsCurrentProjectHystemExtran;
                    m_toolControl.CatchmentTypes = m_catchmentTypes;
                }

                // EpanetWasserVersorger projects always use combobox-only mode and return before
                // the selected-item check.
                if (project.ProjectType == ProjectTypes.EpanetWasserVersorger)
                {
                    m_toolControl.IsComboboxOnlyMode = true;
                    return;
                }

                // HystemExtran projects use the selected item, and others use the first item of
                // the selected group. With none, combobox-only mode disables and unchecks the
                // checkbox.
                IFogRunoffSourceAreaType selectedItem = m_catchmentTypes.SelectedItem;
                if (!IsCurrentProjectHystemExtran)
                    selectedItem = m_catchmentTypes.FirstOrDefaultItemInSelectedGroup;

                m_toolControl.IsComboboxOnlyMode = selectedItem == null;
            }
            else
            {
                // With no project or no collection, the cache and the control are emptied and the
                // control goes back to simple mode.
                m_catchmentTypes = null;
                if (m_toolControl != null)
                {
                    m_toolControl.CatchmentTypes = null;
                    m_toolControl.IsSimple = true;
                }
            }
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
                // A null project gives a null path. A visibility toggle while the same MXD is open
                // returns here, whereas opening another MXD triggers a reload.
                var newProjectPath = CurrentProject?.MxdFilePath;
                if (m_projectPath == newProjectPath)
                    return;
                m_projectPath = newProjectPath;
                UpdateUnderlyingControl();
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
