/*
 * Menu that lists the segment and ground class editor command and the start simulation command by
 * ProgId, with a resource caption and a fixed internal name.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Common;
using CalveNia.HE7Flooding2D.Properties;

namespace CalveNia.HE7Flooding2D.Toolbar.Simulation
{
    /// <summary>
    /// Summary description for SimulationMenu.
    /// </summary>
    [ComVisible(true)]
    [Guid("85b8f560-fa98-4852-9eb5-f18c0bba5189")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Simulation.SimulationMenu")]  
    public sealed class SimulationMenu : FogMenu
    {
           
        /// <summary>
        /// Repeats the value of the Guid attribute on this class, so both must be edited together.
        /// </summary>
        public const string GUID = "85b8f560-fa98-4852-9eb5-f18c0bba5189";
        public const string PROG_ID = "CalveNia.HE7Flooding2D.Toolbar.Simulation.SimulationMenu";

        public SimulationMenu()
        {
            // These strings must match the ProgId attributes of the command classes. The editor is
            // added before the simulation command.
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Simulation.EditSegmentAndGroundClassesCommand");
            AddItem("CalveNia.HE7Flooding2D.Toolbar.Simulation.StartSimulationCommand");
        }
        public override string Caption
        {
            get { return Resources.SIMULATION_MENU; }
        }

        public override string Name
        {
            get { return "Flooding2D_SimulationMenu"; }
        }
    }
}
