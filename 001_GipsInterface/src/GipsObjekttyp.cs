/*
 * Maps between the general class enum Gips7Classes and the point- and line-specific enums, and
 * sorts a class into point, node or line. Each mapping is an explicit switch that returns null for
 * any class outside the target subset, so a caller tests membership by comparing the result with
 * null. IsPoint, IsNode, IsLine and IsKante are built on that test. The short overload turns a raw
 * number into a Gips7Classes after range checks and gives null for the values it rejects. All
 * members are static and hold no state.
 */
using System;

namespace Gips.Interface
{
    /// <summary>
    /// Konvertierung von <see cref="EPointConfigObjekttyp"/> zu <see cref="Gips7Classes"/>
    /// und umgekehrt
    /// </summary>
    public class GipsObjekttyp
    {
        /// <summary>
        /// Konvertiert <see cref="Gips7Classes"/> zu <see cref="EPointConfigObjekttyp"/>
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public EPointConfigObjekttyp? ToPointConfigObjekttyp(Gips7Classes objekttyp)
        {
            // Nine point classes map to the point member of the same name. The line classes,
            // FlaecheDO, Haltungsflaeche, NoOfClasses and Version fall through to default and give
            // null.
            switch (objekttyp)
            {
                case Gips7Classes.KnotenDO:
                    return EPointConfigObjekttyp.KnotenDO;
                case Gips7Classes.SchachtDO:
                    return EPointConfigObjekttyp.SchachtDO;
                case Gips7Classes.SpeicherschachtDO:
                    return EPointConfigObjekttyp.SpeicherschachtDO;
                case Gips7Classes.AuslassDO:
                    return EPointConfigObjekttyp.AuslassDO;
                case Gips7Classes.RegenschreiberDO:
                    return EPointConfigObjekttyp.RegenschreiberDO;
                case Gips7Classes.AussengebietDO:
                    return EPointConfigObjekttyp.AussengebietDO;
                case Gips7Classes.EinzeleinleiterDO:
                    return EPointConfigObjekttyp.EinzeleinleiterDO;
                case Gips7Classes.IsyAnschlusspunktDO:
                    return EPointConfigObjekttyp.IsyAnschlusspunktDO;
                case Gips7Classes.IsyBauwerkDO:
                    return EPointConfigObjekttyp.IsyBauwerkDO;
                // Null signals that the class has no point counterpart, and IsPoint and IsNode
                // rely on it.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Konvertiert <see cref="EPointConfigObjekttyp"/> zu <see cref="Gips7Classes"/>
        /// </summary>
        /// <param name="pointtyp"></param>
        /// <returns></returns>
        static public Gips7Classes? ToGips7Classes(EPointConfigObjekttyp pointtyp)
        {
            // Reverse of ToPointConfigObjekttyp. Every named point member has a case, so default
            // is reached only by a point value cast from a number outside those nine.
            switch (pointtyp)
            {
                case EPointConfigObjekttyp.KnotenDO:
                    return Gips7Classes.KnotenDO;
                case EPointConfigObjekttyp.SchachtDO:
                    return Gips7Classes.SchachtDO;
                case EPointConfigObjekttyp.SpeicherschachtDO:
                    return Gips7Classes.SpeicherschachtDO;
                case EPointConfigObjekttyp.AuslassDO:
                    return Gips7Classes.AuslassDO;
                case EPointConfigObjekttyp.RegenschreiberDO:
                    return Gips7Classes.RegenschreiberDO;
                case EPointConfigObjekttyp.AussengebietDO:
                    return Gips7Classes.AussengebietDO;
                case EPointConfigObjekttyp.EinzeleinleiterDO:
                    return Gips7Classes.EinzeleinleiterDO;
                case EPointConfigObjekttyp.IsyAnschlusspunktDO:
                    return Gips7Classes.IsyAnschlusspunktDO;
                case EPointConfigObjekttyp.IsyBauwerkDO:
                    return Gips7Classes.IsyBauwerkDO;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Prüft, ob der Objekttyp einem Knotentyp entspricht
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public bool IsNode(Gips7Classes objekttyp)
        {
            // RegenschreiberDO maps to a point type but is excluded here, so IsNode is IsPoint
            // minus this one class. For example, SchachtDO gives true, while RegenschreiberDO and
            // RohrDO give false.
            if (objekttyp == Gips7Classes.RegenschreiberDO )
            {
                return false;
            }
            return ToPointConfigObjekttyp(objekttyp) != null;
        }

        /// <summary>
        /// Prüft, ob der Objekttyp einem Punkt-Objekttypen entspricht
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public bool IsPoint(Gips7Classes objekttyp)
        {
            // A class counts as a point exactly when it has a point-enum counterpart, so
            // RegenschreiberDO is a point but not a node.
            return ToPointConfigObjekttyp(objekttyp) != null;
        }

        /// <summary>
        /// Konvertiert <see cref="Gips7Classes"/> zu <see cref="ELineConfigObjekttyp"/>
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public ELineConfigObjekttyp? ToLineConfigObjekttyp(Gips7Classes objekttyp)
        {
            // Ten line classes, with values 4 through 12 and 20, map to the line member of the
            // same name. FlaecheDO, Haltungsflaeche and all point classes give null.
            switch (objekttyp)
            {
                case Gips7Classes.KanteDO:
                    return ELineConfigObjekttyp.KanteDO;
                case Gips7Classes.RohrDO:
                    return ELineConfigObjekttyp.RohrDO;
                case Gips7Classes.PumpeDO:
                    return ELineConfigObjekttyp.PumpeDO;
                case Gips7Classes.WehrDO:
                    return ELineConfigObjekttyp.WehrDO;
                case Gips7Classes.GrundSeitenauslassDO:
                    return ELineConfigObjekttyp.GrundSeitenauslassDO;
                case Gips7Classes.SchieberDO:
                    return ELineConfigObjekttyp.SchieberDO;
                case Gips7Classes.DrosselDO:
                    return ELineConfigObjekttyp.DrosselDO;
                case Gips7Classes.HReglerDO:
                    return ELineConfigObjekttyp.HReglerDO;
                case Gips7Classes.QReglerDO:
                    return ELineConfigObjekttyp.QReglerDO;
                case Gips7Classes.IsyLeitungDO:
                    return ELineConfigObjekttyp.IsyLeitungDO;
                default:
                    // Null marks a class that is not a line, and IsLine and IsKante depend on it.
                    return null;
            }
        }

        /// <summary>
        /// Konvertiert <see cref="ELineConfigObjekttyp"/> zu <see cref="Gips7Classes"/>
        /// </summary>
        /// <param name="linetyp"></param>
        /// <returns></returns>
        static public Gips7Classes? ToGips7Classes(ELineConfigObjekttyp linetyp)
        {
            // Reverse of ToLineConfigObjekttyp. The default branch is reached only by a number
            // cast into the line enum that matches none of its ten members.
            switch (linetyp)
            {
                case ELineConfigObjekttyp.KanteDO:
                    return Gips7Classes.KanteDO;
                case ELineConfigObjekttyp.RohrDO:
                    return Gips7Classes.RohrDO;
                case ELineConfigObjekttyp.PumpeDO:
                    return Gips7Classes.PumpeDO;
                case ELineConfigObjekttyp.WehrDO:
                    return Gips7Classes.WehrDO;
                case ELineConfigObjekttyp.GrundSeitenauslassDO:
                    return Gips7Classes.GrundSeitenauslassDO;
                case ELineConfigObjekttyp.SchieberDO:
                    return Gips7Classes.SchieberDO;
                case ELineConfigObjekttyp.DrosselDO:
                    return Gips7Classes.DrosselDO;
                case ELineConfigObjekttyp.HReglerDO:
                    return Gips7Classes.HReglerDO;
                case ELineConfigObjekttyp.QReglerDO:
                    return Gips7Classes.QReglerDO;
                case ELineConfigObjekttyp.IsyLeitungDO:
                    return Gips7Classes.IsyLeitungDO;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Prüft, ob der Objekttyp einem Linien-Objekttypen entspricht
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public bool IsLine(Gips7Classes objekttyp)
        {
            return ToLineConfigObjekttyp(objekttyp) != null;
        }

        /// <summary>
        /// Prüft, ob der Objekttyp einem Linien-Objekttypen entspricht
        /// </summary>
        /// <param name="objekttyp"></param>
        /// <returns></returns>
        static public bool IsKante(Gips7Classes objekttyp)
        {
            // Runs the same test as IsLine, so both return true for the same ten classes.
            return ToLineConfigObjekttyp(objekttyp) != null;
        }


        /// <summary>
        /// Konvertiert eine Zahl in <see cref="Gips7Classes"/>
        /// </summary>
        /// <param name="gipsNo"></param>
        /// <returns></returns>
        static public Gips7Classes? ToGips7Classes(short gipsNo)
        {
            // -1 is checked first and yields null before the range check runs.
            if (gipsNo == -1)
            {
                return null;
            }

            // Accepts values above Version (-4) up to and including NoOfClasses (21). For example,
            // 5 passes and becomes RohrDO, while 22 and -4 give null; -3 and -2 also pass this
            // check.
            if ( (gipsNo <= (short) Gips7Classes.Version) || 
                 (gipsNo > (short) Gips7Classes.NoOfClasses))
            {
                return null;
            }

            try
            {
                // The cast keeps any number that got through the range check as it is, so 21 comes
                // back as NoOfClasses and not as null.
                return (Gips7Classes)gipsNo;
            }
            catch (Exception)
            {
                return null;
            }
        }


    }
}
