/*
 * How two geometries are linked: not at all, by equal geometry, at a vertex or at a center point,
 * numbered 0 to 3 in declaration order. Aliases from several project types map onto these four, so
 * a value alone does not show which spelling a caller used.
 */
namespace FOG.Interfaces
{ 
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
		// spellings of the EPANET project type
		Point_To_Point = fogEqual,
		SNAP_TO = fogEqual,
		Shallow = fogEqual,
		LinkOneToManyWithRestriction = fogEqual,
		Line_To_Point_Manipulate_Line = fogVertex,
		DERIVED = fogCenterPoint,
		Length = fogCenterPoint,
		// spellings of the HystemExtran project type
		FOG_LINK_RELATED = fogNone,
		Simple = fogEqual,
		Nearest = fogVertex,
		Intersect = fogCenterPoint,
	}
}
