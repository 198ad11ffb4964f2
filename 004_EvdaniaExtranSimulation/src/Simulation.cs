/*
 * Declares the contract between a host program and a network flow simulation engine that is loaded
 * at run time. It has three groups of types: enums for element kinds and options, input interfaces
 * that describe network elements and parameter sets, and DTO interfaces through which computed
 * values are read back or adjusted. ExtranFabrik reads a library file name and a type name from
 * application settings, loads that library from the folder of the running assembly, and creates
 * instances of the named type as IExtranSimulation. Fourteen of the Add overloads return a
 * DTO-typed object and four return nothing. Events on the simulation carry ITimeStepEventArgs,
 * whose EventType is an ETimeStep value.
 */
using Evdania.Extran.Database;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Evdania.Extran.Simulation
{
    #region Enum

    /// <summary>
    /// The values are plain ordinals, not flags. Beides is its own value 2; combining Gefaelle |
    /// Froude gives 0 | 1 = 1, which is Froude.
    /// </summary>
    public enum EAbflussGrenzkriterium
    {
        Gefaelle = 0,
        Froude = 1,
        Beides = 2
    }

    public enum EAbwasserbehandlung
    {
        Abflusskonzentration = 0,
        Reduktion = 1
    }

    public enum EAbzweig
    {
        Ueberfluss = 0,
        Abschlag = 1,
        Tabellarisch = 2,
        Wehr = 3
    }

    public enum EAuslasstyp
    {
        Frei = 0,
        Normal = 1,
        Konstant = 2,
        Tide = 3,
        Zeitreihe = 4
    }

    /// <summary>
    /// SCS is the only member and is 0, so a default or unset value of this enum is SCS.
    /// </summary>
    public enum EAussengebietVerfahren
    {
        SCS = 0
    }

    public enum EDrossel
    {
        Funktional = 0,
        Tabellarisch = 1
    }

    public enum EEinheitensystem
    {
        US = 0,
        SI = 1
    }

    /// <summary>
    /// Numbering starts at 1. A default or unassigned field of this type holds 0, which matches no
    /// named member, and Enum.IsDefined returns false for it.
    /// </summary>
    public enum EGrundSeitenauslass
    {
        Seitenauslass = 1,
        Grundauslass = 2
    }

    public enum EKBWert
    {
        Prandtl_Colebrook = 0,
        Manning_Strickler = 1
    }

    public enum EPlanungsstatus
    {
        KeineAngabe = 0,
        Vorhanden = 1,
        Geplant = 2,
        Fiktiv = 3,
        AusserBetrieb = 4,
        Verfuellt = 5
    }

    /// <summary>
    /// Every value is set explicitly and the numbers are not contiguous: 0–27, then 50–69, then
    /// 900–901. Declaration order does not decide any value, so a new member needs a number that no
    /// member uses yet.
    /// </summary>
    public enum EProfiltyp
    {
        Unbekannt = 0,
        // Geschlossene Profile
        Kreis = 1,
        Rechteck = 2,
        Ei = 3,
        MaulUsa = 4,
        Halbschale = 5,
        KreisGestreckt = 6,
        KreisUeberhoeht = 7,
        EiUeberhoeht = 8,
        EiBreit = 9,
        EiGedrueckt = 10,
        Drachen = 11,
        Maul = 12,
        MaulUeberhoeht = 13,
        MaulGedrueckt = 14,
        MaulGestreckt = 15,
        MaulGestaucht = 16,
        Haube = 17,
        Parabel = 18,
        // Offene Profile
        RechteckSohleGeneigt2zu1 = 19,
        RechteckSohleGeneigt1zu1 = 20,
        RechteckSohleGeneigt1zu2 = 21,
        RechteckSohleGeneigtHoriz2B2zu1 = 22,
        RechteckSohleGeneigtHoriz2B1zu1 = 23,
        RechteckSohleGeneigtHoriz2B1zu2 = 24,
        RechteckSohleGeneigtHoriz4B2zu1 = 25,
        RechteckSohleGeneigtHoriz4B1zu1 = 26,
        RechteckSohleGeneigtHoriz4B1zu2 = 27,
        /// <summary>
        /// Trapez and Doppeltrapez are declared before the 50-series but carry 900 and 901. Sorting
        /// or comparing by value puts them after every other member.
        /// </summary>
        Trapez = 900,
        Doppeltrapez = 901,
        /// <summary>
        /// This block runs from 50 to 69. No member has the value 56.
        /// </summary>
        Druckrohrleitung = 50,
        FilledCircular = 51,
        RechteckOffen = 52,
        Dreieck = 53,
        EllipseHorizontal = 54,
        EllipseVertikal = 55,
        Parabolic = 57,
        Power = 58,
        RechteckSpitz = 59,
        RechteckRund = 60,
        ModBasketHandle = 61,
        Hufeisen = 62,
        Gotisch = 63,
        Catenary = 64,
        SemiElliptisch = 65,
        BasketHandle = 66,
        SemiKreis = 67,
        Sonderprofil = 68,
        Grabenprofil = 69
    }

    /// <summary>
    /// The three names and values here match the first three of EProfiltyp. Casting between the two
    /// enums therefore keeps Unbekannt, Kreis and Rechteck. Casting any other EProfiltyp value, for
    /// example Ei (3), gives an unnamed value of this enum.
    /// </summary>
    public enum EProfiltypGS
    {
        Unbekannt = 0,
        Kreis = 1,
        Rechteck = 2
    }

    /// <summary>
    /// Like EGrundSeitenauslass, numbering starts at 1, so the default 0 is not a named pump type.
    /// </summary>
    public enum EPumpentyp
    {
        OffLine = 1,
        OnLineWasserstand = 2,
        OnLineWasserstandKontinuierlich = 3,
        OnLineWasserstandsdifferenz = 4,
        Ideal = 5,
        Control = 6
    }

    public enum ERoutingModell
    {
        ReineTranslation = 0,
        KinematischeWelle = 1,
        DynamischeWelle = 2
    }

    public enum ESchachtoberflaechenberechnung
    {
        Automatisch = 0,
        GlobaleVorgabe = 1,
        IndividuelleVorgabe = 2
    }

    public enum ESchachtueberstauflaeche
    {
        GlobaleVorgabe = 0,
        IndividuelleVorgabe = 1,
        OhneUeberstauflaeche = 2
    }

    /// <summary>
    /// Member suffixes are one higher than their values. Casting the integer 2, for example, gives
    /// SchieberVonOben_3.
    /// </summary>
    public enum ESchieber
    {
        SchieberVonOben_1 = 0,
        SchieberVonOben_2 = 1,
        SchieberVonOben_3 = 2,
        SchieberVonOben_4 = 3,
    }

    public enum ESpeicherschacht
    {
        Funktional = 0,
        Tabellarisch = 1
    }

    /// <summary>
    /// ITimeStepEventArgs.EventType reports which phase raised an event. Each event of
    /// IExtranSimulation has a same-named member here. ReportStep is the one value with no event of
    /// its own in that interface.
    /// </summary>
    public enum ETimeStep
    {
        HotStart = 0,
        GetInflow = 1,
        TimeStep = 2,
        BeforeRoutingStep = 3,
        ReportStep = 4,
        FinishDryWeather = 5,
        Finish = 6,
        Error = 7
    }

    public enum EWehr
    {
        Querwehr = 0,
        Seitenwehr = 1,
        Dreieck = 2,
        Trapez = 3
    }

    public enum EZeitmuster
    {
        Monat = 0,
        Wochentag = 1,
        StundeAmTag = 2,
        StundeAmWochenende = 3
    }

    /// <summary>
    /// Severity falls as the value rises: Fatal is 0 and Info is 3.
    /// </summary>
    public enum ErrorLevel
    {
        Fatal = 0,
        Fehler = 1,
        Warnung = 2,
        Info = 3
    }

    #endregion Enum

    /// <summary>
    /// Refers to the node and the substance by string, not by object reference.
    /// </summary>
    public interface IAbwasserbehandlung
    {
        string Knoten { get; set; }
        EAbwasserbehandlung Typ { get; set; }
        string Stoff { get; set; }
        string Ausdruck { get; set; }
    }

    public interface IAbzweig
    {
        string Name { get; set; }
        EAbzweig Typ { get; set; }
        string Abzweigrohr { get; set; }
        double Sohlhoehe { get; set; }
        double Gelaendehoehe { get; set; }
        double Deckelhoehe { get; set; }
        double? Ueberstauflaeche { get; set; }
        double? Anfangswasserstand { get; set; }
        double? Startdurchfluss { get; set; }
        double? Wehrhoehe { get; set; }
        double? Ueberfallbeiwert { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
    }

    public interface IAuslass
    {
        string Name { get; set; }
        EAuslasstyp Typ { get; set; }
        double Sohlhoehe { get; set; }
        bool Rueckschlagklappe { get; set; }
        double? KonstanterWasserspiegel { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
        List<EvdaniaKeyValuePair<TimeSpan, double>> Zeitreihe { get; set; }
    }

    /// <summary>
    /// INetzobjektDTO is already inherited through IKnotenDTO, so listing it again changes nothing
    /// in C#. The load getters take an integer index and return one value per index.
    /// </summary>
    public interface IAuslassDTO : IKnotenDTO, INetzobjektDTO
    {
        double FrachtMaxGet(int index);

        double FrachtSummeGet(int index);
    }

    /// <summary>
    /// Most members are read-only results. The four Riso members with setters (the two volumes
    /// according to RisoSurf, the remaining volume and the boundary outflow) take values written in
    /// from outside, so they stay unset unless a caller assigns them.
    /// </summary>
    public interface IBilanzDTO
    {
        double AnfangsvolumenSystem { get; }

        double Trockenwetterzuflussvolumen { get; }

        double ExternerZufluss { get; }

        double Oberflaechenzuflussvolumen { get; }

        double Risozuflussvolumen { get; }

        double Risoabflussvolumen { get; }

        double Gesamtabflussvolumen { get; }

        double RisoZuflussvolumenLautRisoSurf { get; set; }

        double RisoAbflussvolumenLautRisoSurf { get; set; }

        double RisoRestvolumen { get; set; }

        double RisoVolumenfehler { get; }

        double RisoAbflussvolumenModellrand { get; set; }

        double AuslassAbflussvolumen { get; }

        double AbflussvolumenUeberSchaechteOhneWasserrueckfuehrung { get; }

        double Restvolumen { get; }

        double Volumenfehler { get; }

        double InternerAbfluss { get; }

        double MinimalerZeitschritt { get; }

        double DurchschnittlicherZeitschritt { get; }

        double MaximalerZeitschritt { get; }

        double DurchschnittIterationen { get; }

        long AnzahlZeitschritte { get; }

        long AnzahlTrockenwetterZeitschritte { get; }

        double AktuelleZeitschrittlaenge { get; }
    }

    /// <summary>
    /// Unlike IBilanzDTO, this per-step view lets a caller set AktuelleZeitschrittlaenge.
    /// AktuelleAustauschlaenge is read-only.
    /// </summary>
    public interface IBilanzZeitschrittDTO
    {
        double Trockenwetterzuflussvolumen { get; }

        double ExternerZufluss { get; }

        double Oberflaechenzuflussvolumen { get; }

        double Gesamtabflussvolumen { get; }

        double InternerAbfluss { get; }

        double AktuelleZeitschrittlaenge { get; set; }

        double AktuelleAustauschlaenge { get; }
    }

    public interface IDrossel
    {
        string Name { get; set; }
        EDrossel Typ { get; set; }
        string SchachtOben { get; set; }
        string SchachtUnten { get; set; }
        double Offset { get; set; }
        bool Rueckschlagklappe { get; set; }
        double? Exponent { get; set; }
        double? Koeffizient { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
        bool TypWasserstand { get; set; }
    }

    /// <summary>
    /// Read through IExtranSimulation.Error. Level uses the ErrorLevel ordering, where a lower
    /// value is more severe.
    /// </summary>
    public interface IErrorDTO
    {
        ErrorLevel Level { get; }

        long Number { get; }

        string Message { get; }
    }

    /// <summary>
    /// Gives access to the single factory instance and creates simulation objects from a library
    /// named in settings. The assembly is loaded once, and each later request creates a new object
    /// from that loaded assembly.
    /// </summary>
    public class ExtranFabrik
    {
        #region Fields

        /// <summary>
        /// Stays null until the first GetFactory call and is then reused for the rest of the
        /// process.
        /// </summary>
        private static ExtranFabrik theFactory = null;

        /// <summary>
        /// Set on the first read of Simulation and never cleared, so the library file is loaded at
        /// most once per factory.
        /// </summary>
        private Assembly dll = null;

        private string dllName;
        private string klassenName;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Copies both names from the application-scoped settings once. Those settings expose only
        /// getters, so the Dll and Klasse setters are the only way to change the names at run time.
        /// </summary>
        private ExtranFabrik()
        {
            dllName = Properties.Settings.Default.ExtranSimulationDll;
            klassenName = Properties.Settings.Default.ExtranSimulationKlasse;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The first call creates the instance and every later call returns that same object.
        /// </summary>
        public static ExtranFabrik GetFactory()
        {
            if (theFactory == null)
                theFactory = new ExtranFabrik();

            return theFactory;
        }

        /// <summary>
        /// Every read calls CreateInstance again, so two reads return two separate simulation
        /// objects that share no state through this property.
        /// </summary>
        public IExtranSimulation Simulation
        {
            get
            {
                if (dll == null)
                {
                    // Takes the folder of the running assembly, so the library is looked up next
                    // to it and not in the current working directory.
                    var directory_path = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
                    // The file name is joined with a backslash. If the file does not exist,
                    // Assembly.LoadFrom throws instead of returning null.
                    dll = Assembly.LoadFrom(directory_path + @"\" + dllName);
                }

                // CreateInstance returns null when the assembly has no type with that full name.
                // The as cast also yields null when the type does not implement IExtranSimulation.
                // In both cases callers receive null rather than an exception.
                return dll.CreateInstance(klassenName) as IExtranSimulation;
            }
        }

        /// <summary>
        /// Changing the name only matters before the first read of Simulation. After that the
        /// already loaded assembly in dll is kept and the new name is ignored.
        /// </summary>
        public string Dll
        {
            get
            {
                return dllName;
            }
            set
            {
                dllName = value;
            }
        }

        /// <summary>
        /// Unlike Dll, a new type name takes effect on the next read of Simulation, because the
        /// instance is created from klassenName on every read.
        /// </summary>
        public string Klasse
        {
            get
            {
                return klassenName;
            }
            set
            {
                klassenName = value;
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// Disposable engine handle. Einheitensystem and PerformanceHinweise have setters only, so
    /// callers cannot read back what they passed. Close and Dispose are declared separately.
    /// </summary>
    public interface IExtranSimulation : IDisposable
    {
        #region Properties

        EEinheitensystem Einheitensystem { set; }

        IBilanzDTO Bilanz { get; }

        IBilanzZeitschrittDTO BilanzZeitschritt { get; }

        IPerformanceHinweise PerformanceHinweise { set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// There are two Init overloads: one takes the basic and the network parameter sets, the
        /// other takes a single parameter set of its own type.
        /// </summary>
        void Init(IParametersatzBasis basisparameter, IParametersatzExtran extranparameter);

        void Init(IParametersatzZebev zebevparameter);

        /// <summary>
        /// Overload choice happens at compile time by the static type of the argument. An IHRegler
        /// or IQRegler held in a variable typed as IRohr goes to Add(IRohr), not to its more
        /// specific overload.
        /// </summary>
        ISchachtDTO Add(ISchacht schacht);

        IRohrDTO Add(IRohr rohr);

        IAuslassDTO Add(IAuslass auslass);

        ISpeicherschachtDTO Add(ISpeicherschacht speicher);

        IWehrDTO Add(IWehr wehr);

        ISchieberDTO Add(ISchieber schieber);

        IPumpeDTO Add(IPumpe pumpe);

        IGrundSeitenauslassDTO Add(IGrundSeitenauslass auslass);

        IDrosselDTO Add(IDrossel drossel);

        IAbzweigDTO Add(IAbzweig abzweig);

        /// <summary>
        /// Chosen over Add(IRohr) only when the argument's static type is IQRegler; the same holds
        /// for Add(IHRegler) below.
        /// </summary>
        IQReglerDTO Add(IQRegler qRegler);

        IHReglerDTO Add(IHRegler hRegler);

        ISchmutzfrachtDTO Add(ISchmutzfracht fracht);

        ISonderprofilDTO Add(ISonderprofil profil);

        /// <summary>
        /// These four overloads register data but return nothing, so the caller gets no object back
        /// for these items.
        /// </summary>
        void Add(IZeitmuster pattern);

        void Add(IKurve kurve);

        void Add(IRegel regel);

        void Add(IAbwasserbehandlung behandlung);

        void Start();

        void PraeSimulation();

        void StepSimulation();

        void StepSimulationRoutingStep();

        void CalcRisoExchangeStep();

        void StepSimulationExecute();

        void PostSimulation();

        void UpdateRoutingTotals();

        void FinishSimulation();

        void Close();

        bool PruefeNetztopologie();

        double GetCourantTime();

        void Validate();

        void Interacting(int withModel);

        #endregion Methods

        #region Events

        /// <summary>
        /// All seven events share TimeStepEventHandler. Handlers can send values back to the engine
        /// through the settable members of ITimeStepEventArgs.
        /// </summary>
        event TimeStepEventHandler TimeStepEvent;

        event TimeStepEventHandler BeforeRoutingStepEvent;

        event TimeStepEventHandler FinishDryWeatherEvent;

        event TimeStepEventHandler FinishEvent;

        event TimeStepEventHandler ErrorEvent;

        event TimeStepEventHandler GetInflowEvent;

        event TimeStepEventHandler HotStartEvent;

        #endregion Events

        IErrorDTO Error { get; }

        /// <summary>
        /// Takes an expression as a string and returns a double. Callers should not rely on how an
        /// expression that cannot be evaluated is handled.
        /// </summary>
        double MatheFunktion(string funktion);
    }

    /// <summary>
    /// Only a message constructor exists, so no inner exception can be attached when wrapping
    /// another failure.
    /// </summary>
    public class ExtranSimulationException : Exception
    {
        #region Constructors

        public ExtranSimulationException(string msg)
            : base(msg)
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// The two end shafts are named by string. Typ uses EGrundSeitenauslass, whose default 0 is not
    /// a named member.
    /// </summary>
    public interface IGrundSeitenauslass
    {
        string Name { get; set; }
        string SchachtOben { get; set; }
        string SchachtUnten { get; set; }
        EGrundSeitenauslass Typ { get; set; }
        double Auslassbeiwert { get; set; }
        double HoeheUnterkante { get; set; }
        bool Rueckschlagklappe { get; set; }
        double? Oeffnungszeit { get; set; }
        EProfiltyp Profiltyp { get; set; }
        double Geometrie1 { get; set; }
        double? Geometrie2 { get; set; }
    }

    /// <summary>
    /// Inherits every member of IRohr, so a controller is described with full pipe data plus a set
    /// point and a rate of change.
    /// </summary>
    public interface IHRegler : IRohr
    {
        double? Sollwert { get; set; }
        double Aenderungsmass { get; set; }
    }

    /// <summary>
    /// Shared result view for links. Durchfluss, Volumen and Status can be written as well as read.
    /// Concentration and load access takes an integer substance index.
    /// </summary>
    public interface IKanteDTO : INetzobjektDTO
    {
        void GetCurrentData();

        double Durchfluss { get; set; }

        double Volumen { get; set; }

        double Status { get; set; }

        double MaximaleGeschwindigkeit { get; }

        double MaximaleFroudeZahl { get; }

        double Geschwindigkeit { get; }

        double WasserstandOben { get; }

        double WasserstandUnten { get; }

        double MaximalerDurchfluss { get; }

        double MaximalerWasserstand { get; }

        double AnzahlZeitkritisch { get; }

        DateTime ZeitpunktMaximaleGeschwindigkeit { get; }

        DateTime ZeitpunktMaximalerDurchfluss { get; }

        double Froude { get; }

        double MaximalerWasserstandOben { get; }

        double MaximalerWasserstandUnten { get; }

        double LaengeSimulation { get; }

        DateTime ZeitpunktMaximalerWasserstandOben { get; }

        DateTime ZeitpunktMaximalerWasserstandUnten { get; }

        double GanglinieDauer { get; }

        double GanglinieVolumen { get; }

        double Auslastung { get; }

        int FlowClass { get; }

        int StabilitaetsIndex { get; }

        void StoffkonzentrationSet(int index, double value);

        double StoffkonzentrationGet(int index);

        double FrachtGet(int index);

        double GetHoeheTeilfuellung(double flaeche);
    }

    /// <summary>
    /// Shared result view for nodes. Concentrations can be set for the external, surface and
    /// dry-weather inflows separately, each by integer index.
    /// </summary>
    public interface IKnotenDTO : INetzobjektDTO
    {
        void GetCurrentData();

        double AktuellerAbfluss { get; }

        double Zufluss { get; }

        double Volumen { get; }

        double Ueberstauflaeche { get; set; }

        double Oberflaeche { get; }

        double AktuellerDurchfluss { get; set; }

        double MaximalerDurchfluss { get; }

        double ExternerZufluss { get; set; }

        double TrockenwetterZufluss { get; set; }

        void StoffkonzentrationSet(int index, double value);

        double StoffkonzentrationGet(int index);

        double StoffkonzentrationMinGet(int index);

        double StoffkonzentrationMaxGet(int index);

        double FrachtGet(int index);

        void ExternGueteKonzentrationSet(int index, double value);

        double Oberflaechenzufluss { get; set; }

        void OberflaecheGueteKonzentrationSet(int index, double value);

        void TrockenwetterGueteKonzentrationSet(int index, double value);

        double UeberstauVolumen { get; set; }

        double MaximalesUeberstauVolumen { get; }

        double MaximalerWasserstand { get; }

        double AnzahlZeitkritisch { get; }

        #region R-Knoten

        bool ExchangeNodeRiso { get; set; }

        /// <summary>
        /// Write-only, like ExchangeNodeRisocanPond below. The balance values for exchange in and
        /// out can only be read.
        /// </summary>
        double ExchangeNodeRisoInflow { set; }

        double ExchangeNodeRisoWaterLevel { get; set; }

        double ExchangeNodeRisoOverflow { get; }

        bool ExchangeNodeRisocanPond { set; }

        double ExchangeNodeRisoBilanzIn { get; }

        double ExchangeNodeRisoBilanzOut { get; }

        #endregion R-Knoten

        DateTime ZeitpunktMaximalerWasserstand { get; }

        DateTime ZeitpunktMaximalerDurchfluss { get; }

        /// <summary>
        /// The property name is spelt ZeitpunkMaximalesUeberstauVolumen, without the t in
        /// Zeitpunkt; callers must use it exactly as written.
        /// </summary>
        DateTime ZeitpunkMaximalesUeberstauVolumen { get; }

        double Einstaudauer { get; }

        double Ueberstaudauer { get; }

        double AbflussvolumenSumme { get; }

        double MaximaleKapazitaet { get; }
    }

    public interface IKurve
    {
        string Name { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
        List<EvdaniaKeyValuePair<TimeSpan, double>> Zeitreihe { get; set; }
    }

    /// <summary>
    /// Common base of the node and link DTOs. Wasserstand can be written through any DTO derived
    /// from this interface.
    /// </summary>
    public interface INetzobjektDTO
    {
        double Wasserstand { get; set; }

        void Validate();
    }

    public interface IOffenesSonderprofilZusatz
    {
        double? UebergangLinks { get; set; }
        double? UebergangRechts { get; set; }
        bool Rauigkeitsansatz { get; set; }
        double? NLinks { get; set; }
        double? NRechts { get; set; }
        double? NKanal { get; set; }
    }

    public interface IParametersatzBasis
    {
        /// <summary>
        /// SimulationZeitschritt is a plain double, while BerichtZeitschritt and the dry-weather
        /// step in IParametersatzExtran are TimeSpans.
        /// </summary>
        DateTime SimulationAnfang { get; set; }
        DateTime SimulationEnde { get; set; }
        double SimulationZeitschritt { get; set; }
        TimeSpan BerichtZeitschritt { get; set; }
    }

    /// <summary>
    /// Holds two separate routing choices: RoutingModell for the main run and TWRoutingModell for
    /// dry weather. Each nullable member may carry no value at all.
    /// </summary>
    public interface IParametersatzExtran
    {
        ERoutingModell RoutingModell { get; set; }
        ESchachtoberflaechenberechnung Schachtoberflaechenberechnung { get; set; }
        ESchachtueberstauflaeche Schachtueberstauflaeche { get; set; }
        double? GlobaleSchachtueberstauflaeche { get; set; }
        double? GlobaleSchachtoberflaeche { get; set; }
        bool Wasserrueckfuehrung { get; set; }
        int MaxEinstauiterationen { get; set; }
        double HoehendifferenzEinstauiteration { get; set; }
        bool TrockenwetterzuflussJa { get; set; }
        bool NurTrockenwetterzufluss { get; set; }
        bool NurTrockenwetterInit { get; set; }
        bool UeberspringeStabilenZustand { get; set; }
        bool VariablerZeitschritt { get; set; }
        double? CourantFaktor { get; set; }
        double? MinimalerZeitschritt { get; set; }
        double? ZeitschrittRohrverlaengerung { get; set; }
        EAbflussGrenzkriterium GrenzabflussKriterium { get; set; }
        bool HotStart { get; set; }
        double? Verdunstungsrate { get; set; }
        double TWMinDurchflussaenderung { get; set; }
        TimeSpan TWZeitschritt { get; set; }
        ERoutingModell TWRoutingModell { get; set; }
        TimeSpan TWVorlauf { get; set; }
        int TWKonstanteZeitschritte { get; set; }
        bool TWIdealePumpen { get; set; }
        bool AnsatzDoppeltrapezSWMM { get; set; }
        double? Mindesthaltungslaenge { get; set; }
        bool PreissmannSlot { get; set; }
        bool DaempfungBeschleunigung { get; set; }
    }

    /// <summary>
    /// Both counts are nullable, so a caller can give only some of them, or none.
    /// </summary>
    public interface IPerformanceHinweise
    {
        bool TesteEindeutigkeit { set; get; }
        int? AnzahlRohre { set; get; }
        int? AnzahlSchaechte { set; get; }
    }

    public interface IPumpe
    {
        string Name { get; set; }
        EPumpentyp Typ { get; set; }
        string SchachtOben { get; set; }
        string SchachtUnten { get; set; }
        string Steuerschacht { get; set; }
        double? Einschalthoehe { get; set; }
        double? Ausschalthoehe { get; set; }
        /// <summary>
        /// There are two separate tables, Tabelle and TabelleRunter, for this pump.
        /// </summary>
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
        List<EvdaniaKeyValuePair<double, double>> TabelleRunter { get; set; }
        bool Anfangsstatus { get; set; }
    }

    /// <summary>
    /// Stage results are queried by integer stage number through StufeDauer and StufeVolumen.
    /// </summary>
    public interface IPumpeDTO : IKanteDTO, INetzobjektDTO
    {
        bool StatusAN { get; set; }

        int Stufe { get; set; }

        double StufeDauer(int stufe);

        double StufeVolumen(int stufe);
    }

    public interface IQRegler : IRohr
    {
        double? MaxRueckfluss { get; set; }
        double? Sollwert { get; set; }
        double Aenderungsmass { get; set; }
    }

    public interface IRegel
    {
        string Name { get; set; }
        double Prioritaet { get; set; }
        string Inhalt { get; set; }
    }

    /// <summary>
    /// Shafts are named by string, not by ISchacht references. Members with only a getter are
    /// supplied by the implementing type and cannot be assigned by the engine through this
    /// interface.
    /// </summary>
    public interface IRohr
    {
        string Name { get; set; }
        string SchachtOben { get; set; }
        double SohlhoeheOben { get; set; }
        string SchachtUnten { get; set; }
        double SohlhoeheUnten { get; set; }
        bool Rauigkeitsansatz { get; set; }
        double Rauigkeitsbeiwert { get; set; }
        double Laenge { get; set; }
        double? Anfangsdurchfluss { get; set; }
        double? MaximalerDurchfluss { get; set; }
        EProfiltyp Profiltyp { get; set; }
        string Sonderprofilbezeichnung { get; set; }
        double Geometrie1 { get; set; }
        double? Geometrie2 { get; set; }
        double? Geometrie3 { get; set; }
        double? Geometrie4 { get; set; }
        int? Anzahl { get; set; }
        double? EintrittsverlustBer { get; }
        double? AustrittsverlustBer { get; }
        bool Individualkonzept { get; }
        double? WandreibungsverlustBer { get; }
        bool Rueckschlagklappe { get; set; }
        double FaktorTauMin { get; }
    }

    public interface IRohrDTO : IKanteDTO, INetzobjektDTO
    {
        double DurchflussVollfuellung { get; }

        double GeschwindigkeitVollfuellung { get; }

        double HoeheVollfuellung { get; }

        double FlaecheVollfuellung { get; }

        double MaximaleBreite { get; }

        double HydraulischerRadius { get; }

        double Gefaelle { get; }

        double Wandschubspannung { get; }

        double AGZ { get; }

        /// <summary>
        /// Takes a profile type and two geometry values, while IRohr describes geometry with up to
        /// four values.
        /// </summary>
        void SetGeometrie(EProfiltyp profil, double geo1, double geo2);
    }

    /// <summary>
    /// Ueberstauflaeche, Oberflaeche and Anfangswasserstand are nullable, so a shaft may leave them
    /// without a value.
    /// </summary>
    public interface ISchacht
    {
        string Name { get; set; }
        double Sohlhoehe { get; set; }
        double Gelaendehoehe { get; set; }
        double Deckelhoehe { get; set; }
        EPlanungsstatus Planungsstatus { get; set; }
        bool DruckdichterDeckel { get; set; }
        double? Ueberstauflaeche { get; set; }
        double? Oberflaeche { get; set; }
        double? Anfangswasserstand { get; set; }
    }

    public interface ISchachtDTO : IKnotenDTO, INetzobjektDTO
    {
        double MaxOverflowRate { get; }

        double TotalFloodVolume { get; }
    }

    public interface ISchieber
    {
        string Name { get; set; }
        ESchieber Typ { get; set; }
        string SchachtOben { get; set; }
        string SchachtUnten { get; set; }
        double Stellung { get; set; }
        double Nulllage { get; set; }
        double MaximaleHubhoehe { get; set; }
        double Verfahrgeschwindigkeit { get; set; }
        bool Rueckschlagklappe { get; set; }
        double HoeheUnterkante { get; set; }
        double Anfangsstellung { get; set; }
        double Auslassbeiwert { get; set; }
        double? Oeffnungszeit { get; set; }
        EProfiltyp Profiltyp { get; set; }
        double Geometrie1 { get; set; }
        double? Geometrie2 { get; set; }
        bool Verluste { get; set; }
    }

    public interface ISchmutzfracht
    {
        string Name { get; set; }
        double Abklingfaktor { get; set; }
        double Grundwasserkonzentration { get; set; }
        double Trockenwetterkonzentration { get; set; }
    }

    public interface ISchmutzfrachtDTO : INetzobjektDTO
    {
        double Trockenwetterzuflussmasse { get; }

        double ExterneZuflussmasse { get; }

        double Oberflaechenabflussmasse { get; }

        double Gesamtabflussmasse { get; }

        double Restmasse { get; }

        double Anfangsmasse { get; }

        double Massenfehler { get; }

        double Ueberstaumasse { get; }

        double Reagiert { get; }
    }

    public interface ISonderprofil
    {
        string Name { get; set; }
        bool Geschlossen { get; set; }
        bool Normiert { get; set; }
        double Profilbreite { get; set; }
        double Profilhoehe { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
    }

    /// <summary>
    /// Each getter except the three maxima takes a water depth y and returns the section value at
    /// that depth.
    /// </summary>
    public interface ISonderprofilDTO
    {
        double GetWidth(double y);

        double GetHydRad(double y);

        double GetArea(double y);

        double GetaMax();

        double GetyFull();

        double GetwMax();
    }

    public interface ISpeicherschacht
    {
        string Name { get; set; }
        ESpeicherschacht Typ { get; set; }
        double Sohlhoehe { get; set; }
        double HoeheVollfuellung { get; set; }
        double? Anfangswasserstand { get; set; }
        double? Ueberstauflaeche { get; set; }
        double? Exponent { get; set; }
        double? Koeffizient { get; set; }
        double? Konstante { get; set; }
        List<EvdaniaKeyValuePair<double, double>> Tabelle { get; set; }
        double? Verdunstungsfaktor { get; set; }
    }

    /// <summary>
    /// GetVolume returns a volume for a given water depth y; MaximalesVolumen is read-only.
    /// </summary>
    public interface ISpeicherschachtDTO : IKnotenDTO, INetzobjektDTO
    {
        double MaximalesVolumen { get; }

        double GetVolume(double y);
    }

    /// <summary>
    /// EventType, Step and Zeit are read-only. Trockenwetterinitialisierung, Stop, DatenGesetzt and
    /// ExternalStep have setters, so a handler can write answers into the same object the engine
    /// passed in.
    /// </summary>
    public interface ITimeStepEventArgs
    {
        #region Properties

        ETimeStep EventType { get; }

        long Step { get; }

        DateTime Zeit { get; }

        bool Trockenwetterinitialisierung { get; set; }

        bool Stop { get; set; }

        bool DatenGesetzt { get; set; }

        double ExternalStep { get; set; }

        #endregion Properties
    }
}
