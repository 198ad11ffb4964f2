/*
 * Base for manhole level calculators: call Prepare with the manhole list, then query levels by
 * index; the pipe bottom defaults to the binding level. Precision defaults to 0, so subclasses
 * that round do so to whole units unless it is set.
 */
using FOG.Common.Terrain;
using FOG.Interfaces;
using System.Collections.Generic;


namespace FOG.Project.Network
{
    public abstract class NetworkManholeLevelsCalculator
    {
        public abstract double GetManholeBindingLevel(int manholeIndex);

        public int Precision { get; set; }

        public virtual void Prepare(IList<IManholeToCreate> manholes)
        { }

        public virtual double GetPipeBottomLevelAtManhole(int manholeIndex)
        {
            return GetManholeBindingLevel(manholeIndex);
        }
    }
}
