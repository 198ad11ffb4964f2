/*
 * Toolbar command that opens the HystemExtran7 structure's parameter set manager, filtered to the
 * 2D simulation parameter set element, in a window owned by the host application. It gets the
 * structure from the Fog2DStructureContext singleton and builds an ApplicationContext from the
 * structure's Application to obtain the owner window. It reports any exception's full text through
 * the context's error display.
 */
using System;
using CalveNia.HE7Flooding2D.Properties;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Interfaces;
using FOG.Project.Structure;
using FOG.Project.SimpleStructure;
using FOG.Common;
using System.Runtime.InteropServices;
using FOG.Project.HystemExtran7.Structure;
using CalveNia.HE7Flooding2D.Simulation;

namespace CalveNia.HE7Flooding2D.Toolbar.Simulation
{
    /// <summary>
    /// Summary description for StartSimulationCommand.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Simulation.StartSimulationCommand")]
    [Guid("af0ae44f-612d-466d-af4e-b944174bd1d1")]
    public sealed class StartSimulationCommand : FOGMxCommand
    {
        public StartSimulationCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Simulation.res.SimulationParametersCommand.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Simulation_StartSimulationCommand";
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.START_SIMULATION_COMMAND);
        }

        protected override void OnClicked()
        {
                try
                {

                    HystemExtran7Structure hystemExtran = Fog2DStructureContext.Instance.GetHystemExtran7Structure();
                    ApplicationContext context = new ApplicationContext(hystemExtran.Application);
                    // The filter gives only the element name from Flooding2DStructureConstants. Id
                    // stays null, so the filter picks no single parameter set.
                    hystemExtran.ParameterSetManager.Show(context.ApplicationWnd, new FogItemEditorFilter() { ElementName = Flooding2DStructureConstants.Simulation2DParameterSet.ELEMENT_NAME, Id = null });
                }
                catch (Exception e)
                {
                    // The text shown includes the stack trace, because ToString is used.
                    Context.ShowErrorMessage(e.ToString());
                }
        }
    }
}
