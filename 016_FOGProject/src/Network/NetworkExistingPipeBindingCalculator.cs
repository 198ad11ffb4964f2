/*
 * Gives the level an existing pipe is bound to at a manhole, as a new LevelInManhole. It copies
 * the manhole's top level and status when TopManholePipeBinding is set, and otherwise its bottom
 * level and status, which is the default.
 */
using FOG.Interfaces;
using FOG.Project;
using System.Collections.Generic;

namespace FOG.Project.Network
{
    public class NetworkExistingPipeBindingCalculator
    {
        public bool TopManholePipeBinding { get; set; }

        public virtual ILevelInManhole GetPipeBindingAtManhole(IManholeLevels manholeLevels, int manholeIndex)
        {
            ILevelInManhole bindingLevelParameters;
            if (TopManholePipeBinding)
                bindingLevelParameters = new LevelInManhole() { Level = manholeLevels.TopLevel, Status = manholeLevels.TopStatus };
            else
                bindingLevelParameters = new LevelInManhole() { Level = manholeLevels.BottomLevel, Status = manholeLevels.BottomStatus };

            return bindingLevelParameters;
        }

        /// <summary>
        /// Does nothing here; subclasses override it to record the manhole list before binding
        /// queries.
        /// </summary>
        public virtual void Prepare(IList<IManholeToCreate> manholes)
        {
        }
    }
}
