/*
 * Keeps suggested manholes both in a list, which preserves insertion order, and in a spatial index
 * used to find the neighbours of a point.
 */
using System.Collections.Generic;
using FOG.Common;
using FOG.Common.Utilities;

namespace FOG.Project.Network.MissingManholes
{
	class MissingManholesRepository
	{
		public MissingManholesRepository()
		{
			MissingManholes = new List<MissingManhole>();
			MissingManholesIndex = new SimpleSpatialIndex<MissingManhole>();
		}

		private SimpleSpatialIndex<MissingManhole> MissingManholesIndex { get; set; }

		public IList<MissingManhole> MissingManholes { get; private set; }
		public double ManholeTolerance { get; set; }

		public void Add(MissingManhole manhole)
		{
			MissingManholesIndex.AddGeometry(manhole);
			MissingManholes.Add(manhole);
		}

		public IEnumerable<MissingManhole> FindAllNewManholesNearby(MissingManhole manhole)
		{
			foreach (MissingManhole registeredManhole in MissingManholesIndex.GetPotentiallyIntersectingGeometries(manhole.Location))
			{
				// Index hits are only candidates. A manhole counts as nearby when its exact
				// distance is strictly below the tolerance, so with the default tolerance of 0
				// none qualify.
				if (registeredManhole.Distance(manhole) < ManholeTolerance)
				{
					yield return registeredManhole;
				}
			}
		}
	}
}
