/*
 * Combines a manhole level calculator with an existing-pipe binder and forwards each query to one
 * of them. Both must be assigned before Prepare, which hands the same manhole list to the level
 * calculator and then to the binder. The index-based queries work only after that.
 */
using FOG.Interfaces;
using FOG.Project.Network;
using System.Collections.Generic;

namespace FOG.Project
{
    public class NetworkLevelsCalculator
    {
        public NetworkManholeLevelsCalculator ManholeLevelCalculator { get; set; }

        public NetworkExistingPipeBindingCalculator ExistingPipeBinder { get; set; }

        public int Precision
        {
            get
            {
                // Returns -1 when no level calculator is assigned; the setter, by contrast, needs
                // one to be assigned.
                if (ManholeLevelCalculator == null)
                    return -1;

                return ManholeLevelCalculator.Precision;
            }
            set
            {
                ManholeLevelCalculator.Precision = value;
            }
        }

        public bool TopManholePipeBinding { get; set; }

        public virtual void Prepare(IList<IManholeToCreate> manholes)
        {
            ManholeLevelCalculator.Prepare(manholes);
            ExistingPipeBinder.Prepare(manholes);
        }

        public virtual ILevelInManhole GetPipeBindingAtManhole(IManholeLevels manholeLevels, int manholeIndex)
        {
            return ExistingPipeBinder.GetPipeBindingAtManhole(manholeLevels, manholeIndex);
        }

        public double GetManholeBindingLevel(int manholeIndex)
        {
            return ManholeLevelCalculator.GetManholeBindingLevel(manholeIndex);
        }

        public double GetPipeBottomLevelAtManhole(int manholeIndex)
        {
            return ManholeLevelCalculator.GetPipeBottomLevelAtManhole(manholeIndex);
        }
    }
}
