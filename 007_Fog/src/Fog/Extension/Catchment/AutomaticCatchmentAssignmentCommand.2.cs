/*
 * Runs automatic catchment assignment on the current project's structure and enables the command
 * only when that can work. Caption, message and tooltip vary by project type. OnClicked turns
 * cancellation into an info message, validation failures into a warning with the message text, and
 * any other exception into an error showing its full text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Common.Controls;
using FOG.Extension.Properties;
using FOG.Interfaces;

namespace FOG.Extension.Catchment
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("11EAD831-3CFF-4E0A-B9F6-5A1C48EF237A")]
    [ComVisible(true)]
    [ProgId("FOG.Extension.Catchment.AutomaticCatchmentAssignmentCommand")]
    public sealed class AutomaticCatchmentAssignmentCommand : FOGMxCommand
    {
        #region Constructors

        public AutomaticCatchmentAssignmentCommand()
        {
            BitmapName = "FOG.Extension.Catchment.res.AutomaticCatchmentAssignmentCommand.bmp";
            ResetCategory();

            ResetCaptionMessageTooltip();

            m_commandName = "Catchment_AutomaticCatchmentAssignmentCommand";
        }

        #endregion

        public override void ResetCaptionMessageTooltip()
        {
            // The general text comes first; EPANET consumer and HystemExtran projects then get
            // their own.
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.AUTOMATIC_CATCHMENT_ASSIGNMENT_COMMAND);
            SetCaptionMessageTooltip(ProjectTypes.EpaNetConsumer, Resources.EPANET_CONSUMER_OPERATIONS);
            SetHystemExtranCaptionMessageTooltip(Resources.AUTOMATIC_AREA_ASSIGNMENT_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
				if (CurrentProject != null)
					CurrentProject.Structure.Catchment.AutomaticAssign();
            }
            catch (UserCanceledException)
            {
                Context.ShowInfoMessage(Common.Properties.Resources.CANCELED_BY_USER);
            }
            catch (OperationAbortedException)
            {
                Context.ShowInfoMessage(Common.Properties.Resources.CANCELED_BY_USER);
            }
            catch (FogValidationException ex)
            {
                Context.ShowWarningMessage(ex.Message);
            }
            catch (Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
			// Enabled only with a project, an edit session on it, a connection points layer, and
			// at least one runoff area type, in any group, that has a feature layer.
			if (CurrentProject == null)
				return false;

			var structure = CurrentProject.Structure;

			if (!base.IsEnabled())
				return false;

			if (!Extension.Editor.IsEditingCurrentProject)
				return false;

			IFogElement element = structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

			if (element.ESRIFeatureLayer == null)
				return false;

            return structure.RunoffAreaTypes.Any(group => group.Any(
                areaType => areaType.Element != null && areaType.Element.ESRIFeatureLayer != null));
        }
    }
}
