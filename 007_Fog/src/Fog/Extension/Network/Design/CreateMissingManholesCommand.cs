/*
 * Provides a command that asks the current project's network to create missing manholes, enabled
 * only while the current project is being edited. Failures are reported in three tiers: a user
 * cancel shows an info message, a not-applicable-data exception shows its own message as info, and
 * any other exception shows its full text as an error.
 */
using System;
using Fog.Extension.Impl;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project;
using Fog.Extension.Properties;

namespace Fog.Extension.Network.Design
{
    public abstract class CreateMissingManholesCommand : FogMxCommand
    {
        protected CreateMissingManholesCommand()
        {
            BitmapName = "Fog.Extension.Network.Design.res.CreateMissingManholesCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOG_Extension_Network_CreateMissingManholesCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.CREATE_MISSING_MANHOLES_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                CurrentProject.Structure.Network.CreateMissingManholes();
            }
            catch(OperationAbortedException)
            {
                Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch(NotApplicableDataException e)
            {
                Context.ShowInfoMessage(e.Message);
            }
            catch(Exception e)
            {
                // ToString includes the exception type and stack trace, not just the message.
                Context.ShowErrorMessage(e.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject;
        }

    }
}
