/*
 * Subset of Gips7Classes for point objects. Each value is copied from its Gips7Classes
 * counterpart, so the numbers 0–3, 14–16, 18 and 19 match and a cast between the enums keeps the
 * class.
 */
namespace Gips.Interface
{
    public enum EPointConfigObjekttyp
    {
        KnotenDO = (short)Gips7Classes.KnotenDO,            //  0
        SchachtDO = (short)Gips7Classes.SchachtDO,          //  1
        SpeicherschachtDO = (short)Gips7Classes.SpeicherschachtDO,  //  2
        AuslassDO = (short)Gips7Classes.AuslassDO,          //  3
        RegenschreiberDO = (short)Gips7Classes.RegenschreiberDO,    //  14
        EinzeleinleiterDO = (short)Gips7Classes.EinzeleinleiterDO,  //  15
        AussengebietDO = (short)Gips7Classes.AussengebietDO,        //  16
        IsyAnschlusspunktDO = (short)Gips7Classes.IsyAnschlusspunktDO,  //  18
        IsyBauwerkDO = (short)Gips7Classes.IsyBauwerkDO,                //  19
    }
}
