/*
 * Adds a controls menu with three root items, each opening the controls dialogue in one mode: user
 * simple controls, system simple controls shown read only, and user rule-based controls. Execute
 * and Enabled both dispatch on the item ID strings set in the constructor, so a renamed ID must be
 * changed in all three places.
 */
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    internal class FOGEpanetControlsMenu : FOGBaseMenu
    {
        public FOGEpanetControlsMenu(ICalveNia project)
            : base(project)
        {
            // These ID strings are the keys that Execute and Enabled compare against.
            AddRootSimpleItem("Controls.SimpleControlsEditor",
                            Properties.Resources.CAPTION_SIMPLE_CONTROLS_EDITOR,
                            null);

            AddRootSimpleItem("Controls.SystemSimpleControls",
                            Properties.Resources.SYSTEM_SIMPLE_CONTROLS_READ_ONLY,
                            null);

            AddRootSimpleItem("Controls.RuleBasedControlsEditor",
                            Properties.Resources.RULE_BASED_CONTROLS_EDITOR,
                            null);
        }

        public override void Execute(IFOGMenuItem item)
        {
            // The item is cast to IFOGMenuParentItem to reach the project; an item of any other
            // type throws InvalidCastException.
            if (item.ID == "Controls.SimpleControlsEditor")
            {
                FOGEpanetControlsDialogue dialogue = new FOGEpanetControlsDialogue(
                    ((IFOGMenuParentItem)item).Project, FOGEpanetControlsDialogue.fogEpanetControlsDialogType.UserSimpleControls);
                // Each click creates a new dialogue, shown with the project's owner window handle.
                dialogue.Show(((IFOGMenuParentItem)item).Project.OwnerHWnd);
            }
            else if (item.ID == "Controls.SystemSimpleControls")
            {
                FOGEpanetControlsDialogue dialogue = new FOGEpanetControlsDialogue(
                    ((IFOGMenuParentItem)item).Project, FOGEpanetControlsDialogue.fogEpanetControlsDialogType.SystemSimpleControls);
                dialogue.Show(((IFOGMenuParentItem)item).Project.OwnerHWnd);
            }
            else if (item.ID == "Controls.RuleBasedControlsEditor")
            {
                FOGEpanetControlsDialogue dialogue = new FOGEpanetControlsDialogue(
                    ((IFOGMenuParentItem)item).Project, FOGEpanetControlsDialogue.fogEpanetControlsDialogType.UserRuleBasedControls);
                dialogue.Show(((IFOGMenuParentItem)item).Project.OwnerHWnd);
            }
        }

        public override bool Enabled(IFOGMenuItem item)
        {
            // Each of the three items is enabled only while a project is set.
            if (item.ID == "Controls.SimpleControlsEditor")
            {
                return Project != null;
            }
            else if (item.ID == "Controls.SystemSimpleControls")
            {
                return Project != null;
            }
            else if (item.ID == "Controls.RuleBasedControlsEditor")
            {
                return Project != null;
            }
            // IDs not handled here fall back to the base menu's rule.
            return base.Enabled(item);
        }
    }
}
