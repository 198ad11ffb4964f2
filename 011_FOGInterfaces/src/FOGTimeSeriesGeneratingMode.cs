namespace FOG.Interfaces
{
	/// <summary>
	/// Whether generated time series values relate to the base as a ratio or as a difference.
	/// </summary>
	public enum fogTimeSeriesGeneratingMode
	{
		AsRatio,
		AsDifference,
		// other spellings the callers use
		diference = AsDifference,
		matchingByAdding = AsDifference,
		matchingByMultiplying = AsRatio,
	}
}
