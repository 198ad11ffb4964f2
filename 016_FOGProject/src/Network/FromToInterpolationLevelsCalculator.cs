/*
 * Interpolates manhole levels along a path, going down from a start level with a fixed slope and
 * pinning the last manhole to the end level. Prepare turns the pipe lengths into each manhole's
 * cumulative distance from the first manhole. The level queries then read those distances by
 * index.
 */
using FOG.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Network
{
    public class FromToInterpolationLevelsCalculator : NetworkManholeLevelsCalculator
    {
        public double StartLevel { get; set; }
        public double EndLevel { get; set; }
        public double PreciseSlope { get; set; }
        public IList<double> PipeLengths { get; set; }


        int m_manholesCount;
        IList<double> m_lengthByManhole;

        public override void Prepare(IList<IManholeToCreate> manholes)
        {
            m_manholesCount = manholes.Count;

            m_lengthByManhole = new List<double>(m_manholesCount);
            double currentLength = 0;
            for (int i = 0; i < m_manholesCount; i++)
            {
                m_lengthByManhole.Add(currentLength);

                // There is one pipe fewer than manholes, so PipeLengths must hold at least count
                // minus one values; lengths [10, 20] give distances [0, 10, 30].
                if (i < m_manholesCount - 1) //last pipe is not exists
                    currentLength += PipeLengths[i];
            }
        }

        public override double GetManholeBindingLevel(int manholeIndex)
        {
            if (m_lengthByManhole == null || manholeIndex >= m_lengthByManhole.Count)
                throw new InvalidOperationException("Can't perform operation without preparing");

            if (manholeIndex < m_manholesCount - 1)
                return StartLevel - Math.Round(m_lengthByManhole[manholeIndex] * PreciseSlope, Precision);
            else
                return EndLevel;
        }

        public override double GetPipeBottomLevelAtManhole(int manholeIndex)
        {
            // With a single manhole the binding level is EndLevel, but the pipe bottom here is
            // StartLevel, because index 0 is checked first.
            if (manholeIndex == 0)
                return StartLevel;
            else if (manholeIndex == m_manholesCount - 1)
                return EndLevel;
            else
                return base.GetPipeBottomLevelAtManhole(manholeIndex);
        }
    }
}
