/*
 * Ways a slope value is given: per mille, percent, or one-to-n ratio.
 */
namespace Gips.Interface
{
    public enum EGipsGefaelleAngabe
    {
        Promille = 0,
        Prozent = 1,
        EinsZuN = 2,
    }
}
