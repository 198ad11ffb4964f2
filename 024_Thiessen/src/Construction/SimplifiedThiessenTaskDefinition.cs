using System;
using System.Collections.Generic;

namespace Thiessen.Construction
{
    /// <summary>
    /// Lines and options of a task, and the oids of the input lines that were left out.
    /// </summary>
    public class SimplifiedThiessenTaskDefinition
    {
        public ISimplifiedThiessenForLineConstructionOptions Options { get; set; }

        public IThiessenLineCollection ThiessenLineCollection { get; set; }

        public HashSet<int> ExcludedOids { get; set; }

        public virtual void Validate()
        {
            if (Options == null)
            {
                throw new InvalidOperationException("Options are not specified");
            }

            if (ThiessenLineCollection == null)
            {
                throw new InvalidOperationException("Line collection is not specified");
            }
        }
    }
}
