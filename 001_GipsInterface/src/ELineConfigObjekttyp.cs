/*
 * Subset of Gips7Classes that can carry a line configuration. Each member takes its number from
 * the matching Gips7Classes member through a short cast, so the values stay aligned and a cast
 * between the two enums keeps the class.
 */
namespace Gips.Interface
{
    public enum ELineConfigObjekttyp
    {
        KanteDO           = (short) Gips7Classes.KanteDO,            //  4
        RohrDO            = (short) Gips7Classes.RohrDO,             //  5
        PumpeDO           = (short) Gips7Classes.PumpeDO,            //  6
        WehrDO            = (short) Gips7Classes.WehrDO,            //  7
        GrundSeitenauslassDO = (short) Gips7Classes.GrundSeitenauslassDO,          //  8
        QReglerDO         = (short) Gips7Classes.QReglerDO,          //  9
        HReglerDO         = (short) Gips7Classes.HReglerDO,          //  10
        SchieberDO        = (short) Gips7Classes.SchieberDO,         //  11
        DrosselDO         = (short) Gips7Classes.DrosselDO,          //  12
        /// <summary>
        /// IsyLeitungDO jumps to 20, so the values here run 4 to 12 and then 20, not contiguously.
        /// </summary>
        IsyLeitungDO      = (short) Gips7Classes.IsyLeitungDO,       //  20
    }
}
