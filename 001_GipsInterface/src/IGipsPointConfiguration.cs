using System;

namespace Gips.Interface
{
    /// <summary>
    /// Kapselt die Konfiguration der Punkt-Darstellung aus <see cref="GipsCodeData"/> 
    /// und übernimmt diese Werte in das <see cref="IGipsPoint"/>
    /// </summary>
    public interface IGipsPointConfiguration : IGipsObjectConfiguration
    {
        #region Properties
        /// <summary>
        /// <see cref="EGipsPointConfigurationType"/> für diesen Punkt 
        /// </summary>
        EGipsPointConfigurationType Type { get; set; }

        /// <summary>
        /// Name des Blocks zur Konfiguration von <see cref="EGipsPointConfigurationType.Block"/>
        /// </summary>
        string BlockName { get; set; }  

        /// <summary>
        /// <see cref="EPointConfigObjekttyp"/>
        /// </summary>
        EPointConfigObjekttyp PointObjekttyp { get; set; }

        /// <summary>
        /// Ob der Punkt eine Fahne haben soll ?
        /// </summary>
        bool Fahne { get; set; }

        /// <summary>
        /// Der Faktor auf die Durchmesser von Einzeleinleiter & Regenschreiber in <see cref=" GipsCodeData.fFaktorDurchmesser"/> gibt den Faktor an.
        /// Normaler Wert ist 1. Ich habe auch Punkte, die viel zu groß sind. Die sollten dann 0,01 als Wert aufweisen.
        /// </summary>
        double? FaktorDurchmesser { get; set; }

        /// <summary>
        /// Ob die Blockdarstellung ausgerichtet wird ?
        /// </summary>
        bool Ausrichten { get; set; }

        /// <summary>
        /// Winkel der Aussenlinie in 90-Grad-Schritten
        /// </summary>
        int? Winkel { get; set; }

        /// <summary>
        /// Aussenlinie in 90-Grad-Schritten angeben
        /// </summary>
        double? Angle { get; set; }
        #endregion
    }

}
