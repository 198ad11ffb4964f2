namespace FOG.Interfaces
{
	/// <summary>
	/// Direction of dependency between two groups; the explicit values 0 to 2 may be stored, so
	/// keep them fixed.
	/// </summary>
	public enum fogGroupAssociationType
	{
		gatIndependentGroups = 0,
		gatFromGroupDependsOnTo = 1,
		gatToGroupDependsOnFrom = 2,
	}
}
