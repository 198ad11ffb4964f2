/*
 * Two short-backed options for a quick intersection: which attributes to carry over (all, or only
 * the object id) and which geometry to produce (the input's kind, lines or points). Each enum's
 * zero member is its default value, so an option left unset means all attributes and the input's
 * geometry.
 */
namespace FOG.Interfaces
{
    public enum QuickIntersectionAttributes : short
    {
        All = 0,
        OnlyOid = 1,
        // other spellings the callers use
        AllAttributes = All,
        ALL = All,
        CombineFields = All,
        BothClassesAttributes = All,
        NoAttributes = OnlyOid,
        OnlyFid = OnlyOid,
        OnlyFeatureIds = OnlyOid,
        ONLY_FID = OnlyOid,
        MaximalAttributes = All,
        SmallClassAttributes = All,
    }

    public enum QuickIntersectionOutputGeometry : short
    {
        SameAsInput = 0,
        Lines = 1,
        Points = 2,
        // other spellings the callers use
        Input = SameAsInput,
        InputFeatures = SameAsInput,
        ContainerGeometry = SameAsInput,
        Polygons = SameAsInput,
        PolygonType = SameAsInput,
        Line = Lines,
        IntersectionGeometryWithFullCoincidences = Lines,
        Point = Points,
    }
}
