/*
 * Binds existing pipes at the first manhole to StartLevel and at the last to EndLevel, both with
 * planned technical data status. At every other manhole it uses that manhole's bottom level and
 * status. Prepare records the manhole count, which locates the last manhole.
 */
using FOG.Interfaces;
using FOG.Project;
using System.Collections.Generic;

namespace FOG.Project.Network
{
    public class NetworkStartEndRedefiningExistingPipeBindingCalculator : NetworkExistingPipeBindingCalculator
    {
        public double StartLevel { get; set; }
        public double EndLevel { get; set; }
        int ManholesCount { get; set; }
        

        public override void Prepare(IList<IManholeToCreate> manholes)
        {
            ManholesCount = manholes.Count;
        }

        public override ILevelInManhole GetPipeBindingAtManhole(IManholeLevels manholeLevels, int manholeIndex)
        {
            ILevelInManhole result;
            // With four manholes, index 0 gets StartLevel, index 3 gets EndLevel, and 1 and 2 get
            // their bottom levels; with one manhole the first branch wins. Without Prepare the
            // count stays 0, so no index is treated as last.
            if (manholeIndex == 0)
            {//first manhole
                result = new LevelInManhole()
                   {
                       Level = StartLevel,
                       Status = fogMeasurementTypes.PlanedTechnicalData
                   };
            }
            else if (manholeIndex == ManholesCount - 1)
            { //last manhole
                result = new LevelInManhole()
                   {
                       Level = EndLevel,
                       Status = fogMeasurementTypes.PlanedTechnicalData
                   };
            }
            else
            {
                result = new LevelInManhole() { Level = manholeLevels.BottomLevel, Status = manholeLevels.BottomStatus };
            }

            return result;
        }
    }
}
