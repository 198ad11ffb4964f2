/*
 * Builds the results toolbar from command and tool ProgIDs in display order. The items fall into
 * five groups: result management and layers, time-series items, reports, time management, and
 * help. Its caption comes from a resource string, and its Name is a fixed identifier.
 */
using System;
using System.Runtime.InteropServices;
using FOG.Extension.Base;
using FOG.Extension.Properties;

namespace FOG.Extension.Results
{
	/// <summary>
    /// Toolbar of FOG for results
	/// </summary>
	[ProgId("FOG.Extension.Results.ResultsToolbar"), ComVisible(true), Guid("0FF391C6-A1E0-4bb2-B428-14D26EB10D68"), ClassInterface(ClassInterfaceType.None)]
	public sealed class ResultsToolbar : FogApplicationToolbar
	{
        /// <summary>
        /// ResultsToolbarCommand docks this toolbar through PROG_ID, so the constant must stay
        /// equal to the ProgId attribute.
        /// </summary>
        public const string PROG_ID = "FOG.Extension.Results.ResultsToolbar";
        public const string GUID = "0FF391C6-A1E0-4bb2-B428-14D26EB10D68";
		public ResultsToolbar()
		{
            // The items come from several namespaces. Each ProgID must match the registered ProgId
            // of its command or tool.
            AddItem("FOG.Extension.Simulation.ResultsManagerCommand");
            AddItem("FOG.Extension.Simulation.ResultsLayersCommand");
			BeginGroup();
            AddItem("FOG.Extension.Simulation.ResultTimeSeriesCombobox");
            AddItem("FOG.Extension.Simulation.TimeSeriesViewerTool");
            AddItem("FOG.Extension.Network.TimeSeriesEditorCommand");            
            BeginGroup();
            AddItem("FOG.Extension.Results.ResultReportsCommand");
            BeginGroup();
			AddItem("FOG.Extension.TimeManagement.TimeManagementToolbarCommand");	
            BeginGroup();
			AddItem("FOG.Extension.Help.SimulationResultsHelpCommand");		
		}

		#region implementing abstract members
		public override string Caption
		{
			get
			{
				return MakeFullToolbarCaption(Resources.RESULTS_TOOLBAR_CAPTION);
			}
		}

		public override string Name
		{
			get
			{
				return "FOGResultsToolbar";
			}
		}
		#endregion
	}
}
