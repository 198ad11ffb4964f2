/*
 * Toolbar command that runs the network's CreateMissingManholes on the current project. It is
 * enabled only while the editor is editing that project. OnClicked sorts failures into a cancel
 * notice, an information message, or a full error text.
 */
using System;
using FOG.Common;
using FOG.Extension.Properties;
using FOG.Interfaces;
using System.Runtime.InteropServices;




using FOG.Project;
using FOG.Common.Classes;

namespace FOG.Extension.Network.Design
{
    /// <summary>
    /// FOGCommand to create missing manholes.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Extension.Network.CreateMissingManholesCommand")]
    [Guid("E3BD3F20-AFF3-402b-BCEA-D02A554A2D4C")]
    public sealed class CreateMissingManholesCommand : FOGMxCommand
    {
        public CreateMissingManholesCommand() : base()
        {
            // No ButtonType is set, so the button kind is whatever FOGMxCommand uses by default.
            base.BitmapName = "FOG.Extension.Network.Design.res.CreateMissingManholesCommand.bmp";
            base.ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOG_Extension_Network_CreateMissingManholesCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            base.SetCaptionMessageTooltip(ProjectTypes.Any,
                                          new string[] {Resources.CREATE_MISSING_MANHOLES_COMMAND});
        }

        protected override void OnClicked()
        {
            try
            {
                CurrentProject.Structure.Network.CreateMissingManholes();
            }
            catch (OperationAbortedException)
            {
                // A user-aborted operation is reported as information, not as an error.
                Context.ShowInfoMessage(FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (NotApplicableDataException dataException)
            {
                // Data the operation cannot work on is reported with the exception's own message,
                // as information.
                Context.ShowInfoMessage(dataException.Message);
            }
            catch (Exception e)
            {
                // Anything else shows e.ToString(), which includes the exception type and stack
                // trace. This catch must stay last, since C# requires the more specific handlers
                // first.
                Context.ShowErrorMessage(e.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            // The base check must pass and the editor must be editing the current project.
            return base.IsEnabled() && Extension.Editor.IsEditingCurrentProject;
        }
    }
}
