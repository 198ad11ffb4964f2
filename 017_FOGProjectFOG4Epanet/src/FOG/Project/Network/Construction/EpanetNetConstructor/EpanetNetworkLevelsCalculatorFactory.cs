using FOG.Interfaces;
using FOG.Project.FOG4Epanet;

namespace FOG.Project.Network.Construction.EpanetNetConstructor
{
    /// <summary>
    /// Level calculators of an EPANET network. A node has one elevation, which takes the place of the
    /// bottom level the base binding reads: a new pipe binds to an existing node at its elevation.
    /// </summary>
    internal sealed class EpanetNetworkLevelsCalculatorFactory : NetworkLevelsCalculatorFactory
    {
        protected override NetworkExistingPipeBindingCalculator CreateFromToInterpolationPipeBinding(INewNetworkPathParameters parameters)
        {
            return new EpanetStartEndRedefiningPipeBindingCalculator() { StartLevel = parameters.StartLevel, EndLevel = parameters.EndLevel };
        }

        protected override NetworkExistingPipeBindingCalculator CreateBellowTerrainPipeBinding()
        {
            return new EpanetExistingPipeBindingCalculator();
        }

        /// <summary>
        /// The node's elevation with its status; levels without an elevation bind as the base does.
        /// </summary>
        private static ILevelInManhole GetElevationBinding(IManholeLevels manholeLevels)
        {
            var epanetLevels = manholeLevels as IEpanetManholeLevels;
            if (epanetLevels == null)
                return null;
            return new LevelInManhole() { Level = epanetLevels.Elevation, Status = epanetLevels.ElevationStatus };
        }

        /// <summary>
        /// Binds every existing node at its elevation.
        /// </summary>
        private sealed class EpanetExistingPipeBindingCalculator : NetworkExistingPipeBindingCalculator
        {
            public override ILevelInManhole GetPipeBindingAtManhole(IManholeLevels manholeLevels, int manholeIndex)
            {
                return GetElevationBinding(manholeLevels) ?? base.GetPipeBindingAtManhole(manholeLevels, manholeIndex);
            }
        }

        /// <summary>
        /// The first and last node take the path's start and end levels, the nodes between bind at
        /// their elevation.
        /// </summary>
        private sealed class EpanetStartEndRedefiningPipeBindingCalculator : NetworkStartEndRedefiningExistingPipeBindingCalculator
        {
            private int m_manholesCount;

            public override void Prepare(System.Collections.Generic.IList<IManholeToCreate> manholes)
            {
                base.Prepare(manholes);
                m_manholesCount = manholes.Count;
            }

            public override ILevelInManhole GetPipeBindingAtManhole(IManholeLevels manholeLevels, int manholeIndex)
            {
                if (manholeIndex == 0 || manholeIndex == m_manholesCount - 1)
                    return base.GetPipeBindingAtManhole(manholeLevels, manholeIndex);
                return GetElevationBinding(manholeLevels) ?? base.GetPipeBindingAtManhole(manholeLevels, manholeIndex);
            }
        }
    }
}
