/*
 * Adds command-button behaviour on top of the base command item. The button type decides what the
 * checked state means: a plain flag, the visibility of a lazily created form, or the visibility of
 * linked toolbars. A click passes the license and demo-mode checks, then flips or sets the checked
 * state, and only then runs OnClicked. Setting the checked state shows or closes the form, or
 * docks or hides the linked toolbars. Buttons on a toolbar being hidden record their state first,
 * and that state is restored when the toolbar is docked again. COM registration adds each concrete
 * type to the ArcMap and Controls command categories.
 */
namespace FOG.Common
{
#region Using directives

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using ESRI.ArcGIS.ADF.CATIDs;
    using ESRI.ArcGIS.ArcMapUI;
    using ESRI.ArcGIS.esriSystem;
    using ESRI.ArcGIS.Framework;
    using FOG.Interfaces;

#endregion

    public abstract class FOGMxCommand : FOGBaseMxCommandItem, IFOGButton, IFogCommand, ICalveNiaChangeListener
    {
        /// <summary>
        /// Built on demand by the MainForm getter and replaced once disposed.
        /// </summary>
        private FOGForm m_mainForm;
        /// <summary>
        /// Stored checked flag; for group and toggle-form types the CheckedState getter overwrites
        /// it from current visibility.
        /// </summary>
        private bool m_checked;
        /// <summary>
        /// Stays null until a SetDockedToolBarProgIDs call, so buttons without linked toolbars
        /// report null IDs.
        /// </summary>
        private Dictionary<ProjectTypes, string[]> m_dockedToolBarProgIDsDictionary;

        protected FOGMxCommand()
        {
            // Plain command by default; derived constructors may switch to another type through
            // the protected ButtonType setter.
            this.ButtonType = FogButtonTypes.Command;
        }

        #region Added toolbar properties

        protected void SetHystemExtranDockedToolBarProgIDs(params string[] dockedToolBarProgIDs)
        {
            this.SetDockedToolBarProgIDs(ProjectTypes.HystemExtran, dockedToolBarProgIDs);
        }

        /// <summary>
        /// A later call for the same project type replaces the earlier array; an empty array makes
        /// DockToolbar and HideToolbar do nothing.
        /// </summary>
        protected void SetDockedToolBarProgIDs(ProjectTypes projectType, params string[] dockedToolBarProgIDs)
        {
            if (this.m_dockedToolBarProgIDsDictionary == null)
                this.m_dockedToolBarProgIDsDictionary = new Dictionary<ProjectTypes, string[]>();
            this.m_dockedToolBarProgIDsDictionary[projectType] = dockedToolBarProgIDs;
        }

        [XmlIgnore]
        public string[] DockedToolBarProgIDs
        {
            // Same fallback as captions: exact project type, then Undefined, then null. For
            // example, if only Undefined is set and the project is HystemExtran, the Undefined
            // array is returned.
            get
            {
                if (this.m_dockedToolBarProgIDsDictionary == null)
                    return null;
                var projectType = this.CurrentProjectType;
                string[] dockedIds;
                if (this.m_dockedToolBarProgIDsDictionary.TryGetValue(projectType, out dockedIds))
                    return dockedIds;
                if (this.m_dockedToolBarProgIDsDictionary.TryGetValue(ProjectTypes.Undefined, out dockedIds))
                    return dockedIds;
                return null;
            }
        }

        #endregion

        [XmlIgnore]
        public sealed override bool CheckedState
        {
            // The getter has a side effect: group types refresh m_checked from their linked
            // toolbars and ToggleForm from the form's visibility, while Command keeps the stored
            // flag.
            get
            {
                switch (ButtonType)
                {
                    case FogButtonTypes.RadioGroup:
                    case FogButtonTypes.GroupMember:
                        m_checked = IsAttachedToolbarVisible();
                        break;
                    case FogButtonTypes.ToggleForm:
                        m_checked = IsAttachedDialogVisible();
                        break;
                }
                return m_checked;
            }
            set
            {
                try
                {
                    // The old value is recorded before any change, and only while this button's
                    // own toolbar is visible. HideToolbar relies on this: it unchecks buttons
                    // before hiding their toolbar, so each one keeps its prior state for
                    // DockToolbar to restore.
                    if (this.IsNativeToolbarVisible())
                        this.CheckedStateBeforeToolbarClosed = this.m_checked;

                    // Setting the value it already has does nothing further, so the form is not
                    // shown again and toolbars are not re-docked.
                    if (m_checked == value)
                        return;
                    m_checked = value;

                    switch (ButtonType)
                    {
                        // A plain command only mirrors the flag into the ButtonManager.
                        case FogButtonTypes.Command:
                            try
                            {
                                if (this.Extension != null)
                                    this.Extension.ButtonManager.SetButtonCheckedState(ButtonProgID,
                                                                                       value);
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case FogButtonTypes.ToggleForm:
                            // Reading MainForm may create a new form if the old one was disposed;
                            // if CreateMainForm gives null, nothing happens. The form is shown
                            // owned by the application window.
                            if (null != MainForm)
                            {
                                if (value)
                                {
                                    MainForm.Show(Context.ApplicationWnd);
                                }
                                else
                                {
                                    MainForm.Close();
                                }
                            }
                            break;
                        case FogButtonTypes.RadioGroup:
                        case FogButtonTypes.GroupMember:
                            if (value)
                            {
                                DockToolbar();
                            }
                            else
                            {
                                HideToolbar();
                            }
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        [XmlIgnore]
        public bool CheckedStateBeforeToolbarClosed { get; private set; }

        [XmlIgnore]
        public FogButtonTypes ButtonType { get; protected set; }

        [XmlIgnore]
        public string GroupName { get; protected set; }

        /// <summary>
        /// Floats each linked toolbar that is currently hidden and restores every FOG button on it
        /// to the state recorded before the toolbar was closed; toolbars already visible are left
        /// alone.
        /// </summary>
        public void DockToolbar()
        {
            var ids = DockedToolBarProgIDs;
            if (ids == null || ids.Length == 0)
                return;
            foreach (var id in ids)
            {
                ICommandBar toolbarItem = Context.GetCommandItem(id, true, false) as ICommandBar;
                if (toolbarItem != null && !toolbarItem.IsVisible())
                {
                    toolbarItem.Dock(esriDockFlags.esriDockFloating, null);
                    // Each item has its own try block, so one failing item does not stop the rest.
                    for (int i = 0; i < toolbarItem.Count; i++)
                        try
                        {
                            var btn = toolbarItem[i];
                            if (btn.Type == esriCommandTypes.esriCmdTypeCommand)
                            {
                                var rgBtn = btn.Command as IFOGButton;
                                if (rgBtn != null)
                                    rgBtn.CheckedState = rgBtn.CheckedStateBeforeToolbarClosed;
                            }
                        }
                        catch (Exception)
                        {
                        }
                }
            }
        }

        /// <summary>
        /// The order matters: buttons are unchecked while the toolbar is still visible, so their
        /// setter records the previous state, and only then is the toolbar hidden.
        /// </summary>
        public void HideToolbar()
        {
            var ids = DockedToolBarProgIDs;
            if (ids == null || ids.Length == 0)
                return;
            foreach (var id in ids)
            {
                ICommandBar toolbarItem = Context.GetCommandItem(id, true, false) as ICommandBar;
                if (toolbarItem != null)
                {
                    for (int i = 0; i < toolbarItem.Count; i++)
                        try
                        {
                            if (toolbarItem[i].Type == esriCommandTypes.esriCmdTypeCommand)
                            {
                                var rgBtn = toolbarItem[i].Command as IFOGButton;
                                if (rgBtn != null)
                                    rgBtn.CheckedState = false;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    toolbarItem.Dock(esriDockFlags.esriDockHide, toolbarItem);
                }
            }
        }

        #region Overriden FOGMxCommand Members

        /// <summary>
        /// Handles the MxCommand and delegates the handling to the OnClicked method.
        /// </summary>
        public sealed override void OnClick()
        {
            // Steps run in a fixed order: license, demo mode, checked state, then OnClicked. A
            // failing step stops the later ones.
            try
            {
                bool licensed = false;
                // Any exception here, such as a missing extension, leaves licensed false and is
                // treated as unlicensed.
                try
                {
                    licensed = this.Extension.License.IsProjectTypeLicensed(this.CurrentProjectType);
                }
                catch
                {
                }
                if (!licensed)
                {
                    this.Context.ShowErrorMessage(FOG.Common.Properties.Resources.LICENCE_IS_NOT_AVAILABLE);
                    // Without a license the extension is also marked unavailable before returning.
                    if (this.Extension != null)
                        ((IExtensionConfig)this.Extension).State = esriExtensionState.esriESUnavailable;
                    return;
                }
                // A DemoLicenseException thrown here is caught below and shown as information
                // rather than as an error.
                var demoMode = this.GetDemoModeUsage();
                this.ValidateDemoMode(demoMode);
                this.UpdateCheckedState();
                this.OnClicked();
            }
            catch (FOG.License.DemoLicenseException ex)
            {
                this.Context.ShowInfoMessage(ex.Message);
            }
            catch (Exception ex)
            {
                this.Context.ShowErrorMessage(ex.Message);
            }
        }
        #endregion

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // Group members still work in ViewOnly demo mode, so they can show and hide toolbars;
            // Never still throws.
            if (demoMode == DemoModeUsage.ViewOnly && this.ButtonType == FogButtonTypes.GroupMember)
                return;
            base.ValidateDemoMode(demoMode);
        }

        #region Helpers

        protected FOGForm MainForm
        {
            get
            {
                // A new form gets its host controls initialised once, right after it is created.
                if (m_mainForm == null || m_mainForm.IsDisposed)
                {
                    if ((m_mainForm = CreateMainForm()) != null)
                        InitializeHostControls(m_mainForm);
                }

                return m_mainForm;
            }
        }

        protected virtual FOGForm CreateMainForm()
        {
            return null;
        }

        /// <summary>
        /// Recursive walk, so host controls nested at any depth receive the application.
        /// </summary>
        private void InitializeHostControls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                var hostControl = child as IFOGHostControl;

                if (hostControl != null)
                    hostControl.Initialize(Context.Application);

                if (child.HasChildren)
                    InitializeHostControls(child);
            }
        }

        protected override void OnCreated()
        {
            try
            {
                // Combo boxes are kept out of enabled-state control. Radio groups are also
                // registered under GroupName, which UpdateCheckedState later passes to
                // SetRadioButtonChecked.
                if (this.ButtonType != FogButtonTypes.ToolbarComboBox)
                {
                    this.Extension.ButtonManager.AddButtonForEnabledStateControl(this);
                    System.Diagnostics.Trace.WriteLine(string.Format(">>Registred to BM for bse control: '{0}'", this.ButtonProgID));
                }
                if (ButtonType == FogButtonTypes.RadioGroup)
                {
                    this.Extension.ButtonManager.AddButton(GroupName, this.ButtonProgID);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Combo boxes need only a current project; every other type also needs a current user.
        /// </summary>
        protected override bool IsEnabled()
        {
            return base.IsEnabled() && (this.ButtonType == FogButtonTypes.ToolbarComboBox || this.Extension.ConfigurationManager.CurrentUser != null);
        }

        /// <summary>
        /// ToggleForm and GroupMember flip their state. An unchecked RadioGroup is checked through
        /// the ButtonManager by group; a checked one, or one without an extension, flips. Command
        /// is left unchanged.
        /// </summary>
        private void UpdateCheckedState()
        {
            try
            {
                switch (ButtonType)
                {
                    case FogButtonTypes.ToggleForm:
                    case FogButtonTypes.GroupMember:
                        CheckedState = !CheckedState;
                        break;
                    case FogButtonTypes.RadioGroup:
                        if (this.Extension != null && !CheckedState)
                            this.Extension.ButtonManager.SetRadioButtonChecked(GroupName, ButtonProgID);
                        else
                            CheckedState = !CheckedState;
                        break;
                    case FogButtonTypes.Command:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        protected bool IsNativeToolbarVisible()
        {
            // Looks up this button's own command item and checks whether the bar holding it is
            // visible.
            var commandItem = Context.GetCommandItem(ButtonProgID, true, true);
            return commandItem != null && commandItem.Parent.IsVisible();
        }

        protected bool IsAttachedToolbarVisible()
        {
            try
            {
                var ids = DockedToolBarProgIDs;
                // With no linked toolbars the stored flag is kept. Otherwise the result is true if
                // any linked toolbar is visible, and false on any exception.
                if (ids == null || ids.Length == 0)
                    return m_checked;
                foreach (var id in ids)
                {
                    ICommandBar toolbarItem = Context.GetCommandItem(id, true, true) as ICommandBar;
                    if (toolbarItem != null && toolbarItem.IsVisible())
                        return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        protected bool IsAttachedDialogVisible()
        {
            return m_mainForm != null && !m_mainForm.IsDisposed && m_mainForm.Visible;
        }

        protected void CloseAttachedDialog()
        {
            if (IsAttachedDialogVisible())
                m_mainForm.Hide();
        }

        #region ArcGIS category register

        /// <summary>
        /// Runs during COM registration of the assembly and adds the type to the ArcGIS command
        /// categories.
        /// </summary>
        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [ComVisible(false), ComUnregisterFunction]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces yield literal braces, giving a key of the form
            // HKEY_CLASSES_ROOT\CLSID\{guid}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
            ControlsCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
            ControlsCommands.Unregister(regKey);
        }

        #endregion ArcGIS category register

        #endregion Helpers
    }
}
