/*
 * A button that starts or ends an ArcGIS edit session on the current project's workspace through a
 * FogEditorContext wrapper. The wrapper is made when the host creates the command, and again from
 * IsEnabled if that did not happen then. A click starts editing when nothing is being edited. It
 * saves with the host's UI when this workspace is the one being edited. Otherwise it only tells
 * the user that another workspace is open for editing. IsEnabled also keeps the button's checked
 * look in step with the edit state of this workspace.
 */
using System;
using System.Windows.Forms;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.Base
{
    /// <summary>
    /// Кнопка выполняющая начало/окончание сессии редактирования текущего рабочего пространства.
    /// </summary>
    public abstract class EditSessionCommand : FogMxCommand
    {
        protected EditSessionCommand()
        {
            ButtonType = FogButtonTypes.Command;

            BitmapName = "Fog.Extension.Base.res.EditSessionCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Base_EditSessionCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Unknown, Resources.EDIT_SESSION_COMMAND, Resources.EDIT_SESSION_COMMAND_TOOLTIP, Resources.EDIT_SESSION_COMMAND);
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            if (demoMode == DemoModeUsage.AvailableLimitedActionCount)
                return;

            base.ValidateDemoMode(demoMode);
        }

        protected override void OnCreated()
        {
            base.OnCreated();

            InitializeEditor();
        }

        private void InitializeEditor()
        {
            // Made once, and only after Extension can be resolved; the Extension getter throws
            // instead of returning null when no application context can be found.
            if (m_editorContext == null && Extension != null)
            {
                m_editorContext = new FogEditorContext(Context.Editor);
            }
        }

        protected override void OnClicked()
        {
            try
            {
                if (!m_editorContext.IsInEditState)
                {
                        m_editorContext.StartEditing(CurrentProject.Structure.Workspace);
                }
                else
                {
                    // Saving is offered only for the project's own workspace; when the open
                    // session belongs to another workspace nothing is changed and the user is only
                    // informed.
                    if (m_editorContext.IsWorkspaceInEditState(CurrentProject.Structure.Workspace))
                    {
                        m_editorContext.SaveWithUi(Context.ApplicationWnd);
                    }
                    else
                    {
                        Context.ShowMessage(FOG.Common.Properties.Resources.ANOTHER_WORKSPACE_IS_EDITED, FOG.Common.Properties.Resources.EDITING_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

            }
            catch (EditingOfMissingWorkspaceException eomw)
            {
                // A missing-workspace error shows only its message, while any other exception
                // shows its full text, including the stack trace.
                Context.ShowErrorMessage(eomw.Message);
            }
            catch(Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // When the base check fails (no current project), the button is also shown unchecked.
            if (!base.IsEnabled())
            {
                CheckedState = false;
                return false;
            }

            InitializeEditor();

            if (m_editorContext != null)
            {
                // Checked only while an edit session is open and it covers the current project's
                // workspace, so a session on another workspace shows as unchecked.
                var inEditState = m_editorContext.IsInEditState &&
                                  m_editorContext.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
                if (CheckedState != inEditState)
                {
                    //Synchronize UI checking state with editing state
                    CheckedState = inEditState;
                }
                return true;
            }
            // Without an editor context the button stays disabled.
            return false;
        }

        /// <summary>
        /// Фогская обертка для работы с ArcGIS редактором.
        /// </summary>
        private FogEditorContext m_editorContext;
    }
}
