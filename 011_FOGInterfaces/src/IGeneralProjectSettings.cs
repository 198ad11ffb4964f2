namespace FOG.Interfaces
{
	/// <summary>
	/// Project-wide settings: level precision and whether catchments are assigned right after
	/// creation.
	/// </summary>
	public interface IGeneralProjectSettings: IFogSettings
	{
		int NetworkLevelPrecision { get; set; }

		bool AutoAssignCatchmentsAfterCreating { get; set; }

        /// <summary>
        /// Largest distance at which new areas are assigned automatically.
        /// </summary>
        double AutoAssignDistance { get; set; }
	}
}
