/*
 * Base for network duplicators that holds the structure and checks a path selection before
 * duplication. Validate requires every manhole and pipe to be backed by a row with an ID and a
 * shape, and every pipe to also carry from- and to-manhole IDs. The first failed check throws
 * InvalidOperationException; empty manhole and pipe lists pass.
 */
using System.Linq;

using FOG.Common;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Network.Duplication
{
	public abstract class FogAbstractNetworkDuplicator
	{
		public IFogStructure Structure { get; set; }

		protected void Validate(IFogNetworkPath pathSelection)
		{
			// This check runs first so the later lambdas can cast to IFogRowAssociated and read
			// Row without failing. The same holds for the pipe check below. If these checks were
			// reordered, the later messages would be replaced by cast or null errors.
			if(pathSelection.Manholes.Any(manhole => !(manhole is IFogRowAssociated) || ((IFogRowAssociated)manhole).Row == null))
			{
				throw new System.InvalidOperationException("At least one manhole in selection is not associted with feature data");
			}
			if(pathSelection.Manholes.Any(manhole => ((IFogRowAssociated)manhole).Row[StructureConstants.Manholes.MANHOLE_ID] == null))
			{
				throw new System.InvalidOperationException(Resources.AT_LEAST_ONE_MANHOLE_IN_SELECTION_HAS_NO_ID);
			}
			if(pathSelection.Manholes.Any(manhole => ((IFogRowAssociated)manhole).Row.Shape == null))
			{
				throw new System.InvalidOperationException(Resources.AT_LEAST_ONE_MANHOLE_IN_SELECTION_HAS_NO_SHAPE);
			}

			if(pathSelection.Pipes.Any(pipe => !(pipe is IFogRowAssociated) || ((IFogRowAssociated)pipe).Row == null))
			{
				throw new System.InvalidOperationException("At least one pipe in selection is not associtaed with feature data");
			}
			if(pathSelection.Pipes.Any(pipe => ((IFogRowAssociated)pipe).Row[StructureConstants.Pipes.PIPE_ID] == null))
			{
				throw new System.InvalidOperationException(Resources.AT_LEAST_ONE_PIPE_IN_SELECTION_HAS_NO_ID);
			}
			if(pathSelection.Pipes.Any(pipe => ((IFogRowAssociated)pipe).Row[StructureConstants.Pipes.FROM_MANHOLE_ID] == null ||
				((IFogRowAssociated)pipe).Row[StructureConstants.Pipes.TO_MANHOLE_ID] == null))
			{
				throw new System.InvalidOperationException("At least one pipe in selection has no from/to manhole ID");
			}

			if(pathSelection.Pipes.Any(pipe => ((IFogRowAssociated)pipe).Row.Shape == null))
			{
				throw new System.InvalidOperationException(Resources.AT_LEAST_ONE_PIPE_IN_SELECTION_HAS_NO_SHAPE);
			}
		}
	}
}
