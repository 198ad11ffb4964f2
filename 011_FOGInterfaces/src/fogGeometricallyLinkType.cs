namespace FOG.Interfaces
{ 
	/// <summary>
	/// How one geometry is tied to another; fogNone is first and so is the default value (0).
	/// </summary>
	public enum fogGeometricallyLinkType
	{
		fogNone,
		fogEqual,
		fogVertex,
		fogCenterPoint,
	}
}
