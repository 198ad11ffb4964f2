/*
 * Keeps groups of element internal names that share one ID namespace, and returns the group an
 * element belongs to or a group of just its own name.
 */
using FOG.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FOG.Project.Network.Construction.Naming
{
	public class FogSharedNamespaceElements : IFogSharedNamespaceElements
	{
		private readonly List<HashSet<string>> m_sharedNamespaceElements = new List<HashSet<string>>();

		public void Add(params string[] internalElementNamesofSingleNamespace)
		{
			m_sharedNamespaceElements.Add(new HashSet<string>(internalElementNamesofSingleNamespace));
		}

		public IEnumerable<string> GetSharedNamespaceGroup(IFogElement element)
		{
			// If a name was added to several groups, the first group added wins; the returned
			// sequence is the stored set itself.
			IEnumerable<string> result = m_sharedNamespaceElements.FirstOrDefault((HashSet<string> elements) => elements.Contains(element.InternalName));

			if (result == null)
			{
				result = new[] { element.InternalName };
			}

			return result;
		}
	}
}
