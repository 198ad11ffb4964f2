/*
 * Implements a checkable COM command that starts an edit session on the current project's
 * workspace or, when that workspace is already being edited, saves it through the editor's UI. The
 * click handler and IsEnabled share one lazily created FogEditorContext that wraps the host
 * editor. IsEnabled also keeps the checked state in step with editing. The context is first
 * attempted after OnCreated and again on each enabled check, so it appears once Extension becomes
 * available.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using FOG.Interfaces;
using FOG.Common;
using FOG.Extension.Properties;

namespace FOG.Extension.Base
{
    [Guid("5725DC23-741E-46a6-9D3E-787489CCE73B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Base.EditSessionCommand")]
    [ComVisible(true)]
    public sealed class EditSessionCommand : FOG.Common.FOGMxCommand
    {
        #region Fields

        /// <summary>
        /// Created at most once, by InitializeEditor, and stays null until Extension is non-null;
        /// IsEnabled returns false while it is null.
        /// </summary>
        private FogEditorContext m_editorContext;

        #endregion Fields

        #region Constructors
        
        public EditSessionCommand()
            : base()
        {
            ButtonType = FogButtonTypes.Command;
            BitmapName = "FOG.Extension.Base.res.EditSessionCommand.bmp";
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Base_EditSessionCommand";
        }

        #endregion Constructors

        #region implementation FogMxCommand
        
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(
                ProjectTypes.None | ProjectTypes.MouseDesign | ProjectTypes.SewerDesign | ProjectTypes.WaterDesign,
                Resources.EDIT_SESSION_COMMAND
            );
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.Available)
                return;
            base.ValidateDemoMode(demoMode);
        }

        #endregion implementation FogMxCommand

        protected override void OnCreated()
        {
            base.OnCreated();
            InitializeEditor();
        }

        private void InitializeEditor()
        {
            if (m_editorContext == null && Extension != null)
            {
                m_editorContext = new FogEditorContext(Context.Editor);
            }
        } 

        protected override void OnClicked()
        {
            try
            {
                // There are three outcomes: with no edit state, editing starts on this workspace;
                // with this workspace being edited, it is saved with a dialog owned by the
                // application window; with another workspace being edited, only an informational
                // message is shown.
                if (m_editorContext.IsInEditState == false)
                {
                    m_editorContext.StartEditing(CurrentProject.Structure.Workspace);
                }
                else
                {
                    if (m_editorContext.IsWorkspaceInEditState(CurrentProject.Structure.Workspace))
                    {
                        m_editorContext.SaveWithUi(Context.ApplicationWnd);
                    }
                    else
                    {
                        Context.ShowMessage(
                            FOG.Common.Properties.Resources.ANOTHER_WORKSPACE_IS_EDITED,
                            FOG.Common.Properties.Resources.EDITING_CAPTION,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk
                        );
                    }
                }
            }
            catch (EditingOfMissingWorkspaceException exception)
            {
                // The missing-workspace case shows only the exception message, while any other
                // exception shows ToString with its stack trace; the specific catch clause must
                // stay before the general one.
                Context.ShowErrorMessage(exception.Message);
            }
            catch (Exception exception)
            {
                Context.ShowErrorMessage(exception.ToString());
            }
        }

        #region override FogMxCommand

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                InitializeEditor();
                if (m_editorContext != null)
                {
                    // Checked means editing is active on this project's workspace; editing another
                    // workspace leaves the button enabled but unchecked, and CheckedState is
                    // written only when it changes.
                    var stateValue = m_editorContext.IsInEditState && m_editorContext.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
                    if (CheckedState != stateValue)
                    {
                        CheckedState = stateValue;
                    }
                    return true;
                }
            }
            return false;
        }

        #endregion override FogMxCommand
    }
}
