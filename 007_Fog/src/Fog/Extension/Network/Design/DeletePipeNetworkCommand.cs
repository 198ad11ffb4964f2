/*
 * Exposes deletion of the selected network elements as a map command. The constructor sets the
 * bitmap, captions and command name. OnCreated builds a FogNetworkEntitiesRemovingWorkflow bound
 * to the extension and context. From then on, that workflow decides both whether the command is
 * enabled and what a click deletes. OnCreated must run before IsEnabled or OnClicked, because both
 * read m_workflow.
 */
using System;
using Fog.Extension.Network.Design;
using Fog.Extension.Properties;
using Fog.Extension.Impl;
using FOG.Project.Network;
using FOG.Interfaces;
using System.Windows.Forms;

namespace Fog.Extension.Network.Design
{
    /// <summary>
    /// Команда удаления выбранных элементов сети.
    /// </summary>
    public abstract class DeletePipeNetworkCommand : FogMxCommand
    {
        #region -=========================СВОДСТВА=========================-

        /// <summary>
        /// Shared by IsEnabled and OnClicked; it stays null until OnCreated assigns it.
        /// </summary>
        private FogNetworkEntitiesRemovingWorkflow m_workflow;

        #endregion

        #region -=========================ИНИЦИАЛИЗАЦИЯ=========================-

        /// <summary>
        /// Создает инструмент удаления.
        /// </summary>
        public DeletePipeNetworkCommand()
        {
            BitmapName = "Fog.Extension.Network.Design.res.DeletePipeNetworkCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_DeletePipeNetworkCommand";
        }

        #endregion

        #region -=========================МЕТОДЫ=========================-

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.Any,
                Resources.DELETE_PIPE_NETWORK_COMMAND,
                Resources.DELETE_PIPE_NETWORK_COMMAND_TOOLTIP,
                Resources.DELETE_PIPE_NETWORK_COMMAND);
        }

        protected override void ValidateDemoMode(DemoModeUsage demoMode)
        {
            // In the OnlyEditActions demo mode the base check is skipped, so deletion stays
            // allowed; every other mode goes through the base validation.
            if (demoMode == DemoModeUsage.OnlyEditActions)
                return;
            base.ValidateDemoMode(demoMode);
        }

        #endregion

        #region -=========================ОБРАБОТЧИКИ СОБЫТИЙ=========================-

        protected override void OnClicked()
        {
            try
            {
                m_workflow.DeleteSelected();
            }
            catch (Exception ex)
            {
                // A failure during deletion is shown with the full exception text instead of
                // leaving the click handler.
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            if (!base.IsEnabled())
                return false;

            // The command is enabled only when the base conditions hold and the workflow reports
            // that a deletion makes sense in the current state.
            return m_workflow.MakesSense();
        }

        #endregion

        protected override void OnCreated()
        {
            base.OnCreated();

            m_workflow = new FogNetworkEntitiesRemovingWorkflow()
            {
                Extension = Extension,
                Context = Context,
            };
        }
    }
}
