namespace FOG.Interfaces
{
	/// <summary>
	/// Stored as a short starting at 1, so a zeroed field matches no member and must not be read as
	/// NoValue.
	/// </summary>
	public enum fogMeasurementTypes : short
	{
		Measured = 1,
		Assigned = 2,
		NoValue = 3	
	}
}
