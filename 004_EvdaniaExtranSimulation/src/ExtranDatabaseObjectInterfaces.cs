using System;
using System.Collections.Generic;

namespace Evdania.Extran.Simulation
{
    /// <summary>
    /// Signature of the callback fired at each simulation time step; handlers receive the step's
    /// data through ITimeStepEventArgs.
    /// </summary>
    public delegate void TimeStepEventHandler(ITimeStepEventArgs args);
    /// <summary>
    /// Fasst die wichtigsten gemeinsamen Eigenschaften Aller Wehrobjekte zusammen.
    /// </summary>
    public interface IWehr
    {
        string Name { get; set; }

        EWehr Typ { get; set; }

        string SchachtOben { get; set; }

        string SchachtUnten { get; set; }

        double Schwellenhoehe { get; set; }

        double Ueberfallbeiwert { get; set; }

        bool Rueckschlagklappe { get; set; }

        double? EndCon { get; set; }

        double? SeitenUeberfallbeiwert { get; set; }

        double Geometrie1 { get; set; }

        /// <summary>
        /// Geometrie2 to Geometrie4 are optional, while Geometrie1 always holds a value.
        /// </summary>
        double? Geometrie2 { get; set; }

        double? Geometrie3 { get; set; }

        double? Geometrie4 { get; set; }

        bool Verfahrbar { get; set; }

        /// <summary>
        /// Nullable, so a weir may carry no initial position even when Verfahrbar is true; readers
        /// must handle null.
        /// </summary>
        double? Anfangsstellung { get; set; }

        double? Verfahrgeschwindigkeit { get; set; }

        bool Ereignisbilanzierung { get; set; }

        double EreignisGrenzwertEnde { get; set; }

        double EreignisGrenzwertAnfang { get; set; }

        double EreignisTrenndauer { get; set; }
    }

    /// <summary>
    /// Data Transfer Object Interface für Wehre.
    /// </summary>
    public interface IWehrDTO : IKanteDTO, INetzobjektDTO
    {
        /// <summary>
        /// Stellung des Wehrs.
        /// </summary>
        double Stellung { get ; set; }
    }
    /// <summary>
    /// Fasst die wichtigsten gemeinsamen Eigenschaften Aller Zeitmusterobjekte zusammen.
    /// </summary>
    public interface IZeitmuster
    {
        string Name { get; set ; }
        EZeitmuster Typ { get; set ; }
        /// <summary>
        /// The interface does not keep this list non-null or non-empty, so callers must check both.
        /// </summary>
        List<double> Faktor { get; set ; }
    }
}
