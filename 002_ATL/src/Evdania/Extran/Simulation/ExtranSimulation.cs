namespace Evdania.Extran.Simulation
{
    using System;

    public partial class Simulation : IDisposable
    {
        #region Events
        /// <summary>
        /// Hinzufuegen einer Abwasserbehandlung
        /// </summary>
        /// <param name="behandlung">Abwasserbehandlung</param>
        public virtual void Add(IAbwasserbehandlung behandlung)
        {
            AddAbwasserbehandlung(behandlung);
        }

        /// <summary>
        /// Hinzufuegen einer Kurve
        /// </summary>
        /// <param name="kurve">Kurve</param>
        public virtual void Add(IKurve kurve)
        {
            AddKurve(kurve);
        }

        /// <summary>
        /// Hinzufügen einer Regel.
        /// </summary>
        /// <param name="regel">Regel</param>
        public virtual void Add(IRegel regel)
        {
            AddRegel(regel);
        }

        /// <summary>
        /// Hinzufuegen einer Zeitmuster
        /// </summary>
        /// <param name="pattern">Zeitmuster</param>
        public virtual void Add(IZeitmuster pattern)
        {
            AddZeitmuster(pattern);
        }

        /// <summary>
        /// Erzeugen eines Sonderprofilobjektes.
        /// </summary>
        /// <param name="profil">Sonderprofil</param>
        /// <returns>Referenz auf das Sonderprofil im Netz</returns>
        public virtual ISonderprofilDTO Add(ISonderprofil profil)
        {
            ISonderprofilDTO profilDto;
            IOffenesSonderprofilZusatz offenesProfil = null;
            // Profiles that carry the open-profile addition are added as open profiles; all others
            // are added as closed.
            if ((offenesProfil = profil as IOffenesSonderprofilZusatz) != null)
            {
                profilDto = AddOffenesProfil(profil);
            }
            else
            {
                profilDto = AddGeschlossenesProfil(profil);
            }
            return profilDto;
        }
        /// <summary>
        /// Einfügen eines Hochpunktreglers.
        /// </summary>
        /// <param name="rohr">Reglerdaten</param>
        /// <returns>DTO für den Hochpunktregler</returns>
        public virtual IHReglerDTO Add(IHRegler rohr)
        {
            IHReglerDTO reglerDto = AddHRegler(rohr);
            return reglerDto;
        }
        /// <summary>
        /// Einfügen eines Zuflussreglers.
        /// </summary>
        /// <param name="rohr">Zuflussregler</param>
        /// <returns>DTO für den Zuflussregler</returns>
        public virtual IQReglerDTO Add(IQRegler rohr)
        {
            IQReglerDTO reglerDto = AddQRegler(rohr);
            return reglerDto;
        }
        /// <summary>
        /// Einfügen einer Schmutzfracht.
        /// </summary>
        /// <param name="fracht">Schmutzfracht</param>
        /// <returns>DTO für die Schmutzfracht</returns>
        public virtual ISchmutzfrachtDTO Add(ISchmutzfracht fracht)
        {
            ISchmutzfrachtDTO frachtDto = AddSchmutzfracht(fracht);
            return frachtDto;
        }
        /// <summary>
        /// Einfügen eines Abzweiges.
        /// </summary>
        /// <param name="abzweig">Abzweig</param>
        /// <returns>DTO für den Abzweig</returns>
        public virtual IAbzweigDTO Add(IAbzweig abzweig)
        {
            IAbzweigDTO abzweigDto = AddAbzweig(abzweig);
            return abzweigDto;
        }
        /// <summary>
        /// Einfügen eines Grundablasses.
        /// </summary>
        /// <param name="auslass">Seitenauslass</param>
        /// <returns>DTO für den Seitenauslass</returns>
        public virtual IGrundSeitenauslassDTO Add(IGrundSeitenauslass auslass)
        {
            IGrundSeitenauslassDTO auslassDto = AddGrundablass(auslass);
            return auslassDto;
        }
        /// <summary>
        /// Einfügen einer Drosselstelle.
        /// </summary>
        /// <param name="drossel">Drossel</param>
        /// <returns>DTO für die Drossel</returns>
        public virtual IDrosselDTO Add(IDrossel drossel)
        {
            IDrosselDTO drosselDto = AddDrossel(drossel);
            return drosselDto;
        }
        /// <summary>
        /// Einfügen einer Klappe.
        /// </summary>
        /// <param name="schieber">Klappe</param>
        /// <returns>DTO für die Klappe</returns>
        public virtual ISchieberDTO Add(ISchieber schieber)
        {
            ISchieberDTO schieberDto = AddSchieber(schieber);
            return schieberDto;
        }
        /// <summary>
        /// Einfügen eines Wehres.
        /// </summary>
        /// <param name="wehr">Wehr</param>
        /// <returns>DTO für das Wehr</returns>
        public virtual IWehrDTO Add(IWehr wehr)
        {
            IWehrDTO wehrDto = AddWehr(wehr);
            return wehrDto;
        }
        /// <summary>
        /// Einfügen eines Speicherschachtes.
        /// </summary>
        /// <param name="speicherschacht">Speicherschacht</param>
        /// <returns>DTO für den Speicherschacht</returns>
        public virtual ISpeicherschachtDTO Add(ISpeicherschacht speicherschacht)
        {
            ISpeicherschachtDTO speicherschachtDto = AddSpeicherschacht(speicherschacht);
            return speicherschachtDto;
        }
        /// <summary>
        /// Einfügen einer Pumpe.
        /// </summary>
        /// <param name="pumpe">Pumpe</param>
        /// <returns>DTO für die Pumpe</returns>
        public virtual IPumpeDTO Add(IPumpe pumpe)
        {
            IPumpeDTO pumpeDto = AddPumpe(pumpe);
            return pumpeDto;
        }
        /// <summary>
        /// Einfügen eines Auslasses.
        /// </summary>
        /// <param name="auslass">Auslass</param>
        /// <returns>DTO für den Auslass</returns>
        public virtual IAuslassDTO Add(IAuslass auslass)
        {
            IAuslassDTO auslassDto = AddAuslass(auslass);
            return auslassDto;
        }
        /// <summary>
        /// Einfügen eines Rohres.
        /// </summary>
        /// <param name="rohr">Rohr</param>
        /// <returns>DTO für das Rohr</returns>
        public virtual IRohrDTO Add(IRohr rohr)
        {
            IRohrDTO rohrDto = AddRohr(rohr);
            return rohrDto;
        }
        /// <summary>
        /// Einfügen eines Schachtes.
        /// </summary>
        /// <param name="schacht">Schacht</param>
        /// <returns>DTO für den Schacht</returns>
        public virtual ISchachtDTO Add(ISchacht schacht)
        {
            ISchachtDTO schachtDto = AddSchacht(schacht);
            return schachtDto;
        }
        /// <summary>
        /// Event das bei erreichen eines neuen Zeitschrittes ausgelöst wird
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler TimeStepEvent;
        /// <summary>
        /// Ausloesung des TimeStepEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_TimeStepEvent(ITimeStepEventArgs e)
        {
            // Copies the delegate to a local first, so a handler removed on another thread between
            // the null check and the call cannot cause a null call.
            TimeStepEventHandler handler = null;
            handler = this.TimeStepEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Wird ausgelöst wenn der Zeitschritt Trockenwetter beendet wird.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler FinishDryWeatherEvent;
        /// <summary>
        /// Ausloesung des FinishDryWeatherEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_FinishDryWeatherEvent(ITimeStepEventArgs e)
        {
            TimeStepEventHandler handler = null;
            handler = this.FinishDryWeatherEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Löst das Ereignis FinishDryWeather aus, wenn die Trockenwetterphase beendet wird.
        /// </summary>
        /// <param name="step">Index des Zeitschritts</param>
        /// <param name="zeit">Aktueller Zeitschritt</param>
        /// <returns>true, wenn die Simulation abgebrochen werden soll</returns>
        public bool FireFinishDryWeatherEvent(int step, ATL.COleDateTime zeit)
        {
            ITimeStepEventArgs args = null;
            // The stop flag is read back after the handlers have run, so any subscriber can
            // request that the run be cancelled.
            args = new TimeStepEventArg(ETimeStep.FinishDryWeather, step, zeit);
            this.raise_FinishDryWeatherEvent(args);
            bool stop = args.Stop;
            return stop;
        }
        /// <summary>
        /// Wird am Ende der Simulation ausgelöst.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler FinishEvent;
        /// <summary>
        /// Ausloesung des FinishEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_FinishEvent(ITimeStepEventArgs e)
        {
            TimeStepEventHandler handler = null;
            handler = this.FinishEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Löst das Ereignis Finish aus, wenn die Simulation zu Ende geht.
        /// </summary>
        /// <param name="step">Index des Zeitschritts</param>
        /// <param name="zeit">Aktueller Zeitschritt</param>
        /// <returns>true, wenn die Simulation abgebrochen werden soll</returns>
        public bool FireFinishEvent(int step, ATL.COleDateTime zeit)
        {
            ITimeStepEventArgs args = null;
            args = new TimeStepEventArg(ETimeStep.Finish, step, zeit);
            this.raise_FinishEvent(args);
            bool stop = args.Stop;
            return stop;
        }
        /// <summary>
        /// Wird am Anfang jedes Zeitschritts ausgelöst, als Chance einen Zufluss von außerhalb zu setzen.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler GetInflowEvent;
        /// <summary>
        /// Ausloesung des GetInflowEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_GetInflowEvent(ITimeStepEventArgs e)
        {
            TimeStepEventHandler handler = null;
            handler = this.GetInflowEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Wird einmalig zu Beginn der Simulation ausgelöst, zur Möglichkeit einen Hotstart auszuführen
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler HotStartEvent;
        /// <summary>
        /// Ausloesung des HotStartEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_HotStartEvent(ITimeStepEventArgs e)
        {
            TimeStepEventHandler handler = null;
            handler = this.HotStartEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Löst das Ereignis HotStart aus, wird zu Beginn der Simulation einmalig ausgelöst. Hier können die Zustände eines vorher gespeicherten Hotstarts geladen werden.
        /// </summary>
        /// <param name="step">Index des Zeitschritts</param>
        /// <param name="zeit">Aktueller Zeitschritt</param>
        /// <returns>true, wenn die Simulation abgebrochen werden soll</returns>
        public bool FireHotStartEvent(int step, ATL.COleDateTime zeit)
        {
            ITimeStepEventArgs args = null;
            args = new TimeStepEventArg(ETimeStep.HotStart, step, zeit);
            this.raise_HotStartEvent(args);
            bool stop = args.Stop;
            return stop;
        }
        /// <summary>
        /// Wird ausgelöst, falls ein Problem in der Simulation auftritt bzw. Extran beendet wird.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual event TimeStepEventHandler ErrorEvent;
        /// <summary>
        /// Ausloesung des ErrorEvent
        /// </summary>
        /// <param name="e">Argumentdaten für den Delegaten</param>
        [System.Runtime.CompilerServices.SpecialName()]
        protected virtual void raise_ErrorEvent(ITimeStepEventArgs e)
        {
            TimeStepEventHandler handler = null;
            handler = this.ErrorEvent;
            if (handler != null)
            {
                handler(e);
            }
        }

        /// <summary>
        /// Löst das Ereignis Error aus, wenn die Simulation abbricht.
        /// </summary>
        /// <param name="step">Index des Zeitschritts</param>
        /// <param name="zeit">Aktueller Zeitschritt</param>
        /// <returns>true, wenn die Simulation abgebrochen werden soll</returns>
        public bool FireErrorEvent(int step, ATL.COleDateTime zeit)
        {
            TimeStepEventArg args = null;
            // The error event is sent with the event type Finish, so handlers cannot tell an error
            // from a finish by its type.
            args = new TimeStepEventArg(ETimeStep.Finish, step, zeit);
            this.raise_ErrorEvent(args);
            bool stop = args.Stop;
            return stop;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Voreinstellung für das Einheitensystem
        /// </summary>
        public virtual unsafe EEinheitensystem Einheitensystem
        {
            set
            {
                // Every value other than Metrisch selects the second unit setup.
                if (value == EEinheitensystem.Metrisch)
                {
                    Module1.bda((NetworkNative*)m_Impl);
                }
                else
                {
                    Module1.bdb((NetworkNative*)m_Impl);
                }
            }
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Pointer zur internen Simulationsklasse
        /// </summary>
        protected unsafe ExtranSimulationImpl* m_Impl;
        /// <summary>
        /// true, falls die Funktion Dispose aufgerufen wurde
        /// </summary>
        /// <param name="disposing">true falls disposed wird ausführen</param>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManagedResources();
            }
        }

        /// <summary>
        /// Currently does nothing; the native state is released only through Clear.
        /// </summary>
        private void ReleaseManagedResources()
        {
        }

        /// <summary>
        /// löscht das Simulationsobject
        /// </summary>
        protected virtual unsafe void Clear()
        {
            // Deletes the native object and nulls the pointer, so a second Clear does nothing. The
            // repeated null check has no effect.
            if (this.m_Impl != null)
            {
                ExtranSimulationImpl* impl = this.m_Impl;
                if (impl != null)
                {
                    Module1.bec(impl, 1u);
                }
                this.m_Impl = null;
            }
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// S. Basisklasse
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Argumentdaten für den Ereignisdelegaten.
    /// </summary>
    public class TimeStepEventArg : ITimeStepEventArgs
    {
        #region Fields und Properties

        /// <summary>
        /// Eventtyp
        /// </summary>
        private ETimeStep m_EventType;
        /// <summary>
        /// Schrittnondax
        /// </summary>
        private long m_Step;
        /// <summary>
        /// ExtranZeitpunkt
        /// </summary>
        private System.DateTime m_Zeit;
        /// <summary>
        /// Abbruchswert
        /// </summary>
        private bool m_Stop;
        /// <summary>
        /// Daten gesetzt?
        /// </summary>
        private bool m_DatenGesetzt;
        /// <summary>
        /// Austausch Trockenwetterinitialisierung
        /// </summary>
        private bool m_Trockenwetterinitialisierung;
        /// <summary>
        /// Gibt die Nummer des Zeitschritts wieder.
        /// </summary>
        /// <returns>Index des Zeitschritts</returns>
        public virtual long Step
        {
            get
            {
                long step = m_Step;
                return step;
            }
        }
        /// <summary>
        /// Gibt den Zeitpunkt des Zeitschritts wieder.
        /// </summary>
        /// <returns>DateTime</returns>
        public virtual System.DateTime Zeit
        {
            get
            {
                System.DateTime zeit = m_Zeit;
                return zeit;
            }
        }
        /// <summary>
        /// Wird hierauf true gesetzt, so soll die Simulation so bald wie möglich abgebrochen werden.
        /// </summary>
        public virtual bool Stop
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool stop = m_Stop;
                return stop;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                m_Stop = value;
            }
        }

        /// <summary>
        /// Wird gesetzt wenn im Event die Daten neu gesetzt wurden, um unnötige Berechnungen zu vermeiden.
        /// </summary>
        public virtual bool DatenGesetzt
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool datenGesetzt = m_DatenGesetzt;
                return datenGesetzt;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                m_DatenGesetzt = value;
            }
        }
        /// <summary>
        /// true, falls die Trockenwetterinitialisierung angeschaltet ist und damit der Start der Wetterphase
        /// </summary>
        public virtual bool Trockenwetterinitialisierung
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                bool initialisierung = m_Trockenwetterinitialisierung;
                return initialisierung;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                m_Trockenwetterinitialisierung = value;
            }
        }
        #endregion
    }

    /// <summary>
    /// Basisklasse für die ExtranSimulation.
    /// </summary>
    public class ExtranSimulation : Simulation, IExtranSimulation
    {
        #region construction

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public unsafe ExtranSimulation()
        {
            bool erfolgreich = false;
            try
            {
                // Sets up the native part at offset 352 with this managed object. If that call
                // throws, the base cleanup runs and the exception still propagates.
                Module1.bad((SimulationSetupNative*)((nint)m_Impl + 352), this);
                erfolgreich = true;
            }
            finally
            {
                if (!erfolgreich)
                {
                    base.Dispose(true);
                }
            }
        }
        private void ReleaseOnDispose()
        {
            this.Clear();
        }
        /// <summary>
        /// Initialisierung der Simulation anhand der Stoffdaten
        /// </summary>
        public virtual unsafe void Init(IParametersatzZebev zebevparameter)
        {
            // The parameter set is not read here; the ZEBEV route model is always selected.
            Module1.baq(m_Impl, Routing.RouteModelType.ZEBEV);
        }

        /// <summary>
        /// Start der Simulation
        /// </summary>
        public virtual unsafe void Start()
        {
            Module1.bam(m_Impl);
        }
        /// <summary>
        /// Prüft das Netz auf die Simulierbarkeit in Extran.
        /// </summary>
        /// <returns>true falls das Netz Simulierbar ist</returns>
        public virtual unsafe bool PruefeNetztopologie()
        {
            bool simulierbar = Module1.bar(m_Impl);
            return simulierbar;
        }

        /// <summary>
        /// Reads the Courant time value that the native simulation keeps at offset 656.
        /// </summary>
        public virtual unsafe double GetCourantTime()
        {
            double courantTime = *(double*)((nint)m_Impl + 656);
            return courantTime;
        }

        /// <summary>
        /// Löst die Netztopologie auf in die von Extran interen Speicher.
        /// </summary>
        public virtual unsafe void Validate()
        {
            Module1.bwd(m_Impl);
        }

        /// <summary>
        /// DTO ür Bilanzzugriff
        /// </summary>
        public virtual unsafe IBilanzDTO Bilanz
        {
            get
            {
                BilanzDTO bilanz = null;
                // A new DTO is created on every get, sharing the native pointer; it must not be
                // used after Dispose.
                bilanz = new BilanzDTO(m_Impl);
                return bilanz;
            }
        }
        /// <summary>
        /// DTO für Zugriff auf Bilanzdaten des aktuellen Zeitschrittes
        /// </summary>
        public virtual unsafe IBilanzZeitschrittDTO BilanzZeitschritt
        {
            get
            {
                IBilanzZeitschrittDTO bilanz = null;
                bilanz = new BilanzZeitschrittDTO(m_Impl);
                return bilanz;
            }
        }

        /// <summary>
        /// Pre-sizes the native containers from the expected counts so they need to grow less
        /// during setup. Pipes and manholes are both counted toward the total given to the
        /// container at offset 16.
        /// </summary>
        public virtual unsafe IPerformanceHinweise PerformanceHinweise
        {
            set
            {
                *(bool*)((nint)m_Impl + 600) = value.TesteEindeutigkeit;
                int anzahlKanten = 0;
                #region Anzahl Rohre und Kammern
                if (value.AnzahlRohre.HasValue)
                {
                    Module1.bvk((std.cj*)((nint)m_Impl + 64), (uint)value.AnzahlRohre.Value);
                    Module1.bvh((std.cf*)((nint)m_Impl + 48), (uint)value.AnzahlRohre.Value);
                    anzahlKanten = anzahlKanten + value.AnzahlRohre.Value;
                }
                if (value.AnzahlSchaechte.HasValue)
                {
                    Module1.bvj((std.ci*)((nint)m_Impl + 32), (uint)value.AnzahlSchaechte.Value);
                    Module1.bvl((std.bj*)((nint)m_Impl + 96), (uint)value.AnzahlSchaechte.Value);
                    anzahlKanten = anzahlKanten + value.AnzahlSchaechte.Value;
                }
                // The total is only reserved when at least one count was given.
                if (anzahlKanten > 0)
                {
                    Module1.bvi((std.cg*)((nint)m_Impl + 16), (uint)anzahlKanten);
                }
                #endregion
            }
        }

        private void ReleaseOnFinalize()
        {
            this.Clear();
        }
        /// <summary>
        /// Both paths clear the native object. The finally blocks ensure the base Dispose runs even
        /// if clearing throws.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseOnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseOnFinalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        #endregion
    }
}
