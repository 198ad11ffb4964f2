using System.Windows.Forms;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment;

using static FOG.Project.FOG4Epanet.FOGEpanetControlsDialogue;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Epanet specific menu items
	/// </summary>
	internal class FOGEpanetMenu : FOGBaseMenu
	{
		/// <summary>
		/// Initializes a new Epanet menu
		/// </summary>
		/// <param name="project">The <see cref="ICalveNia"/> that contains the <see cref="IFOGMenu"/>.</param>
		public FOGEpanetMenu(ICalveNia project)
			: base(project)
		{
			// The IDs given here are the strings Execute and Enabled compare against; renaming one
			// means changing both methods.
			AddRootSimpleItem("Demands", "Demands",
							  AddSimpleItem("Demands.DemandTypes", Properties.Resources.DEMAND_TYPES),
							  AddSimpleItem("Demands.TotalDemandManager", Properties.Resources.TOTAL_DEMAND_MANAGER));

			AddRootSimpleItem("Controls", "Controls",
							  AddSimpleItem("Controls.SimpleControlsEditor", Properties.Resources.CAPTION_SIMPLE_CONTROLS_EDITOR),
							  AddSimpleItem("Controls.SystemSimpleControls", Properties.Resources.SYSTEM_SIMPLE_CONTROLS_READ_ONLY),
							  AddSimpleItem("Controls.RuleBasedControlsEditor", Properties.Resources.RULE_BASED_CONTROLS_EDITOR));
		}

		/// <summary>
		/// Execute function for Epanet specific menu items, query by "id" parameter of the menu item.
		/// </summary>
		/// <param name="item">The specific <see cref="IFOGMenuItem"/>.</param>
		public override void Execute(IFOGMenuItem item)
		{
			if (item.ID == "Demands.DemandTypes")
			{ ((EpanetCatchmentEngine)Project.Structure.Catchment).ShowDemandTypes(true); }
			else if (item.ID == "Demands.TotalDemandManager")
			{ ((EpanetCatchmentEngine)Project.Structure.Catchment).ShowTotalDemand(true); }
			else if (item.ID == "Controls.SimpleControlsEditor")
			{ new FOGEpanetControlsDialogue(((IFOGMenuParentItem)item).Project, fogEpanetControlsDialogType.UserSimpleControls).Show(((IFOGMenuParentItem)item).Project.OwnerHWnd); }
			else if (item.ID == "Controls.SystemSimpleControls")
			{ new FOGEpanetControlsDialogue(((IFOGMenuParentItem)item).Project, fogEpanetControlsDialogType.SystemSimpleControls).Show(((IFOGMenuParentItem)item).Project.OwnerHWnd); }
			else if (item.ID == "Controls.RuleBasedControlsEditor")
			{ new FOGEpanetControlsDialogue(((IFOGMenuParentItem)item).Project, fogEpanetControlsDialogType.UserRuleBasedControls).Show(((IFOGMenuParentItem)item).Project.OwnerHWnd); }
		}

		/// <summary>
		/// Enabled method for specific FOG-Epanet menu items, query by "id" parameter of the menu item.
		/// Tests some specific item on whether it should be presented as enabled in the menuing system.
		/// </summary>
		/// <param name="item">The specific <see cref="IFOGMenuItem"/>.</param>
		/// <returns>True of false to specify the disabled status of the menu item.</returns>
		public override bool Enabled(IFOGMenuItem item)
		{
			// All five entries are enabled whenever a project is present; any other ID is decided
			// by the base menu.
			if (item.ID == "Demands.DemandTypes")
			{ return Project != null; }
			else if (item.ID == "Demands.TotalDemandManager")
			{ return Project != null; }
			else if (item.ID == "Controls.SimpleControlsEditor")
			{ return Project != null; }
			else if (item.ID == "Controls.SystemSimpleControls")
			{ return Project != null; }
			else if (item.ID == "Controls.RuleBasedControlsEditor")
			{ return Project != null; }

			return base.Enabled(item);
		}

		/// <summary>
		/// Checked indicates which of the menu items are toggled as checked/unchecked in the menu by analysing the specific elements attributes.
		/// </summary>
		/// <param name="item">The specific <see cref="IFOGMenuItem"/>.</param>
		/// <returns>True of false to indicate whether the specific element in the menu should appear as checked.</returns>
		public override bool Checked(IFOGMenuItem item)
		{
			// No item here has a checked state, so the base menu decides.
			return base.Checked(item);
		}

		/// <summary>
		/// Visible is used to determine whether certain menu items are rendered into the menu system at runtime.
		/// The test is usually based upon security settings test, feature activation test (enabled features).
		/// </summary>
		/// <param name="item">The specific <see cref="IFOGMenuItem"/> that we check.</param>
		/// <returns>true or false - whether the element will be created in the menu system.</returns>
		public override bool Visible(IFOGMenuItem item)
		{
			// Visibility is left entirely to the base menu, so every entry added above is shown
			// whenever the base allows it.
			return base.Visible(item);
		}
	}
}
