/*
 * Creates a task definition around a line collection that already exists: the collection is used
 * as it is, and the excluded-oid set starts empty.
 */
using System.Collections.Generic;

namespace Thiessen.Definition
{
    public class InternalThiessenTaskDefinitionConstructor : EsriThiessenTaskDefinitionConstructor
    {
        #region Public Methods

        public ExternalThiessenTaskDefinition Construct(IThiessenLineCollection inputLines)
        {
            var definition = Construct();
            definition.ThiessenLineCollection = inputLines;
            definition.ExcludedOids = new HashSet<int>();
            return definition;
        }

        #endregion
    }
}
