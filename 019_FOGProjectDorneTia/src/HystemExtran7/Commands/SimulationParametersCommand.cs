using System;
using System.Runtime.InteropServices;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Structure;

namespace FOG.Project.HystemExtran7.Commands
{
    /// <summary>
    /// The computation toolbar's simulation parameters: the parameter set manager of the project,
    /// opened on its Extran parameter sets.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Project.HystemExtran7.Commands.SimulationParametersCommand")]
    [Guid("3c6f0b7e-5a41-4d8e-9f52-1b7c2e9a4d63")]
    public sealed class SimulationParametersCommand : FOGMxCommand
    {
        public SimulationParametersCommand()
        {
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "Simulation_SimulationParametersCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.HystemExtran7, Properties.Resources.PARAMETERS_CATEGORY_SIMULATION_PARAMETERS);
        }

        /// <summary>
        /// No single parameter set is preselected, only the element.
        /// </summary>
        protected override void OnClicked()
        {
            try
            {
                CurrentProjectStructure.ParameterSetManager.Show(Context.ApplicationWnd,
                    new FogItemEditorFilter { ElementName = He7StructureConstants.ExtranParameterSets.ELEMENT_NAME, Id = null });
            }
            catch (Exception e)
            {
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }
}
