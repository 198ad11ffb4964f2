namespace FOG.Project.DorneTia.Catchment
{
	using Assign;

	using FOG.Project.Catchment;
	using FOG.Project.DorneTia.Properties;

	/// <summary>
	/// Updates newly created catchments in the database
	/// </summary>
	public abstract class EditedCatchmentsUpdater : EditedRunoffAreasUpdater<FogCatchmentDescription>
	{
		/// <summary>
		/// Default initialization
		/// </summary>
		protected EditedCatchmentsUpdater() {
			// Only the progress message differs from the generic runoff area updater.
			this.OperationMessage = Resources.MESSAGE_CATCHMENT_STORING_PROGRESS;
		}
	}
}
