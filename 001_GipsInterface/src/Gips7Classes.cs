/*
 * Numbers every object class from 0 to 20, and the point, line and area configuration enums take
 * their values from these members. NoOfClasses sits one past the last class. Version is a negative
 * marker outside the class range, and GipsObjekttyp.ToGips7Classes(short) uses it as the lower
 * bound.
 */
using System;

namespace Gips.Interface
{
    public enum Gips7Classes
    {
        KnotenDO              = 0,   //  0
        SchachtDO             = 1,   //  1
        SpeicherschachtDO     = 2,   //  2
        AuslassDO             = 3,   //  3
        KanteDO               = 4,   //  4
        RohrDO                = 5,   //  5
        PumpeDO               = 6,   //  6
        WehrDO                = 7,   //  7
        GrundSeitenauslassDO  = 8,   //  8
        QReglerDO             = 9,   //  9
        HReglerDO             = 10,  //  10
        SchieberDO            = 11,  //  11
        DrosselDO             = 12,  //  12
        FlaecheDO             = 13,  //  13
        RegenschreiberDO      = 14,      //  14
        EinzeleinleiterDO     = 15,     //  15
        AussengebietDO        = 16,    //  16
        Haltungsflaeche       = 17,    //  17
        IsyAnschlusspunktDO   = 18,    //  18
        IsyBauwerkDO          = 19,    //  19
        IsyLeitungDO          = 20,    //  20
        NoOfClasses = 21,
        /// <summary>
        /// Because the short conversion rejects -4 and anything below it, this value never comes
        /// back from that conversion.
        /// </summary>
        Version = -4,
    }
}
