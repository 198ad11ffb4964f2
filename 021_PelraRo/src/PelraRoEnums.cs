/*
 * Selection values: RegenVerteilungsArt, DatenTyp, MengeVerfahren and EulerTyp start at 1, while
 * RegenMenge and the internal NZeitraum start at 0.
 */
using System.Windows.Forms;

namespace PelraRo
{
    public enum RegenVerteilungsArt
    {        
        Leer = 1,
        DVWK = 2,
        Konst = 3,
        Std = 4,
        Block = 5,
        Euler1 = 6,
        Euler2 = 7
    };

    enum NZeitraum
    {
        Stund,
        Tag,
        Woche,
        Monat,
        Jahr
    };

    public enum RegenMenge
    {
        Kostra = 0,
        Zeitbeiwert
    };

    public enum DatenTyp
    {
        Kostra = 1,
        Direkteingabe
    };

    public enum MengeVerfahren
    {
        Kostra = 1,
        Reinhold
    };

    public enum EulerTyp
    {
        Euler1 = 1,
        Euler2
    };
}
