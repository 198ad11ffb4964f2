/*
 * Holds the analysis outcome: the manholes to create and the pipes to update, keyed by pipe OID.
 */
using System.Collections.Generic;

namespace FOG.Project.Network.MissingManholes
{
	class MissingManholesNetworkRepairing
	{
		public MissingManholesNetworkRepairing()
		{
			MissingManholes = new List<MissingManhole>();
			PipesMissingManholesByOid = new Dictionary<int, PipeWithMissingManholes>();
			TooShortPipesCount = 0;
		}

		public int TooShortPipesCount { get; set; }

		public void AddDamagedPipe(PipeWithMissingManholes pipe)
		{
			// Dictionary.Add throws when a pipe with the same OID is added twice.
			PipesMissingManholesByOid.Add(pipe.OID, pipe);
		}
		public IList<MissingManhole> MissingManholes { get; private set; }
		public IDictionary<int, PipeWithMissingManholes> PipesMissingManholesByOid { get; private set; }
		public bool NeedToRepair { get { return MissingManholes.Count > 0; } }
	}
}
