/*
 * Adds a demands menu with two root items that open the demand types view and the total demand
 * view of the catchment. Both items are enabled only while a project is set.
 */
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
    using Properties;
    using Catchment;

    internal class FOGEpanetDemandMenu : FOGBaseMenu
    {
        public FOGEpanetDemandMenu(ICalveNia project)
            : base(project)
        {
            AddRootSimpleItem("Demands.DemandTypes", Resources.DEMAND_TYPES, new IFOGMenuItem[0]);
            AddRootSimpleItem("Demands.TotalDemandManager", Resources.TOTAL_DEMAND_MANAGER, new IFOGMenuItem[0]);
        }

        public override void Execute(IFOGMenuItem item)
        {
            // The catchment is cast to EpanetCatchmentEngine; a catchment of any other type throws
            // InvalidCastException.
            if (item.ID == "Demands.DemandTypes")
            {
                ((EpanetCatchmentEngine)Project.Structure.Catchment).ShowDemandTypes(true);
            }
            else if (item.ID == "Demands.TotalDemandManager")
            {
                ((EpanetCatchmentEngine)Project.Structure.Catchment).ShowTotalDemand(true);
            }
        }

        public override bool Enabled(IFOGMenuItem item)
        {
            if (item.ID == "Demands.DemandTypes")
            {
                return Project != null;
            }
            else if (item.ID == "Demands.TotalDemandManager")
            {
                return Project != null;
            }
            // Other IDs use the base menu's rule.
            return base.Enabled(item);
        }
    }
}
