/*
 * Enumerable, indexed list of the pipes in one parent manhole; pipes can be added as objects or as
 * an ID and an angle, copied from another array, cleared, or checked by pipe ID.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
	public interface IPipeInManholeArray : IEnumerable<IPipeInManholeObject>
	{
		IManholeObject ParentManhole { get; }

		int Count { get; }

		IPipeInManholeObject this[int index] { get; }

		void Add(IPipeInManholeObject pipeInManhole);

		void Add(string pipeId, double angle);

		void CopyFrom(IPipeInManholeArray otherArray);

		void Clear();

		bool ContainsPipeId(string pipeId);
	}
}
