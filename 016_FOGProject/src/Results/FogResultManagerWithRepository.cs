/*
 * Passes the project to FogResultManager<T> and declares no members of its own.
 */
using FOG.Interfaces;

namespace FOG.Project.Results
{
	public abstract class FogResultManagerWithRepository<T> : FogResultManager<T> where T: IFogResultName
	{
		protected FogResultManagerWithRepository(ICalveNia project)
			: base(project)
		{
		}
	}
}
