/*
 * Adds a COM-visible menu command that splits donut-shaped ground class areas in the project being
 * edited. Each click creates a new GroundclassDonutSplitter and runs it. Any failure is caught and
 * shown in an error message instead of propagating. The command is enabled only when the base
 * class allows it, the project type is Hystem and the editor is editing the current project.
 */
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.TopologyTools;

namespace Fog.HystemExtran.Flooding2D.Extension.Tools
{
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Tools.SplitDonutGroundclassAreasCommand")]
    [Guid("CE24216B-B923-4113-97B3-972DAEB1B604")]
    [ComVisible(true)]
    public class SplitDonutGroundclassAreasCommand : FogMxCommand
    {
        public SplitDonutGroundclassAreasCommand()
        {
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Tools_SplitDonutGroundclassAreasCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.None, Resources.SPLIT_DONUT_GROUNDCLASS_AREAS_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                var splitter = new GroundclassDonutSplitter();
                splitter.SplitDonutGroundclassAreas();
            }
            catch (TopologyToolboxException ex)
            {
                // Toolbox exceptions show only their message, while any other exception shows its
                // full ToString text with the stack trace. The specific catch must stay first, or
                // the general one would take every exception.
                Context.ShowErrorMessage(ex.Message);
            }
            catch (System.Exception ex)
            {
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() &&
                   CurrentProjectType == ProjectTypes.Hystem &&
                   Extension.Editor.IsEditingCurrentProject;
        }
    }
}
