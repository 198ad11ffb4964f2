namespace FOG.Interfaces
{
	/// <summary>
	/// Stored as a short; asNone (0) is the default, meaning no editing is applied.
	/// </summary>
	public enum tsEditingType : short
	{
		asNone,
		asCoefficient,
		asValue,
		// other spellings the callers use
		noMask = asNone,
		EdViewOnly = asNone,
		nodeMask = asCoefficient,
		tagMask = asValue,
		FullTabDataCombination = asValue,
		EdEditable = asValue,
		// pattern series of multipliers, kept and drawn per time step
		Generator = asCoefficient,
		tsEditingExtended = asCoefficient,
	}
}
