/*
 * Tracks IDs handed out during one run in memory, so repeated IDs within a shared namespace are
 * spotted without querying tables.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;

namespace FOG.Project.Network.Construction.Naming
{
	public class FogUniqueIdCollector : IFogUniqueIdCollector
	{
		private readonly Dictionary<string, HashSet<string>> m_uniqueIdsByElement = new Dictionary<string, HashSet<string>>();

		public FogUniqueIdCollector()
		{
            SharedNamespaceElements = new FogSharedNamespaceElements();
		}

		public IFogSharedNamespaceElements SharedNamespaceElements { get; set; }

		public bool IsAddingUniqueId(IFogElement element, string id)
		{
			HashSet<string> uniqueIds;

            // On first use of any group member, one set is created and stored under every name in
            // the group. With group {A, B}, adding "1" for A returns true, then asking about "1"
            // for B returns false. Names already mapped keep their set, even if
            // SharedNamespaceElements changes later.
            if(!m_uniqueIdsByElement.TryGetValue(element.InternalName, out uniqueIds))
			{
                IEnumerable<string> namespaceGroup = SharedNamespaceElements.GetSharedNamespaceGroup(element);
				uniqueIds = new HashSet<string>();

				foreach(string namespaceElementName in namespaceGroup)
				{
                    m_uniqueIdsByElement[namespaceElementName] = uniqueIds;
				}
            }

			if(uniqueIds.Contains(id))
			{
				return false;	
			}

			uniqueIds.Add(id);

			return true;
		}
	}
}
