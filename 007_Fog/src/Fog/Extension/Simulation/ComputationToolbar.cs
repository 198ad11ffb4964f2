/*
 * Builds the computation toolbar by ProgID, with three groups: simulation parameters, simulation
 * start, and help. A small internal class also holds the ProgID string of a separate mouse
 * computation toolbar.
 */
using System;
using System.Runtime.InteropServices;

using FOG.Common;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Simulation
{
    /// <summary>
    /// Holds only a ProgID constant, so that toolbar can be referred to without a literal.
    /// </summary>
    internal class MouseComputationToolbarRef
    {
        public const string PROG_ID = "FOG.Extension.Simulation.MouseComputationToolbar";
    }

	/// <summary>
	/// Toolbar of FOG for simulation
	/// </summary>
	[ProgId("FOG.Extension.Simulation.ComputationToolbar"), ComVisible(true), Guid("6445FA2A-2F1A-4628-A218-667590A0F824"), ClassInterface(ClassInterfaceType.None)]
	public sealed class ComputationToolbar : FogApplicationToolbar
	{
        public const string PROG_ID = "FOG.Extension.Simulation.ComputationToolbar";
        public const string GUID = "6445FA2A-2F1A-4628-A218-667590A0F824";
		public ComputationToolbar()
		{
            // The parameters and help items come from namespaces other than this one, so their
            // ProgIDs must match those registrations.
            AddItem("FOG.Project.HystemExtran7.Commands.SimulationParametersCommand");
            BeginGroup();
            AddItem("FOG.Extension.Simulation.SimulationStartCommand");
            BeginGroup();
			AddItem("Fog.HystemExtran.Extension.Help.SimulationHelpCommand");			
		}

		#region implementing abstract members
		public override string Caption
		{
			get
			{
				return MakeFullToolbarCaption(Resources.COMPUTATION_TOOLBAR);
			}
		}

		public override string Name
		{
			get
			{
				return "ComputationToolbar";
			}
		}
		#endregion
	}
}
