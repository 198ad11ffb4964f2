/*
 * Gives the host the names of the six 2D elements to check against the demo limit: boundaries,
 * buildings, breaklines, ground class areas, measures and inlets. A new list is built on each
 * call, so a caller can change it without affecting later calls.
 */
using System.Collections.Generic;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Interfaces;



namespace CalveNia.HE7Flooding2D.Project
{
    class PluginElementsToCheckForDemoLimitationProvider : IPluginElementNamesToCheckForDemoLimitProvider
    {
        public PluginMethodType MethodType
        {
            get { return PluginMethodType.ElementsToCheckForDemo; }
        }

        public IList<string> GetElementsToCheck()
        {
            IList<string> result =new List<string>();
            result.Add(Flooding2DStructureConstants.Boundaries.ELEMENT_NAME);
            result.Add(Flooding2DStructureConstants.Buildings.ELEMENT_NAME);
            result.Add(Flooding2DStructureConstants.Breaklines.ELEMENT_NAME);
            result.Add(Flooding2DStructureConstants.GroundclassAreas.ELEMENT_NAME);
            result.Add(Flooding2DStructureConstants.Measures.ELEMENT_NAME);
            result.Add(Flooding2DStructureConstants.Inlets.ELEMENT_NAME);
            return result;
        }
    }
}
