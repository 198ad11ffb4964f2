/*
 * Surface kinds numbered 0 to 4 in declaration order.
 */
namespace Gips.Interface
{
    public enum EFlaechentyp
    {
        Gebaeudeflaeche = 0,
        Strassenflaeche,
        Gruenflaeche,
        Gewaesserflaeche,
        OhneGeometrie,
    }
}
