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
		// other spellings the callers use
		fgltCoincidence = fogEqual,
		BasedOnWholeGeometry = fogEqual,
		SameGeometry = fogEqual,
		EndsSameAsParent = fogEqual,
		fgltEndPoint = fogVertex,
		PolylineStartpoint = fogVertex,
		fogLinkEndPoints = fogVertex,
		FOG_LINK_SEGMENT = fogVertex,
		Vertex = fogVertex,
		fgltMiddlePoint = fogCenterPoint,
		PolylineMidpoint = fogCenterPoint,
		fogLinkOnLine = fogCenterPoint,
		FOG_LINK_POINT = fogCenterPoint,
	}
}
