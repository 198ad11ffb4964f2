/*
 * Assembles the catchment toolbar for this extension by registering command and tool types in
 * sequence, with BeginGroup calls between the construction, join and split, delete and consumer
 * sets. The caption is a resource string passed through the base caption helper, while Name is a
 * fixed identifier.
 */
using Fog.HystemExtran.Extension.Base;
using Fog.HystemExtran.Extension.Properties;
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment
{

	[Guid("1c9ed98b-36e6-4a87-9183-278bdddc3ee0"), ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgId("Fog.HystemExtran.Extension.Catchment.CatchmentToolbar")]
	public sealed class CatchmentToolbar : FogApplicationToolbar
	{
		#region Constructor

		public CatchmentToolbar()
		{
			AddItem(typeof(CatchmentMenue));

			AddItem(typeof(FlashConnectedObjectsTool));

			// CATCHMENT ALTERNATIVE TYPE COMBO
			AddItem(typeof(CatchmentTypeCombobox));

			// CATCHMENT VECTOR EDITING TOOLS
			AddItem(typeof(ToolBarCatchmentConstruction.CreateCatchmentTool));
			AddItem(typeof(ToolBarCatchmentConstruction.CreateDisjointCatchmentTool));
			AddItem(typeof(ToolBarCatchmentConstruction.CutAreaOutFromCatchmentTool));
			BeginGroup();
			AddItem(typeof(ToolBarCatchmentConstruction.JoinSelectedCatchmentsCommand));
			AddItem(typeof(ToolBarCatchmentConstruction.SplitCatchmentsByPolylineTool));
			AddItem(typeof(ToolBarCatchmentConstruction.SplitCatchmentsByPolygonTool));
			BeginGroup();
			AddItem(typeof(ToolBarCatchmentConstruction.DeleteSelectedCatchmentsCommand));
			BeginGroup();

			// CREATE CONSUMER
			AddItem(typeof(CreateConsumerTool));
			BeginGroup();
		}
		#endregion

		#region Properties
		public override string Caption
		{
			get
			{
				// The caption is built from the resource string each time it is read.
				return MakeFullToolbarCaption (Resources.CATCHMENT_TOOLBAR);
			}
		}

		public override string Name
		{
			// This is a literal, so it does not change with the resource language the way Caption
			// can.
			get { return "CatchmentToolbar"; }
		}
		#endregion
	}
}
