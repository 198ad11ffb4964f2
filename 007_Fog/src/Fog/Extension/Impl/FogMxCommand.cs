/*
 * Button behavior for FOG commands. Depending on ButtonType, the checked state mirrors and drives
 * a plain flag, a dockable form, or one or more attached toolbars chosen per project type. OnClick
 * runs a fixed chain: project license check, demo-mode validation, checked-state toggle, then the
 * derived OnClicked, and it turns failures into user messages. OnCreated registers the button with
 * the extension's button manager, and the static COM functions add the class to the ArcMap command
 * categories or remove it. FOG buttons on attached toolbars have their checked state saved before
 * the toolbar is hidden and restored when it is docked again.
 */
using System;
using System.Diagnostics;
using ESRI.ArcGIS.SystemUI;
using System.Xml.Serialization;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.License;

namespace Fog.Extension.Impl
{
    /// <summary>
    /// Ёлемент графического интерфейса пользовател€.
    /// </summary>
    /// <remarks>
    ///  лассы, реализующие графический интерфейс,
    ///  должны наследовать этот класс.
    /// </remarks>
    public abstract class FogMxCommand : FogBaseMxCommandItem, IFOGButton
    {
        protected FogMxCommand()
        {
            // Default kind; derived buttons change ButtonType in their constructors to get
            // toolbar, radio or docked-window behavior.
            ButtonType = FogButtonTypes.Command;
        }

        /// <summary>
        /// Stores each toolbar class GUID in braced "B" format for one project type; calling again
        /// for the same type replaces the list, and ProjectTypes.Unknown holds the default list.
        /// </summary>
        protected void SetDockedToolBarTypes(ProjectTypes projectType, params Type[] dockedToolBarTypes)
        {
            if (m_dockedToolBarProgIDsDictionary == null)
            {
                m_dockedToolBarProgIDsDictionary = new Dictionary<ProjectTypes, string[]>();
            }

            m_dockedToolBarProgIDsDictionary[projectType] = dockedToolBarTypes
                .Select(type => type.GUID.ToString("B"))
                .ToArray();
        }

        /// <summary>
        /// Per project type, the ids of the toolbars this button shows and hides; null until
        /// SetDockedToolBarTypes is first called.
        /// </summary>
        private Dictionary<ProjectTypes, string[]> m_dockedToolBarProgIDsDictionary;

        /// <summary>
        /// Last known checked value; for Command buttons it is the only source of CheckedState, for
        /// the other types the getter refreshes it from what is on screen.
        /// </summary>
        private bool m_checked;

        /// <summary>
        /// ћассив GUID-ов ToolBar-ов, к которым будет прикрепл€тьс€ кнопка.
        /// </summary>
        /// <remarks>
        /// ¬ набор будет включатьс€ данный ToolBar, и последующие. Ёлементами массива могут быть как
        /// GUID-ы штатных ToolBar-ов ArcMap (<see cref="CATIDs.MxCommandBars"/>),
        /// так и GUID-ы производных <see cref="FogToolbar"/>, которые могут быть описаны в ExtensionBase.
        /// 
        /// ћожно указывать
        /// составные ToolBar-ы, т. е. GUID включающей сборки, но это не рекомендуетс€, т. к. могут возникнуть
        /// проблемы с локализацией.
        /// </remarks>
        [XmlIgnore]
        public string[] DockedToolBarProgIDs
        {
            // Falls back from the current project type to the Unknown entry, and to null when
            // neither is set; callers treat null and an empty array alike as no toolbars.
            get
            {
                if (m_dockedToolBarProgIDsDictionary == null)
                {
                    return null;
                }

                var projectType = CurrentProjectType;
                string[] result;
                if (m_dockedToolBarProgIDsDictionary.TryGetValue(projectType, out result))
                {
                    return result;
                }

                if (m_dockedToolBarProgIDsDictionary.TryGetValue(ProjectTypes.Unknown, out result))
                {
                    return result;
                }

                return null;
            }
        }

        /// <summary>
        /// ƒл€ элемента меню с видом <see cref="ButtonType"/> = 
        /// <see cref="FogButtonTypes.AttachedToolbarButton"/> - ToolBar в котором этот элемент.
        /// </summary>
        /// <returns><b>true</b> если ToolBar присутствует в ArcMap Document; иначе <b>false</b>.</returns>
        [XmlIgnore]
        public override sealed bool CheckedState
        {
            get
            {
                // Reading has a side effect: for toolbar and docked-window buttons m_checked is
                // overwritten by actual visibility, so the setter then compares against what is on
                // screen; Command and NativeToolbarButton return the stored flag.
                switch (ButtonType)
                {
                    case FogButtonTypes.RadioButton:
                    case FogButtonTypes.AttachedToolbarButton:
                        m_checked = IsAttachedToolbarVisible();
                        break;
                    case FogButtonTypes.DockedWindowButton:
                        m_checked = IsAttachedDialogVisible();
                        break;
                }
                return m_checked;
            }
            set
            {
                try
                {
                    // While the button's own host toolbar is visible, the previous state is kept
                    // so that DockToolbar can restore it after that toolbar has been hidden and
                    // shown again.
                    if (IsNativeToolbarVisible())
                    {
                        CheckedStateBeforeToolbarClosed = m_checked;
                    }

                    // No change means no side effects, so an already shown form or an already
                    // docked toolbar is not touched again.
                    if (m_checked == value)
                    {
                        return;
                    }

                    m_checked = value;

                    switch (ButtonType)
                    {
                        // Plain commands only pass the flag to the button manager, and failures
                        // there are ignored.
                        case FogButtonTypes.Command:
                            try
                            {
                                if (Extension != null)
                                {
                                    Extension.ButtonManager.SetButtonCheckedState(ButtonProgID, value);
                                }
                            }
                            catch(Exception)
                            {}
                            break;
                        case FogButtonTypes.DockedWindowButton:
                            // Reading MainForm may create the form; a null form (CreateMainForm
                            // not overridden) leaves nothing to show or close.
                            if (MainForm != null)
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
                        case FogButtonTypes.RadioButton:
                        // Checking docks the attached toolbars and unchecking hides them;
                        // NativeToolbarButton has no case here, so for it only m_checked changes.
                        case FogButtonTypes.AttachedToolbarButton:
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

        /// <summary>
        /// Set only by the CheckedState setter while the native toolbar is visible, and read back
        /// by DockToolbar for each FOG button on a toolbar being shown.
        /// </summary>
        [XmlIgnore]
        public bool CheckedStateBeforeToolbarClosed { get; private set; }

        [XmlIgnore]
        public FogButtonTypes ButtonType { get; protected set; }

        /// <summary>
        /// Shows each attached toolbar that is hidden and restores the saved checked state of each
        /// FOG command on it; toolbars that are already visible are left as they are, including
        /// their buttons' states.
        /// </summary>
        public void DockToolbar()
        {
            string[] attachedToolBarIDs = DockedToolBarProgIDs;
            if (attachedToolBarIDs == null || attachedToolBarIDs.Length == 0)
            {
                return;
            }

            //Dock all assigned toolbars
            foreach (var attachedToolBarId in attachedToolBarIDs)
            {
                //¬ременные распоркины
                var iCommandBar = Context.GetCommandItem(attachedToolBarId, true, false) as ICommandBar;

                // Ids that do not resolve to a command bar are skipped.
                if (iCommandBar != null && !iCommandBar.IsVisible())
                {
                    iCommandBar.Dock(esriDockFlags.esriDockShow, null); //Show ToolBar

                    //“.к. ƒокнывает все команды в ToolBar, при закрытии превоначально запомненное
                    //состо€ние (т. е. чекнутость) команд перезаписываетс€ свойством.
                    for (int i = 0; i < iCommandBar.Count; i++)
                    {
                        try
                        {
                            // Each entry has its own try, so one failing item does not stop the
                            // rest.
                            var tt = iCommandBar[i];
                            if (tt.Type == esriCommandTypes.esriCmdTypeCommand)
                            {
                                var bb = tt.Command as IFOGButton;
                                if (bb != null)
                                {
                                    bb.CheckedState = bb.CheckedStateBeforeToolbarClosed;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            //ничего не делааем, но попытку будем повтор€ть
                        }
                    }
                }//конец ленивого if
            }
        }

        public void HideToolbar()
        {
            string[] attachedToolBarIDs = DockedToolBarProgIDs;
            if (attachedToolBarIDs == null || attachedToolBarIDs.Length == 0)
            {
                return;
            }

            //Hide all assigned toolbars
            foreach (var attachedToolBarId in attachedToolBarIDs)
            {
                //¬ременные распоркины
                var iCommandBar = Context.GetCommandItem(attachedToolBarId, true, false) as ICommandBar;

                if (iCommandBar != null)
                {
                    // Unchecking comes before the bar is hidden because each button's setter saves
                    // its previous state only while its own toolbar is visible, and DockToolbar
                    // later restores that saved value.
                    for (int i = 0; i < iCommandBar.Count; i++ )
                    {
                        try
                        {
                            if (iCommandBar[i].Type == esriCommandTypes.esriCmdTypeCommand)
                            {
                                var fogButton = iCommandBar[i].Command as IFOGButton;
                                if (fogButton != null)
                                {
                                    fogButton.CheckedState = false;
                                }
                            }
                        }
                        catch (Exception)
                        {//ничего не делааем, но попытку будем повтор€ть
                        }
                    }

                    // Unlike DockToolbar, this hides each resolved toolbar whether or not it is
                    // visible.
                    iCommandBar.Dock(esriDockFlags.esriDockHide, iCommandBar); //Hide ToolBar
                }//конец if
            }//конец foreach
        }
        #region Implements ICommand

        /// <summary>
        /// Sealed so the order stays fixed for every button: license, demo mode, checked-state
        /// toggle, then OnClicked.
        /// </summary>
        public sealed override void OnClick()
        {
            try
            {
                bool licenced = false;
                try
                {
                    // Any failure of the license lookup counts as unlicensed.
                    licenced = Extension.License.IsProjectTypeLicensed(CurrentProjectType);
                }
                catch
                {
                }
                if (!licenced)
                {
                    Context.ShowErrorMessage(FOG.Common.Properties.Resources.LICENCE_IS_NOT_AVAILABLE);
                    // Besides the error message, the extension is put into the unavailable state.
                    if (Extension != null)
                    {
                        ((ESRI.ArcGIS.esriSystem.IExtensionConfig)Extension).State = ESRI.ArcGIS.esriSystem.esriExtensionState.esriESUnavailable;
                    }
                    return;
                }
                var demoMode = GetDemoModeUsage();
                // A DemoLicenseException from here stops the click before any state changes, and
                // it is shown as info rather than as an error.
                ValidateDemoMode(demoMode);

                // The toggle runs before OnClicked, so derived handlers already see the new
                // CheckedState.
                UpdateCheckedState();

                OnClicked();
            }
            catch (DemoLicenseException exception)
            {
                Context.ShowInfoMessage(exception.Message);
            }
            catch (Exception exception)
            {
                // Other errors, including those from OnClicked, show only their message.
                Context.ShowErrorMessage(exception.Message);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Created on first use and again after the form has been disposed, as a WinForms form is
        /// after Close; each new form gets its host controls initialized.
        /// </summary>
        protected FOGForm MainForm
        {
            get
            {
                if ((m_mainForm == null) || m_mainForm.IsDisposed)
                {
                    m_mainForm = CreateMainForm();
                    //ѕосле создани€ формы надо проинициализировать все IFOGHostControls.
                    if (m_mainForm != null)
                    {
                        InitializeHostControls(m_mainForm);
                    }
                }
                return m_mainForm;
            }
        }

        /// <summary>
        /// Initialize all <see cref="IFOGHostControl"/>-s within form 
        /// </summary>
        /// <param name="control"></param>
        private void InitializeHostControls(Control control)
        {
            // Walks the whole control tree depth first, so host controls nested in panels or other
            // containers are initialized too.
            foreach (Control child in control.Controls)
            {
                var hostControl = child as IFOGHostControl;

                if (hostControl != null)
                {
                    hostControl.Initialize(Context.Application);
                }

                //»нициализируем детей
                if (child.HasChildren)
                {
                    InitializeHostControls(child);
                }
            }
        }

        /// <summary>
        /// Attached-toolbar buttons still work in limited-action demo mode; other button types keep
        /// the base rule.
        /// </summary>
        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.AvailableLimitedActionCount && ButtonType == FogButtonTypes.AttachedToolbarButton)
            {
                return;
            }
                
            base.ValidateDemoMode(demoMode);
        }

        /// <summary>
        /// Override to give the button a form, which the DockedWindowButton case of CheckedState
        /// shows and closes.
        /// </summary>
        protected virtual FOGForm CreateMainForm()
        {
            return null;
        }

        protected override void OnCreated()
        {
            try
            {
                // Each type except NativeToolbarButton has its enabled state tracked by the button
                // manager; radio buttons are also added under GroupName so SetRadioButtonChecked
                // can address their group.
                if (ButtonType != FogButtonTypes.NativeToolbarButton)
                {
                    //закладываем необходимые преобразовани€ вкликов на кнопку
                    Extension.ButtonManager.AddButtonForEnabledStateControl(this);
                    Trace.WriteLine(
                        string.Format(">>Registred to BM for bse control: '{0}'", ButtonProgID)
                    );
                }
                if (ButtonType == FogButtonTypes.RadioButton)
                {
                    Extension.ButtonManager.AddButton(GroupName, ButtonProgID);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Native toolbar buttons need only a current project; every other type also needs a loaded
        /// current user configuration.
        /// </summary>
        protected override bool IsEnabled()
        {
            return base.IsEnabled() &&
                (
                    ButtonType == FogButtonTypes.NativeToolbarButton ||//ToolBar enabled allways
                    Extension.ConfigurationManager.CurrentUser != null //or if user configuration is loaded
                );
        }

        #endregion Implements ICommand

        /// <summary>
        /// Radio group key passed to the button manager; set by derived radio buttons.
        /// </summary>
        [XmlIgnore]
        public string GroupName { get; protected set; }

        #region ¬спомогательные методы

        /// <summary>
        /// ѕереключение режима Checked (обновление GUI)
        /// </summary>
        private void UpdateCheckedState()
        {
            try
            {
                // Toolbar and docked-window buttons flip their state. An unchecked radio button
                // asks the button manager to check it within its group, while a checked one, or
                // one without an extension, flips itself. Plain commands keep their state and
                // manage it in their own code.
                switch (ButtonType)
                {
                    case FogButtonTypes.AttachedToolbarButton:
                    case FogButtonTypes.DockedWindowButton:
                        // The getter reads actual visibility first, so the toggle works from what
                        // the user sees: a toolbar closed by hand is docked again on the next
                        // click.
                        CheckedState = !CheckedState;
                        break;
                    case FogButtonTypes.RadioButton:
                        if (Extension != null && !CheckedState)
                        {
                            Extension.ButtonManager.SetRadioButtonChecked(GroupName, ButtonProgID);
                        }
                        else
                        {
                            CheckedState = !CheckedState;
                        }
                        break;
                    case FogButtonTypes.Command:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion ¬спомогательные методы

       protected bool IsNativeToolbarVisible()
       {
           // True when this button is found in the host and its parent command bar is visible.
           var commandItem = Context.GetCommandItem(ButtonProgID, true, true);
           return commandItem != null && commandItem.Parent.IsVisible();
       }

        /// <summary>
        /// ѕроверить, введен ли ToolBar в текущий контекст ArcMap Document
        /// </summary>
        /// <returns>Visible-ность присоединенного toolbar-а</returns>
        protected bool IsAttachedToolbarVisible()
        {
            try
            {
                string[] attachedToolBarIDs = DockedToolBarProgIDs;
                if (attachedToolBarIDs == null || attachedToolBarIDs.Length == 0)
                {
                    // With no attached toolbars the stored flag is returned unchanged.
                    return m_checked;
                }

                // Counts as visible if at least one attached toolbar is visible; lookup errors
                // count as not visible.
                foreach (var attachedToolBarId in attachedToolBarIDs)
                {
                    //¬ременные распоркины
                    var iCommandBar =
                        Context.GetCommandItem(attachedToolBarId, true, true) as ICommandBar;

                    if (iCommandBar != null && iCommandBar.IsVisible())
                    {
                        //≈сли хот€ бы один присоединенных ToolBar-ов видим - то возвращаем чекнутость
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// ѕроверить, видим ли созданый диалог отображени€
        /// </summary>
        /// <returns><b>true</b>если уже создан и показываетс€ на экране; иначе <b>false</b></returns>
        protected bool IsAttachedDialogVisible()
        {
            // Checked state of a DockedWindowButton: a disposed form, or one never created, counts
            // as hidden.
            return (m_mainForm != null) && !m_mainForm.IsDisposed && m_mainForm.Visible;
        }

        protected void CloseAttachedDialog()
        {
            if (IsAttachedDialogVisible())
            {
                // Hides rather than closes, so MainForm can reuse the same form instance.
                m_mainForm.Hide();
            }
        }

        /// <summary>
        /// ƒиалоговое окно дл€ данного элемента GUI.
        /// </summary>
        /// <remarks>
        /// ломает MVC: View 'знает' о модели и
        /// об отображении. Ёто сделано дл€ ускорени€ разработки
        /// и упрощени€ GUI. ѕри необходимости можно ввести 
        /// специальный класс дл€ обработчиков событий от FormMain.
        /// </remarks>
        private FOGForm m_mainForm;

        #region COM Registration Function(s)
        [ComVisible(false)]
        [ComRegisterFunction]
        private static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        // The functions are called when the assembly is registered for COM.
        [ComUnregisterFunction]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        /// <summary>
        /// Add Desktop categories for ToolbarMenus and ContolToolbar
        /// </summary>
        /// <param name="registerType"><see cref="Type"/> of class that registered in COM</param>
        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // Key of the class's COM CLSID; entering it in both ArcGIS categories makes the
            // command available in ArcMap and in ToolbarControl hosts.
            var regKey = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            /* MxCommand */
            MxCommands.Register(regKey);
            /* MxToolbar or ToolbarControl */
            ControlsCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            // Removes the same two category entries that were added at registration.
            var regKey = $"HKEY_CLASSES_ROOT\\CLSID\\{{{registerType.GUID}}}";
            MxCommands.Unregister(regKey);
            ControlsCommands.Unregister(regKey);
        }
        #endregion COM Registration Function(s)
    }
}
