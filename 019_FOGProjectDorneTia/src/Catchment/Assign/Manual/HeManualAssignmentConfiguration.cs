/*
 * Loading runs three steps in a fixed order: connection points first, then catchments, then areas.
 * Subclasses supply each step.
 */
using FOG.Project.Catchment.Assignment.Manual;

namespace FOG.Project.DorneTia.Catchment.Assign.Manual
{
	/// <summary>
	/// Provides the configuration of the various applicable targets.
	/// </summary>
	public abstract class HeManualAssignmentConfiguration : FogManualAssignmentConfiguration
	{
		public override void Load()
		{
			InitializeConnectionPointAssignments();
			InitializeCatchmentAssignments();
			InitializeAreaAssignments();
		}
		
		protected abstract void InitializeAreaAssignments();

		protected abstract void InitializeCatchmentAssignments();

		protected abstract void InitializeConnectionPointAssignments();
	}
}
